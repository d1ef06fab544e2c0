/*
 * Holds the data for one rotor model: arrays of efficiency, correction, pressure-drop, OACF, EATR
 * and price values, plus fixed geometry, material, factoring status and wheel description.
 */
namespace PriroTor
{
    internal class RotorModel
    {
        /// <summary>
        /// Array properties stay null until assigned, and no length or alignment between arrays is
        /// checked here.
        /// </summary>
        public double[] TEMP_EFF { get; set; }
        public double[] TEMP_EFF_SUMMER { get; set; }

        public double[] TEMP_EFF_CORRECTION1 { get; set; }

        public double[] TEMP_EFF_CORRECTION2 { get; set; }

        public double[] HUM_EFF { get; set; }

        public double[] HUM_EFF_CORRECTION_SPEED { get; set; }

        public double[] PD { get; set; }

        public double[] OACF { get; set; }

        /// <summary>
        /// Both EATR arrays are kept, and this class does not choose between them.
        /// </summary>
        public double[] EATR_PURGE { get; set; }
        public double[] EATR_NOPURGE { get; set; }

        public int RotatingSpeed { get; set; }

        public double WaveHeight { get; set; }

        public double FoilAreaDensity { get; set; }
        public double[] WheelPrice { get; set; }
        public double WaveLength { get; set; }

        public double Thickness { get; set; }

        public string BasicMaterial { get; set; }
        public FactoringStatus FactoringStatus { get; set; }

        /// <summary>
        /// WaveFoil is a struct, so this getter returns a copy: change its WheelDepth on a copy,
        /// then assign the copy back.
        /// </summary>
        public WaveFoil RotorWheel { get; set; }
        

    }
}
