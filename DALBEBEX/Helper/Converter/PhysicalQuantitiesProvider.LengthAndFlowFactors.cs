/*
 * Converts flow rates, lengths and temperatures by scaling or shifting a dynamic value by a fixed
 * constant. The runtime type picks the arithmetic: int times an int constant stays int, while a
 * double constant makes the result double. Each method stands alone and no state is shared.
 */
#region

using System;
using System.Runtime.CompilerServices;
using DALBEBEX.Abstracts;

#endregion

namespace DALBEBEX.Helper.Converter
{
    internal partial class PhysicalQuantitiesProvider : IPhysicalQuantitiesProvider
    {
        //Length: m
        //Mass: kg
        //Time: s
        //Temperature: Kelvin

        [MethodImpl(MethodImplOptions.NoInlining)]
        private dynamic LiterHourToCubicMeterHour(dynamic value) { return value *  0.001; }

        /// <summary>
        /// One cubic foot per minute is about 28.3168 litres per minute, and times 60 gives this
        /// factor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private dynamic CubicFootMinuteToLiterHour(dynamic value) { return value * 1699.0108200000634; }

        /// <summary>
        /// The reciprocal of the factor in CubicFootMinuteToLiterHour, so converting 1 cfm there
        /// and back gives about 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private dynamic LiterHourToCubicFootMinute(dynamic value) { return value * 0.000588577770211; }

        /// <summary>
        /// An int input stays int, so values above 596,523 overflow.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private dynamic LiterSecondToLiterHour(dynamic value) { return value * 3600; }

        /// <summary>
        /// The factor is rounded, so 3600 l/h gives about 1.00000008 l/s rather than exactly 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private dynamic LiterHourToLiterSecond(dynamic value) { return value * 0.0002777778; }

        /// <summary>
        /// The reciprocal of 304.8, so 1000 mm gives about 3.28084 ft.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private dynamic MillimetresToFeet(dynamic value) { return value * 0.00328083989501; }

        /// <summary>
        /// The factor sits just above 304.8, so 1 ft gives slightly more than exactly 304.8 mm.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private dynamic FeetToMillimetres(dynamic value) { return value * 304.8000000002902; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private dynamic MillimetresToInches(dynamic value) { return value * 0.0393700787401575; }

        /// <summary>
        /// 2 inches gives 50.8 mm as a double, even from an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private dynamic InchesToMillimetres(dynamic value) { return value * 25.4; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private dynamic FeetToInches(dynamic value) { return value * 12; }

        /// <summary>
        /// The factor is truncated, so 12 inches gives 0.999996 ft rather than 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private dynamic InchesToFeet(dynamic value) { return value * 0.083333; }

        /// <summary>
        /// An int input such as 1500 gives 1.5 as a double.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private dynamic MillimetresToMetres(dynamic value) { return value * 0.001; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private dynamic FeetToMetres(dynamic value) { return value * 0.3048; }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private dynamic InchesToMetres(dynamic value) { return value * 0.0254; }
        /// <summary>
        /// As with litres per hour, an int input gives an int result, while a double input keeps its
        /// fraction, so 2.5 gives 2500.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private dynamic MetresToMillimetres(dynamic value) { return value * 1000; }
        /// <summary>
        /// 1 m gives 3.2808399 ft, rounded to seven decimals.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private dynamic MetresToFeet(dynamic value) { return value * 3.2808399; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private dynamic MetresToInches(dynamic value) { return value * 39.3700787; }


        /// <summary>
        /// Shifts the value rather than scaling it, so 25 °C gives 298.15 K.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private dynamic CelsiusToKelvin(dynamic value) { return value + 273.15; }

        /// <summary>
        /// The inverse of CelsiusToKelvin, so 300 K gives 26.85 °C.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private dynamic KelvinToCelsius(dynamic value) { return value - 273.15; }

    }
}
