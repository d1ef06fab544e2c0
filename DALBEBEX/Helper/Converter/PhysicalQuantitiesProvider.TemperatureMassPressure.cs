using System;
using DALBEBEX.Abstracts;

namespace DALBEBEX.Helper.Converter
{
    internal partial class PhysicalQuantitiesProvider : IPhysicalQuantitiesProvider
    {
        /// <summary>
        /// Deg C to Deg F
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private dynamic ConvertCelsiusToFahrenheit(dynamic value)
        {
            // The double factor keeps an int argument from integer division: 1 gives 33.8.
            return value * 9.0 / 5 + 32;
        }

        /// <summary>
        /// Deg F to Deg C
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private dynamic ConvertFahrenheitToCelsius(dynamic value)
        {
            // The double factor keeps integer input from truncating: 40 gives 4.44.
            return (value - 32) * 5.0 / 9;
        }

        /// <summary>
        /// Deg F to K
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private dynamic ConvertFahrenheitToKelvin(dynamic value)
        {
            // The double factor keeps integer input from truncating before 273.15 is added.
            return 5.0 * (value - 32) / 9 + 273.15;
        }

        /// <summary>
        /// K to Deg F
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private dynamic ConvertKelvinToFahrenheit(dynamic value)
        {
            return 9 * (value - 273.15) / 5 + 32;
        }

        /// <summary>
        /// Pa to inH2O
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private dynamic ConvertPascalToInchWaterGauge(dynamic value)
        {
            // Reciprocal of the factor in ConvertInchWaterGaugeToPascal: 249.0889 * 0.0040146 is about 1.
            return value * 0.00401463078662;
        }

        /// <summary>
        /// inH2O to Pa
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private dynamic ConvertInchWaterGaugeToPascal(dynamic value)
        {
            return value * 249.08890833319208;
        }

        /// <summary>
        /// Kg to Lb
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private dynamic ConvertKilogramsToPounds(dynamic value)
        {
            return value * 2.20462262185;
        }

        /// <summary>
        /// Lb to Kg
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private dynamic ConvertPoundsToKilograms(dynamic value)
        {
            return value * 0.45359237;
        }

        private dynamic ConvertGramsPerKilogramToGrainsPerPound(dynamic value)
        {
            // The result keeps the argument's numeric type, so integer input stays integer.
            return value * 7;
        }

        private dynamic ConvertGrainsPerPoundToGramsPerKilogram(dynamic value)
        {
            // 0.142857 is rounded from 1/7, so a value converted there and back comes out 0.999999 times as large.
            return value * 0.142857;
        }
    }
}
