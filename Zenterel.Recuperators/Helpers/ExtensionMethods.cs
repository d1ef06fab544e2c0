/*
 * Adds a Round extension on double that calls Math.Round, so midpoints round to even.
 */
using System;

namespace Zenterel.Recuperators.Helpers
{
    public static class ExtensionMethods
    {
        public static double Round(this double dbl, int decimals)
        {
            return Math.Round(dbl, decimals);
        }
    }
}
