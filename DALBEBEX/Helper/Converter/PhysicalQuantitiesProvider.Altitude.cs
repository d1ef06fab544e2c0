namespace DALBEBEX.Helper.Converter
{
    using System;

    using DALBEBEX.Abstracts;

    /// <summary>
    /// The physical quantities provider.
    /// </summary>
    internal partial class PhysicalQuantitiesProvider : IPhysicalQuantitiesProvider
    {
        #region Methods

        /// <summary>
        /// Converts an altitude in inches to meters and returns the pressure at that altitude in inches of water gauge.
        /// </summary>
        private dynamic WaterGaugeFromAltitudeInInches(dynamic value)
        {
            dynamic meters = Convert(INCH, METER, value);
            dynamic pascal = PressureFromAltitude(meters);
            return Convert(PASCAL, INCH_WATER_GAUGE, pascal);
        }

        /// <summary>
        /// Converts a pressure in inches of water gauge to pascal and returns the matching altitude.
        /// </summary>
        private dynamic AltitudeFromWaterGauge(dynamic value)
        {
            // The gauge reading is treated as absolute atmospheric pressure once converted, not as
            // a difference from ambient.
            dynamic pascal = Convert(INCH_WATER_GAUGE, PASCAL, value);
            return AltitudeFromPressure(pascal);
        }

        /// <summary>
        /// Returns the pressure at the given altitude in meters, in inches of water gauge.
        /// </summary>
        private dynamic WaterGaugeFromAltitude(dynamic value)
        {
            dynamic pascal = PressureFromAltitude(value);
            return Convert(PASCAL, INCH_WATER_GAUGE, pascal);
        }

        /// <summary>
        /// Returns the atmospheric pressure in pascal at the given altitude in meters.
        /// </summary>
        private dynamic PressureFromAltitude(dynamic value)
        {
            // Isothermal barometric model: sea level gives exactly 101325 Pa, and pressure falls
            // by a factor of e for every 1/0.000116525, about 8582 m of rise. At 1000 m the result
            // is 101325 * e^-0.1165, about 90180 Pa. Negative altitudes give more than 101325.
            return 101325 * Math.Exp(-0.00011652500854677651 * value);
        }

        /// <summary>
        /// Returns the altitude in meters for the given atmospheric pressure in pascal.
        /// </summary>
        private dynamic AltitudeFromPressure(dynamic value)
        {
            // Exact inverse of PressureFromAltitude, so the constant must match there. At 101325
            // Pa the result is 0 m. A value of zero or less has no real logarithm, and Math.Log
            // returns infinity or NaN rather than throwing.
            return Math.Log(value / 101325) / -0.00011652500854677651;
        }

        /// <summary>
        /// Converts an altitude in feet to meters and returns the pressure at that altitude in pascal.
        /// </summary>
        private dynamic PressureFromAltitudeInFeet(dynamic value)
        {
            dynamic meters = Convert(FOOT, METER, value);
            return PressureFromAltitude(meters);
        }

        /// <summary>
        /// Converts an altitude in inches to meters and returns the pressure at that altitude in pascal.
        /// </summary>
        private dynamic PressureFromAltitudeInInches(dynamic value)
        {
            dynamic meters = Convert(INCH, METER, value);
            return PressureFromAltitude(meters);
        }

        #endregion
    }
}
