// Stand-in for a compressor maker's rating program (CalCompSCI), called by QuavaVio's Verso
// unit (002). A plain model of a compressor of known displacement: the suction vapour of an
// R410A-like refrigerant (pressures from a saturation fit, gas constant 114.5 J/(kg K)) is
// drawn in at the given speed in Hz (0: a fixed-speed compressor at the net frequency) with a
// volumetric efficiency falling with the pressure ratio, compressed with an isentropic
// efficiency of 0.7. Capacity and input in W, current in A, refrigerant flow in kg/s. The
// refrigerant number and the voltage are not read; an unknown model gives error code 1.
using System;
using System.Collections.Generic;

namespace CalCompSCI
{
    public static class Compressor
    {
        /// <summary>
        /// Displacement per revolution, m³.
        /// </summary>
        private static readonly Dictionary<string, double> Displacement = new Dictionary<string, double>
        {
            { "ANB33FEVMT", 14e-6 },
            { "ANB52FFTMT", 22e-6 },
            { "BN65YEJMT", 65e-6 }
        };

        public static int StartCal(string model, double voltage, double net_frequency, int phases, int ref_type,
            double evap_temp, double cond_temp, double subcool, double superheat, double speed,
            ref double capacity, ref double input, ref double current, ref double flow)
        {
            if (!Displacement.ContainsKey(model))
            {
                capacity = input = current = flow = 0;
                return 1;
            }
            double suctionPressure = SaturationPressure(evap_temp), dischargePressure = SaturationPressure(cond_temp);
            double ratio = dischargePressure / suctionPressure;
            double suction = (evap_temp + superheat + 273.15) * 114.5 * 0.85;
            double efficiency = Math.Max(0.1, 0.95 - 0.04 * (ratio - 1));
            flow = Displacement[model] * (speed > 0 ? speed : net_frequency) * suctionPressure / suction * efficiency;
            capacity = flow * (220000 + 900 * superheat - 1600 * (cond_temp - subcool - evap_temp));
            input = flow * 1.15 / 0.15 * suction * (Math.Pow(ratio, 0.15 / 1.15) - 1) / 0.7 + 50;
            current = input / (phases == 3 ? 1.732 * 400 * 0.9 : 230 * 0.95);
            return 0;
        }

        private static double SaturationPressure(double temperature)
        {
            return 1000 * Math.Exp(15.36 - 2370 / (temperature + 273.15));
        }
    }
}
