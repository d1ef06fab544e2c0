/*
 * Describes a wheel's wave type, foil type and depth, and sets InternalLength whenever WheelDepth
 * is set.
 */
namespace PriroTor
{
    public struct WaveFoil
    {
        public WaveType WaveType;
        public FoilType FoilType;
        private WheelDepth wheelDepth;
        public WheelDepth WheelDepth
        {
            get { return wheelDepth; }
            set
            {
                wheelDepth = value;
                // Wheel120 gives 120, and every other depth gives 200.
                if (value == PriroTor.WheelDepth.Wheel120)
                {
                    InternalLength = 120;
                    return;
                }
                InternalLength = 200;
            }
        }
        /// <summary>
        /// A default struct has length 0 because the WheelDepth setter never ran, and setting this
        /// directly can make it disagree with the depth.
        /// </summary>
        public int InternalLength
        {
            get;
            set;
        }
    }
}
