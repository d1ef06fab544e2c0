/*
 * Holds the calculation inputs and checks an inclusive range in every setter except Flow's. An
 * out-of-range value throws InvalidDataException and keeps the earlier value. The MinMax
 * attributes describe the same ranges for RHroom, RhOut and Height, but the setters never consult
 * them.
 */
using System.ComponentModel;
using System.IO;

namespace Zenterel.Recuperators.Input
{
    public class InputParameters
    {
        /// <summary>
        /// Temperatures are whole degrees, and both bounds are accepted, for example 0 and 50 for
        /// Troom.
        /// </summary>
        private const int MinTroom = 0;
        private const int MaxTroom = 50;
        private const int MinTOut = -30;
        private const int MaxTOut = 50;

        private int _troom;
        private int _tout;
        private double _rhIndoor = 0.1;
        private double _rhOutdoor = 0.1;
        /// <summary>
        /// Height starts at 0.0, below its allowed range, and only becomes valid when the
        /// constructor assigns 0.4.
        /// </summary>
        private double _height = 0.0;

        [Category("Parameters")]
        [DisplayName("Indoor temperature")]
        public int Troom
        {
            get
            {
                return _troom;
            }
            set
            {
                // The int properties bind to the int overload of isValidValue, and the RH and
                // Height setters to the double overload.
                if (isValidValue(value, MinTroom, MaxTroom))
                {
                    _troom = value;
                }
                else
                {
                    throw new InvalidDataException(string.Format(
                        "The value for Troom allowed are min. {0} and max. {1}",
                        MinTroom,
                        MaxTroom));
                }
            }
        }

        [Category("Parameters")]
        [DisplayName("Outdoor temperature")]
        public int Tout
        {
            get
            {
                return _tout;
            }
            set
            {
                if (isValidValue(value, MinTOut, MaxTOut))
                {
                    _tout = value;
                }
                else
                {
                    throw new InvalidDataException(string.Format(
                        "The value for Tout allowed are min. {0} and max. {1}",
                        MinTOut,
                        MaxTOut));
                }
            }
        }

        [Category("Parameters")]
        [DisplayName("Indoor RH")]
        [MinMax(Min = 0.1, Max = 1)]
        public double RHroom
        {
            get
            {
                return _rhIndoor;
            }
            set
            {
                // Relative humidity is a fraction: 0.5 is accepted, while 50 throws.
                if (isValidValue(value, 0.1, 1.0))
                {
                    _rhIndoor = value;
                }
                else
                {
                    throw new InvalidDataException("The value for RHroom allowed are min. 0.1 and max. 1.0");
                }
            }
        }

        /// <summary>
        /// A NaN fails both comparisons and is rejected.
        /// </summary>
        private bool isValidValue(double inputValue, double min, double max)
        {
            if (inputValue >= min && inputValue <= max)
            {
                return true;
            }

            return false;
        }

        private bool isValidValue(int inputValue, int min, int max)
        {
            if (inputValue >= min && inputValue <= max)
            {
                return true;
            }

            return false;
        }

        [Category("Parameters")]
        [DisplayName("Outdoor RH")]
        [MinMax(Min = 0.1, Max = 1)]
        public double RhOut
        {
            get
            {
                return _rhOutdoor;
            }
            set
            {
                if (isValidValue(value, 0.1, 1.0))
                {
                    _rhOutdoor = value;
                }
                else
                {
                    throw new InvalidDataException("The value for RHOut allowed are min. 0.1 and max. 1.0");
                }
            }
        }

        /// <summary>
        /// Flow is unchecked, so zero or negative values are accepted; with zero,
        /// RecuperatorContext's divisions give NaN.
        /// </summary>
        [Category("Parameters")]
        [DisplayName("Flow (@ Troom, dry air)")]
        public int Flow { get; set; }

        [Category("Parameters")]
        [DisplayName("Height recuperator")]
        [MinMax(Min = 0.1, Max = 0.5)]
        public double Height
        {
            get
            {
                return _height;
            }
            set
            {
                // The 0.1 lower bound keeps RecuperatorContext's 0.392 / (Height - 0.008) away
                // from a zero divisor.
                if (isValidValue(value, 0.1, 0.5))
                {
                    _height = value;
                }
                else
                {
                    throw new InvalidDataException("The value for Height allowed are min. 0.1 and max. 0.5");
                }
            }
        }

        /// <summary>
        /// Each default goes through its setter, so a default outside its range would make the
        /// constructor throw.
        /// </summary>
        public InputParameters()
        {
            // defaults
            Troom = 21;
            RHroom = 0.1;
            Tout = 19;
            RhOut = 0.1;
            Flow = 200;
            Height = 0.4;
        }
    }
}
