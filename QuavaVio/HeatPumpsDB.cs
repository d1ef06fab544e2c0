namespace QuavaVio
{
    /// <summary>
    /// Kompresorių lentelės ir šaltnešio kiekiai. The maker's data is not in the code: these are
    /// working values in the plainest form, made to suit the coils of CoilGeometry. Each table
    /// holds, per grid point, the cooling capacity (W), the input (W) and the refrigerant flow
    /// (kg/h), with the evaporating temperature running fastest, then the condensing temperature,
    /// then the speed (Hz). A compressor is given by its cooling capacity at 0 °C evaporating and
    /// 40 °C condensing and its cooling COP there; capacity rises 3.2 % a kelvin of evaporating
    /// and falls 1.1 % a kelvin of condensing temperature, input rises 2.2 % a kelvin of
    /// condensing temperature. Charges are in kg, one per compressor.
    /// </summary>
    internal static class HeatPumpsDB
    {
        internal static readonly double[] verso_t_evap = { -20, -5, 10, 25 };
        internal static readonly double[] verso_t_cond = { 10, 25, 40, 55, 70 };
        internal static readonly double[] verso_speed_hz = { 18, 120, 240 };
        internal static readonly double[] verso_f_da130 = Table(verso_t_evap, verso_t_cond, verso_speed_hz, 50, 3.2);
        internal static readonly double[] verso_f_da250 = Table(verso_t_evap, verso_t_cond, verso_speed_hz, 80, 3.2);

        internal static readonly double[] domekt_t_evap = { -20, -15, -10, -5, 0, 5, 10, 15, 20 };
        internal static readonly double[] domekt_t_cond = { 20, 35, 50, 65, 80 };
        internal static readonly double[] domekt_whp00930 = Table(domekt_t_evap, domekt_t_cond, new double[] { 1 }, 930, 3);
        internal static readonly double[] domekt_whp01900 = Table(domekt_t_evap, domekt_t_cond, new double[] { 1 }, 1900, 3);
        internal static readonly double[] domekt_whp02830 = Table(domekt_t_evap, domekt_t_cond, new double[] { 1 }, 2830, 3);
        internal static readonly double[] domekt_whp03970 = Table(domekt_t_evap, domekt_t_cond, new double[] { 1 }, 3970, 3);
        internal static readonly double[] domekt_whp05100 = Table(domekt_t_evap, domekt_t_cond, new double[] { 1 }, 5100, 3);

        internal static readonly double[] verso_10freon = { 2.2 };
        internal static readonly double[] verso_20freon = { 3.4 };
        internal static readonly double[] verso_30freonDefault = { 5.5 };
        internal static readonly double[] verso_30freonAdditional = { 4.6 };
        internal static readonly double[] verso_40freon = { 7.5 };
        internal static readonly double[] verso_50freon = { 9.0 };
        internal static readonly double[] verso_60freon = { 6.5, 6.5 };
        internal static readonly double[] verso_70freon = { 8.0, 7.0 };
        internal static readonly double[] verso_80freon = { 6.5, 6.0, 6.0 };
        internal static readonly double[] verso_90freon = { 8.0, 6.5, 6.5 };

        internal static readonly double[] domekt_400freon = { 0.45 };
        internal static readonly double[] domekt_600freon = { 0.6 };
        internal static readonly double[] domekt_800freon = { 0.8 };
        internal static readonly double[] domekt_1300freon = { 1.1 };
        internal static readonly double[] domekt_1500freon = { 1.4 };

        /// <summary>
        /// The grid of a compressor whose capacity at 0/40 °C is capacity times the speed.
        /// </summary>
        private static double[] Table(double[] evap, double[] cond, double[] speeds, double capacity, double cop)
        {
            double[] table = new double[3 * evap.Length * cond.Length * speeds.Length];
            int n = 0;
            foreach (double speed in speeds)
                foreach (double tCond in cond)
                    foreach (double tEvap in evap)
                    {
                        double cooling = capacity * speed * (1 + 0.032 * tEvap) * (1 - 0.011 * (tCond - 40));
                        table[n++] = cooling;
                        table[n++] = capacity * speed / cop * (1 + 0.022 * (tCond - 40)) * (1 - 0.004 * tEvap);
                        table[n++] = cooling / (220000 - 1600 * (tCond - tEvap)) * 3600;
                    }
            return table;
        }
    }
}
