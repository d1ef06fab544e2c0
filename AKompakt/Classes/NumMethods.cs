namespace AKompakt.Classes
{
    using System;

    /// <summary>
    /// Numeric methods.
    /// </summary>
    public static class NumMethods
    {
        /// <summary>
        /// The secant method from the two starting points, until the step is within the
        /// tolerance (at most 100 steps).
        /// </summary>
        public static double SecantMethod(Func<double, double> function, double x0, double x1, double tolerance)
        {
            double f0 = function(x0);
            for (int i = 0; i < 100 && Math.Abs(x1 - x0) > tolerance; i++)
            {
                double f1 = function(x1);
                if (f1 == f0)
                    break;
                double x2 = x1 - f1 * (x1 - x0) / (f1 - f0);
                x0 = x1;
                f0 = f1;
                x1 = x2;
            }
            return x1;
        }
    }
}
