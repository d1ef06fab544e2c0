/*
 * Converts physical quantities between measurement systems using conversion tables built in the
 * constructor. systemRelations gives each system (SI and IMPERIAL) one unit name per quantity
 * type. conversions lists directed unit-to-unit conversions, each holding a scaling method and a
 * quantity type. unitNames starts as a copy of the SI row. Each scaling method boxes its argument
 * as dynamic and multiplies it by a fixed factor, so the numeric type is resolved at run time.
 */
using System;
using System.Collections.Generic;
using DALBEBEX.Abstracts;
using DALBEBEX.Helper.Converter;
using DALBEBEX.Helper.Converter.Enums;

namespace DALBEBEX.Helper.Converter
{
    partial class PhysicalQuantitiesProvider : IPhysicalQuantitiesProvider
    {
        /// <summary>
        /// All three tables are filled here and nowhere else in this part of the class. unitNames
        /// must be assigned last because it reads the SI row of systemRelations. The Dictionary
        /// copy constructor copies that row's entries, so later changes to unitNames leave
        /// systemRelations unchanged.
        /// </summary>
        public PhysicalQuantitiesProvider()
		{
			// Both systems list the same twelve quantity types, so a type found in one row is also
			// found in the other. PERCENT maps to the same unit in both systems. KELVIN,
			// LITER_PER_SECOND and LITER_PER_HOUR are in no row, so they can only be reached as
			// explicit units in conversions. After the closing brace the same statement line
			// assigns conversions. Each entry names a source unit, a target unit, the method
			// applied, the quantity type and a boolean. The boolean is true only for the three
			// METER sources under LENGTH and for the PASCAL and INCH_WATER_GAUGE sources that
			// target METER, FOOT or INCH under ALTITUDE. Each source and target pair appears once,
			// but METER, FOOT and INCH are sources under both LENGTH and ALTITUDE. PERCENT to
			// PERCENT uses PassThrough, so percent values still have a matching entry.
			systemRelations = new Dictionary<PhysicalQuantitiesSystem, Dictionary<PhysicalQuantityType, string>>
			{
				{
					PhysicalQuantitiesSystem.SI, new Dictionary<PhysicalQuantityType, string>
					{
						{
							PhysicalQuantityType.AIRFLOW,
							CUBIC_METER_PER_HOUR
						},
						{
							PhysicalQuantityType.LENGTH,
							MILLIMETER
						},
						{
							PhysicalQuantityType.TEMPERATURE,
							CELSIUS
						},
						{
							PhysicalQuantityType.PRESSURE,
							PASCAL
						},
						{
							PhysicalQuantityType.WEIGHT,
							KILOGRAM
						},
						{
							PhysicalQuantityType.HUMIDITY,
							GRAM_PER_KILOGRAM
						},
						{
							PhysicalQuantityType.ENTHALPY,
							KILOJOULES_PER_KILOGRAM
						},
						{
							PhysicalQuantityType.SPEED,
							METER_PER_SECOND
						},
						{
							PhysicalQuantityType.POWER,
							KILOWATT
						},
						{
							PhysicalQuantityType.CONDENSATION,
							KILOGRAM_PER_HOUR
						},
						{
							PhysicalQuantityType.PERCENT,
							PERCENT
						},
						{
							PhysicalQuantityType.ALTITUDE,
							METER
						}
					}
				},
		
				{
					PhysicalQuantitiesSystem.IMPERIAL, new Dictionary<PhysicalQuantityType, string>
					{
						{
							PhysicalQuantityType.AIRFLOW,
							CUBIC_FOOT_PER_MINUTE
						},
						{
							PhysicalQuantityType.LENGTH,
							INCH
						},
						{
							PhysicalQuantityType.TEMPERATURE,
							FAHRENHEIT
						},
						{
							PhysicalQuantityType.PRESSURE,
							INCH_WATER_GAUGE
						},
						{
							PhysicalQuantityType.WEIGHT,
							POUND
						},
						{
							PhysicalQuantityType.HUMIDITY,
							GRAIN_PER_POUNDS
						},
						{
							PhysicalQuantityType.ENTHALPY,
							BRITISH_THERMAL_UNIT_PER_POUND
						},
						{
							PhysicalQuantityType.SPEED,
							FEET_PER_MINUTE
						},
						{
							PhysicalQuantityType.POWER,
							BRITISH_THERMAL_UNIT_PER_HOUR
						},
						{
							PhysicalQuantityType.CONDENSATION,
							POUND_PER_HOUR
						},
						{
							PhysicalQuantityType.PERCENT,
							PERCENT
						},
						{
							PhysicalQuantityType.ALTITUDE,
							FOOT
						}
					}
				}
			}; conversions = new List<QuantityConversion.ConversionRequest>
			{
				new QuantityConversion.ConversionRequest(
				CUBIC_METER_PER_HOUR, CUBIC_FOOT_PER_MINUTE, CubicMeterHourToCubicFootMinute, PhysicalQuantityType.AIRFLOW, false),
		
				new QuantityConversion.ConversionRequest(
				CUBIC_METER_PER_HOUR, LITER_PER_SECOND, CubicMeterHourToLiterSecond, PhysicalQuantityType.AIRFLOW, false),
		
				new QuantityConversion.ConversionRequest(
				CUBIC_METER_PER_HOUR, LITER_PER_HOUR, CubicMeterHourToLiterHour, PhysicalQuantityType.AIRFLOW, false),
		
		
				new QuantityConversion.ConversionRequest(
				CUBIC_FOOT_PER_MINUTE, CUBIC_METER_PER_HOUR, CubicFootMinuteToCubicMeterHour, PhysicalQuantityType.AIRFLOW, false),
		
				new QuantityConversion.ConversionRequest(
				CUBIC_FOOT_PER_MINUTE, LITER_PER_SECOND, CubicFootMinuteToLiterSecond, PhysicalQuantityType.AIRFLOW, false),
		
				new QuantityConversion.ConversionRequest(
				CUBIC_FOOT_PER_MINUTE, LITER_PER_HOUR, CubicFootMinuteToLiterHour, PhysicalQuantityType.AIRFLOW, false),
		
		
				new QuantityConversion.ConversionRequest(
				LITER_PER_SECOND, CUBIC_METER_PER_HOUR, LiterSecondToCubicMeterHour, PhysicalQuantityType.AIRFLOW, false),
		
				new QuantityConversion.ConversionRequest(
				LITER_PER_SECOND, CUBIC_FOOT_PER_MINUTE, LiterSecondToCubicFootMinute, PhysicalQuantityType.AIRFLOW, false),
		
				new QuantityConversion.ConversionRequest(
				LITER_PER_SECOND, LITER_PER_HOUR, LiterSecondToLiterHour, PhysicalQuantityType.AIRFLOW, false),
		
		
				new QuantityConversion.ConversionRequest(
				LITER_PER_HOUR, CUBIC_METER_PER_HOUR, LiterHourToCubicMeterHour, PhysicalQuantityType.AIRFLOW, false),
		
				new QuantityConversion.ConversionRequest(
				LITER_PER_HOUR, CUBIC_FOOT_PER_MINUTE, LiterHourToCubicFootMinute, PhysicalQuantityType.AIRFLOW, false),
		
				new QuantityConversion.ConversionRequest(
				LITER_PER_HOUR, LITER_PER_SECOND, LiterHourToLiterSecond, PhysicalQuantityType.AIRFLOW, false),
		
		
				new QuantityConversion.ConversionRequest(
				MILLIMETER, FOOT, MillimetresToFeet, PhysicalQuantityType.LENGTH, false),
		
				new QuantityConversion.ConversionRequest(
				MILLIMETER, INCH, MillimetresToInches, PhysicalQuantityType.LENGTH, false),
		
				new QuantityConversion.ConversionRequest(
				MILLIMETER, METER, MillimetresToMetres, PhysicalQuantityType.LENGTH, false),
		
		
				new QuantityConversion.ConversionRequest(
				FOOT, MILLIMETER, FeetToMillimetres, PhysicalQuantityType.LENGTH, false),
		
				new QuantityConversion.ConversionRequest(
				FOOT, INCH, FeetToInches, PhysicalQuantityType.LENGTH, false),
		
				new QuantityConversion.ConversionRequest(
				FOOT, METER, FeetToMetres, PhysicalQuantityType.LENGTH, false),
		
		
				new QuantityConversion.ConversionRequest(
				INCH, MILLIMETER, InchesToMillimetres, PhysicalQuantityType.LENGTH, false),
		
				new QuantityConversion.ConversionRequest(
				INCH, FOOT, InchesToFeet, PhysicalQuantityType.LENGTH, false),
		
				new QuantityConversion.ConversionRequest(
				INCH, METER, InchesToMetres, PhysicalQuantityType.LENGTH, false),
		
		
				new QuantityConversion.ConversionRequest(
				METER, MILLIMETER, MetresToMillimetres, PhysicalQuantityType.LENGTH, true),
		
				new QuantityConversion.ConversionRequest(
				METER, FOOT, MetresToFeet, PhysicalQuantityType.LENGTH, true),
		
				new QuantityConversion.ConversionRequest(
				METER, INCH, MetresToInches, PhysicalQuantityType.LENGTH, true),
		
		
				new QuantityConversion.ConversionRequest(
				CELSIUS, KELVIN, CelsiusToKelvin, PhysicalQuantityType.TEMPERATURE, false),
		
				new QuantityConversion.ConversionRequest(
				CELSIUS, FAHRENHEIT, ConvertCelsiusToFahrenheit, PhysicalQuantityType.TEMPERATURE, false),
		
		
				new QuantityConversion.ConversionRequest(
				KELVIN, CELSIUS, KelvinToCelsius, PhysicalQuantityType.TEMPERATURE, false),
		
				new QuantityConversion.ConversionRequest(
				KELVIN, FAHRENHEIT, ConvertKelvinToFahrenheit, PhysicalQuantityType.TEMPERATURE, false),
		
		
				new QuantityConversion.ConversionRequest(
				FAHRENHEIT, KELVIN, ConvertFahrenheitToKelvin, PhysicalQuantityType.TEMPERATURE, false),
		
				new QuantityConversion.ConversionRequest(
				FAHRENHEIT, CELSIUS, ConvertFahrenheitToCelsius, PhysicalQuantityType.TEMPERATURE, false),
		
		
				new QuantityConversion.ConversionRequest(
				PASCAL, INCH_WATER_GAUGE, ConvertPascalToInchWaterGauge, PhysicalQuantityType.PRESSURE, false),
		
				new QuantityConversion.ConversionRequest(
				INCH_WATER_GAUGE, PASCAL, ConvertInchWaterGaugeToPascal, PhysicalQuantityType.PRESSURE, false),
		
		
				new QuantityConversion.ConversionRequest(
				KILOGRAM, POUND, ConvertKilogramsToPounds, PhysicalQuantityType.WEIGHT, false),
		
				new QuantityConversion.ConversionRequest(
				POUND, KILOGRAM, ConvertPoundsToKilograms, PhysicalQuantityType.WEIGHT, false),
		
		
				new QuantityConversion.ConversionRequest(
				GRAM_PER_KILOGRAM, GRAIN_PER_POUNDS, ConvertGramsPerKilogramToGrainsPerPound, PhysicalQuantityType.HUMIDITY, false),
		
				new QuantityConversion.ConversionRequest(
				GRAIN_PER_POUNDS, GRAM_PER_KILOGRAM, ConvertGrainsPerPoundToGramsPerKilogram, PhysicalQuantityType.HUMIDITY, false),
		
		
				new QuantityConversion.ConversionRequest(
				KILOJOULES_PER_KILOGRAM, BRITISH_THERMAL_UNIT_PER_POUND, ScaleKilojoulesPerKilogramToBtuPerPound, PhysicalQuantityType.ENTHALPY, false),
		
				new QuantityConversion.ConversionRequest(
				BRITISH_THERMAL_UNIT_PER_POUND, KILOJOULES_PER_KILOGRAM, ScaleBtuPerPoundToKilojoulesPerKilogram, PhysicalQuantityType.ENTHALPY, false),
		
		
				new QuantityConversion.ConversionRequest(
				METER_PER_SECOND, FEET_PER_MINUTE, ScaleMetersPerSecondToFeetPerMinute, PhysicalQuantityType.SPEED, false),
		
				new QuantityConversion.ConversionRequest(
				FEET_PER_MINUTE, METER_PER_SECOND, ScaleFeetPerMinuteToMetersPerSecond, PhysicalQuantityType.SPEED, false),
		
		
				new QuantityConversion.ConversionRequest(
				KILOWATT, BRITISH_THERMAL_UNIT_PER_HOUR, ScaleKilowattsToBtuPerHour, PhysicalQuantityType.POWER, false),
		
				new QuantityConversion.ConversionRequest(
				BRITISH_THERMAL_UNIT_PER_HOUR, KILOWATT, ScaleBtuPerHourToKilowatts, PhysicalQuantityType.POWER, false),
		
		
				new QuantityConversion.ConversionRequest(
				KILOGRAM_PER_HOUR, POUND_PER_HOUR, ScaleKilogramsToPounds, PhysicalQuantityType.CONDENSATION, false),
		
				new QuantityConversion.ConversionRequest(
				POUND_PER_HOUR, KILOGRAM_PER_HOUR, ScalePoundsToKilograms, PhysicalQuantityType.CONDENSATION, false),
		
		
				new QuantityConversion.ConversionRequest(
				PERCENT, PERCENT , PassThrough, PhysicalQuantityType.PERCENT, false),
		
				
				new QuantityConversion.ConversionRequest(
				METER, PASCAL, PressureFromAltitude, PhysicalQuantityType.ALTITUDE, false),
			
				new QuantityConversion.ConversionRequest(
				FOOT, PASCAL, PressureFromAltitudeInFeet, PhysicalQuantityType.ALTITUDE, false),
			
				new QuantityConversion.ConversionRequest(
				INCH, PASCAL, PressureFromAltitudeInInches, PhysicalQuantityType.ALTITUDE, false),

				
				new QuantityConversion.ConversionRequest(
				PASCAL, METER, AltitudeFromPressure, PhysicalQuantityType.ALTITUDE, true),

				new QuantityConversion.ConversionRequest(
				PASCAL, FOOT, AltitudeInFeetFromPressure, PhysicalQuantityType.ALTITUDE, true),

				new QuantityConversion.ConversionRequest(
				PASCAL, INCH, AltitudeInInchesFromPressure, PhysicalQuantityType.ALTITUDE, true),


				new QuantityConversion.ConversionRequest(
				METER, INCH_WATER_GAUGE, WaterGaugeFromAltitude, PhysicalQuantityType.ALTITUDE, false),

				new QuantityConversion.ConversionRequest(
				FOOT, INCH_WATER_GAUGE, WaterGaugeFromAltitudeInFeet, PhysicalQuantityType.ALTITUDE, false),

				new QuantityConversion.ConversionRequest(
				INCH, INCH_WATER_GAUGE, WaterGaugeFromAltitudeInInches, PhysicalQuantityType.ALTITUDE, false),


				new QuantityConversion.ConversionRequest(
				INCH_WATER_GAUGE, METER, AltitudeFromWaterGauge, PhysicalQuantityType.ALTITUDE, true),

				new QuantityConversion.ConversionRequest(
				INCH_WATER_GAUGE, FOOT, AltitudeInFeetFromWaterGauge, PhysicalQuantityType.ALTITUDE, true),

				new QuantityConversion.ConversionRequest(
				INCH_WATER_GAUGE, INCH, AltitudeInInchesFromWaterGauge, PhysicalQuantityType.ALTITUDE, true)
			}; unitNames = new Dictionary<PhysicalQuantityType, string>(systemRelations[PhysicalQuantitiesSystem.SI]);
		}

		/// <summary>
		/// The dynamic cast lets any boxed numeric type be multiplied by the double factor. An int
		/// input is promoted, so the result is a boxed double. A type with no multiplication by
		/// double, such as decimal or string, fails with a binder exception at run time rather than
		/// at compile time.
		/// </summary>
		private object CubicMeterHourToCubicFootMinute(object value)
        {
            // 100 m³/h gives 100 × 0.5886 = 58.86 cfm.
            return ((dynamic) value * 0.5886);
        }

        /// <summary>
        /// This is the inverse of CubicMeterHourToCubicFootMinute, but with its own rounded factor.
        /// A round trip multiplies by 0.5886 × 1.699 ≈ 1.00003, so values drift slightly rather
        /// than returning exactly.
        /// </summary>
        private object CubicFootMinuteToCubicMeterHour(object value)
        {
            // 100 cfm gives 100 × 1.699 = 169.9 m³/h.
            return ((dynamic) value * 1.699);
        }

		/// <summary>
		/// One litre per second is 3.6 m³/h, because an hour has 3600 seconds and a cubic metre
		/// holds 1000 litres.
		/// </summary>
		private object LiterSecondToCubicMeterHour(object value)
        {
            // 10 L/s gives 10 × 3.6 = 36 m³/h.
            return ((dynamic) value * 3.6);
        }

	    /// <summary>
	    /// This is the exact inverse of LiterSecondToCubicMeterHour, because it divides by the same
	    /// 3.6 instead of using a rounded reciprocal.
	    /// </summary>
	    private object CubicMeterHourToLiterSecond(object value)
	    {
		    // Because 3.6 is a double literal, 1/3.6 is floating-point division giving about
		    // 0.27778 rather than integer zero. For example, 36 m³/h gives 36 × 0.27778 ≈ 10 L/s.
		    return ((dynamic) value * (1/3.6));
	    }

	    /// <summary>
	    /// This factor carries nine decimal places, while its inverse LiterSecondToCubicFootMinute
	    /// uses 2.11888. Their product is about 0.9999999, so round trips here stay closer than the
	    /// 0.5886 and 1.699 pair.
	    /// </summary>
	    private object CubicFootMinuteToLiterSecond(object value)
	    {
		    // 100 cfm gives 100 × 0.471947443 ≈ 47.19 L/s.
		    return ((dynamic) value * 0.471947443);
	    }

	    /// <summary>
	    /// This has the same dynamic multiplication as the other scaling methods, so an integer
	    /// input comes back as a boxed double.
	    /// </summary>
	    private object LiterSecondToCubicFootMinute(object value)
	    {
		    // 10 L/s gives 10 × 2.11888 = 21.1888 cfm.
		    return ((dynamic) value * 2.11888);
	    }

	    /// <summary>
	    /// A cubic metre is 1000 litres and both units are per hour, so only the volume is scaled.
	    /// </summary>
	    private object CubicMeterHourToLiterHour(object value)
	    {
		    // The factor is an int literal, so the result keeps the input's runtime type. An int
		    // input yields an int, for example 2 m³/h gives 2000 L/h, and a double input yields a
		    // double. A large int input can overflow silently in the default unchecked context.
		    return ((dynamic) value * 1000);
	    }
    }
}
