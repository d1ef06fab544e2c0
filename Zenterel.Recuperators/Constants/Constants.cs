/*
 * Holds the fixed numbers that the context and result calculations share; T0 is added to every
 * input temperature before it is used.
 */
namespace Zenterel.Recuperators.Constants
{
    internal static class Constants
    {
        public const double Cpdry = 1006.45;
        public const double Rlucht = 1.293;
        public const double CpMoist = 1859.74;
        public const double RDamp = 0.8037;
        public const int Hc = 2454111;
        public const int Pr = 101325;
        public const double T0 = 273.15;
    }
}
