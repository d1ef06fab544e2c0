using DALBEBEX.Abstracts;
using System;
using System.Text;

namespace DALBEBEX.Helper.Converter
{
    partial class PhysicalQuantitiesProvider : IPhysicalQuantitiesProvider
    {
        /// <summary>
        /// Arguments are dynamic, so the multiplication is resolved at run time. A value without a
        /// numeric operator fails only when the call runs.
        /// </summary>
        private dynamic ScaleKilojoulesPerKilogramToBtuPerPound(dynamic value)
        {
            return value * 0.429922614;
        }
        private dynamic ScaleBtuPerPoundToKilojoulesPerKilogram(dynamic value)
        {
            return value * 2.326;
        }
        private dynamic ScaleMetersPerSecondToFeetPerMinute(dynamic value)
        {
            return value * 196.85;
        }
        private dynamic ScaleFeetPerMinuteToMetersPerSecond(dynamic value)
        {
            return value * 0.0051;
        }
        private dynamic ScaleKilowattsToBtuPerHour(dynamic value)
        {
            return value * 3412.142;
        }
        /// <summary>
        /// BTU per hour to kilowatts.
        /// </summary>
        private dynamic ScaleBtuPerHourToKilowatts(dynamic value)
        {
            return value * 0.00029307107;
        }

        private dynamic ScaleKilogramsToPounds(dynamic value)
        {
            return value * 2.204623;
        }
        private dynamic ScalePoundsToKilograms(dynamic value)
        {
            return value * 0.453592;
        }

        private dynamic PassThrough(dynamic value)
        {
            return value;
        }

        /// <summary>
        /// Chained conversion from inches of water gauge to feet of head. The unit steps go through
        /// Convert, but the pascal-to-metre step depends on AltitudeFromPressure, so the result
        /// follows whatever that method assumes.
        /// </summary>
        private dynamic AltitudeInFeetFromWaterGauge(dynamic value)
        {
            var pascalvalue = this.Convert(INCH_WATER_GAUGE, PASCAL, value);
            var metervalue = this.AltitudeFromPressure(pascalvalue);
            return this.Convert(METER, FOOT, metervalue);
        }
        private dynamic WaterGaugeFromAltitudeInFeet(dynamic value)
        {
            var metervalue = this.Convert(FOOT, METER, value);
            var pascalvalue = this.PressureFromAltitude(metervalue);
            return this.Convert(PASCAL, INCH_WATER_GAUGE, pascalvalue);
        }
        /// <summary>
        /// Same as AltitudeInFeetFromWaterGauge except the last step gives inches instead of feet.
        /// </summary>
        private dynamic AltitudeInInchesFromWaterGauge(dynamic value)
        {
            var pascalvalue = this.Convert(INCH_WATER_GAUGE, PASCAL, value);
            var metervalue = this.AltitudeFromPressure(pascalvalue);
            return this.Convert(METER, INCH, metervalue);
        }
    }
}
