using System;

namespace CalcCoil
{
    /// <summary>
    /// Численные методы
    /// </summary>
    public static class NumMethods
    {
        /// <summary>
        /// Finds where a function that rises (increasing) or falls across [min, max] crosses zero,
        /// by false position (Illinois). The point returned is always the last one evaluated, so
        /// whatever the function stored for it is current: |f| is within the tolerance there, or
        /// the bracket has shrunk below 0.0001. When the root lies outside the range, the bound
        /// nearest to it is evaluated last and returned.
        /// </summary>
        public static double RootFinding(Func<double, double> function, double min, double max, double tolerance, bool increasing)
        {
            double fMin = function(min), fMax = function(max);
            if (Math.Sign(fMin) == Math.Sign(fMax) && fMin != 0)
            {
                double bound = (fMin > 0) == increasing ? min : max;
                function(bound);
                return bound;
            }
            double x = min;
            int side = 0;
            for (int i = 0; i < 100; i++)
            {
                x = (min * fMax - max * fMin) / (fMax - fMin);
                double value = function(x);
                if (Math.Abs(value) <= tolerance || Math.Abs(max - min) < 0.0001)
                    break;
                if (Math.Sign(value) == Math.Sign(fMax))
                {
                    max = x;
                    fMax = value;
                    if (side == -1)
                        fMin /= 2;
                    side = -1;
                }
                else
                {
                    min = x;
                    fMin = value;
                    if (side == 1)
                        fMax /= 2;
                    side = 1;
                }
            }
            return x;
        }
    }
}
