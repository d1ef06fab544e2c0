/*
 * Converts values between SI and Imperial units for the ten measurement types it lists, and
 * supplies the display metadata for each unit. The constructor builds two in-memory lists of
 * MeasureValue entries, one per system. GetMeasureInfo searches those lists by type, and ConvertTo
 * searches them by display prefix. Numeric conversion is a fixed table of multipliers, plus the
 * Celsius–Fahrenheit offset formula, chosen by source system, target system and type. Unmatched
 * combinations yield NaN from Convert, null from GetMeasureInfo and 0 from ConvertTo.
 */
using CounterflowCalc.Entities;
using CounterflowCalc.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CounterflowCalc.Helper
{
    public class MeasurementConvertor
    {
        #region Constructors and Initializers
        /// <summary>
        /// Constructor
        /// </summary>
        public MeasurementConvertor()
        {
            // Both lists must exist before any lookup or ConvertTo call, so they are built here;
            // an exception while building them propagates out of the constructor.
            this.InitList();
        }
        #endregion //Constructors and Initializers

        #region Public methods

        /// <summary>
        /// Public convert function.
        /// </summary>
        public double Convert(MeasurementSystem from, MeasurementSystem to, MeasurementType type, double value)
        {
            // Thin wrapper: same-system calls return the input unchanged, and any system pair or
            // type without a factor comes back as double.NaN rather than throwing.
            return ConvertToSelectedUnit(from, to, type, value);
        }

        /// <summary>
        /// Get MeasureValue for specific system and type
        /// </summary>
        public MeasureValue GetMeasureInfo(MeasurementSystem system, MeasurementType type)
        {
            // Returns the first entry of the chosen system's list with a matching type, or null
            // when the system is neither SI nor IMPERIAL or the type has no entry.
            return GetList(system, type);
        }
        #endregion //Public methods

        #region Private fields
        /// <summary>
        /// SI unit entries, one per measurement type, filled by InitList and afterwards only read
        /// by the lookups.
        /// </summary>
        private List<MeasureValue> measureSI;

        /// <summary>
        /// Imperial counterparts of measureSI, holding the same ten types so each SI entry has a
        /// matching Imperial entry.
        /// </summary>
        private List<MeasureValue> measureImperial;


        #endregion //Private fields

        #region Private methods

        private void InitList()
        {
            try
            {
               
                // Fresh lists are created on every call, so calling InitList again replaces the
                // entries rather than duplicating them.
                measureSI = new List<MeasureValue>();
                measureImperial = new List<MeasureValue>();
                // DisplayPrefix is both the unit label and the key ConvertTo matches against, so
                // its exact characters, including spaces, matter; Description is left empty
                // throughout.
                MeasureValue smeasure1 = new MeasureValue
                {
                    Name = "Measure.SI.Volume",
                    Description = "",
                    DisplayPrefix = "m³/s",
                    System = MeasurementSystem.SI,
                    Type = MeasurementType.VOLUME

                };

                // The leading space is part of the key: ConvertTo only finds this entry for " °C",
                // not for "°C".
                MeasureValue smeasure2 = new MeasureValue
                {
                    Name = "Measure.SI.Temperature",
                    Description = "",
                    DisplayPrefix = " °C",
                    System = MeasurementSystem.SI,
                    Type = MeasurementType.TEMPERATURE

                };

                MeasureValue smeasure3 = new MeasureValue
                {
                    Name = "Measure.SI.Humidity",
                    Description = "",
                    DisplayPrefix = "kg/kg",
                    System = MeasurementSystem.SI,
                    Type = MeasurementType.HUMIDITY

                };

                MeasureValue smeasure4 = new MeasureValue
                {
                    Name = "Measure.SI.Energy",
                    Description = "",
                    DisplayPrefix = "Kj/kg",
                    System = MeasurementSystem.SI,
                    Type = MeasurementType.ENERGY

                };

                MeasureValue smeasure5 = new MeasureValue
                {
                    Name = "Measure.SI.Mass_eff",
                    Description = "",
                    DisplayPrefix = "kg/s",
                    System = MeasurementSystem.SI,
                    Type = MeasurementType.MASS_EFF

                };

                MeasureValue smeasure6 = new MeasureValue
                {
                    Name = "Measure.SI.Power",
                    Description = "",
                    DisplayPrefix = "kJ/s",
                    System = MeasurementSystem.SI,
                    Type = MeasurementType.POWER

                };
                MeasureValue smeasure7 = new MeasureValue
                {
                    Name = "Measure.SI.Speed",
                    Description = "",
                    DisplayPrefix = "m/s",
                    System = MeasurementSystem.SI,
                    Type = MeasurementType.SPEED

                };
                MeasureValue smeasure8 = new MeasureValue
                {
                    Name = "Measure.SI.Pressure",
                    Description = "",
                    DisplayPrefix = "kPa",
                    System = MeasurementSystem.SI,
                    Type = MeasurementType.PRESSURE

                };

                MeasureValue smeasure9 = new MeasureValue
                {
                    Name = "Measure.SI.Weight",
                    Description = "",
                    DisplayPrefix = "kg",
                    System = MeasurementSystem.SI,
                    Type = MeasurementType.WEIGHT

                };
                // SI length is kept in millimetres, not metres, which is why the length factors
                // below are the inch–millimetre ones.
                MeasureValue smeasure10 = new MeasureValue
                {
                    Name = "Measure.SI.Length",
                    Description = "",
                    DisplayPrefix = "mm",
                    System = MeasurementSystem.SI,
                    Type = MeasurementType.LENGHT

                };

                // Each type is added once; if a type were duplicated, FirstOrDefault lookups would
                // return whichever entry was added first.
                measureSI.Add(smeasure1);
                measureSI.Add(smeasure2);
                measureSI.Add(smeasure3);
                measureSI.Add(smeasure4);
                measureSI.Add(smeasure5);
                measureSI.Add(smeasure6);
                measureSI.Add(smeasure7);
                measureSI.Add(smeasure8);
                measureSI.Add(smeasure9);
                measureSI.Add(smeasure10);


                MeasureValue imeasure1 = new MeasureValue
                {
                    Name = "Measure.Imp.Volume",
                    Description = "",
                    DisplayPrefix = "CFM",
                    System = MeasurementSystem.IMPERIAL,
                    Type = MeasurementType.VOLUME

                };

                // Trailing space here, unlike the SI temperature's leading space; ConvertTo needs
                // "°F " exactly.
                MeasureValue imeasure2 = new MeasureValue
                {
                    Name = "Measure.Imp.Temperature",
                    Description = "",
                    DisplayPrefix = "°F ",
                    System = MeasurementSystem.IMPERIAL,
                    Type = MeasurementType.TEMPERATURE

                };

                MeasureValue imeasure3 = new MeasureValue
                {
                    Name = "Measure.Imp.Humidity",
                    Description = "",
                    DisplayPrefix = "lb/lb",
                    System = MeasurementSystem.IMPERIAL,
                    Type = MeasurementType.HUMIDITY

                };

                MeasureValue imeasure4 = new MeasureValue
                {
                    Name = "Measure.Imp.Energy",
                    Description = "",
                    DisplayPrefix = "Btu/lb",
                    System = MeasurementSystem.IMPERIAL,
                    Type = MeasurementType.ENERGY

                };

                MeasureValue imeasure5 = new MeasureValue
                {
                    Name = "Measure.Imp.Mass_eff",
                    Description = "",
                    DisplayPrefix = "lb/s",
                    System = MeasurementSystem.IMPERIAL,
                    Type = MeasurementType.MASS_EFF

                };

                MeasureValue imeasure6 = new MeasureValue
                {
                    Name = "Measure.Imp.Power",
                    Description = "",
                    DisplayPrefix = "MBTU",
                    System = MeasurementSystem.IMPERIAL,
                    Type = MeasurementType.POWER

                };

                MeasureValue imeasure7 = new MeasureValue
                {
                    Name = "Measure.Imp.Speed",
                    Description = "",
                    DisplayPrefix = "fpm",
                    System = MeasurementSystem.IMPERIAL,
                    Type = MeasurementType.SPEED

                };
                MeasureValue imeasure8 = new MeasureValue
                {
                    Name = "Measure.Imp.Pressure",
                    Description = "",
                    DisplayPrefix = "in wg",
                    System = MeasurementSystem.IMPERIAL,
                    Type = MeasurementType.PRESSURE

                };
                MeasureValue imeasure9 = new MeasureValue
                {
                    Name = "Measure.Imp.Weight",
                    Description = "",
                    DisplayPrefix = "lb",
                    System = MeasurementSystem.IMPERIAL,
                    Type = MeasurementType.WEIGHT

                };

                MeasureValue imeasure10 = new MeasureValue
                {
                    Name = "Measure.Imp.Length",
                    Description = "",
                    DisplayPrefix = "in",
                    System = MeasurementSystem.IMPERIAL,
                    Type = MeasurementType.LENGHT

                };
                measureImperial.Add(imeasure1);
                measureImperial.Add(imeasure2);
                measureImperial.Add(imeasure3);
                measureImperial.Add(imeasure4);
                measureImperial.Add(imeasure5);
                measureImperial.Add(imeasure6);
                measureImperial.Add(imeasure7);
                measureImperial.Add(imeasure8);
                measureImperial.Add(imeasure9);
                measureImperial.Add(imeasure10);
            }
            catch (Exception)
            {
                // The bare rethrow keeps the original stack trace; the catch adds no handling.
                throw;
            }

        }

        /// <summary>
        /// Backs GetMeasureInfo; the try/catch only rethrows, so an exception from the lookup
        /// reaches the caller unchanged.
        /// </summary>
        private MeasureValue GetList(MeasurementSystem measureSystem, MeasurementType type)
        {
            try
            {

                if (measureSystem.Equals(MeasurementSystem.IMPERIAL))
                {

                    return measureImperial.FirstOrDefault(x => x.Type.Equals(type));
                }
                else if (measureSystem.Equals(MeasurementSystem.SI))
                {
                    return measureSI.FirstOrDefault(x => x.Type.Equals(type));

                }

                // Reached for any MeasurementSystem value other than IMPERIAL and SI.
                return null;
            }

            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Picks a branch by direction and then by type, multiplying by one constant per pair
        /// except temperature, which also shifts by 32; every outcome, including exceptions,
        /// returns a double.
        /// </summary>
        private double ConvertToSelectedUnit(MeasurementSystem from, MeasurementSystem to, MeasurementType type, double value)
        {
            try
            {
                // Checked first, so identical systems return the value untouched even for types
                // that have no conversion branch.
                if (from.Equals(to))
                {
                    return value;
                }
                else if (from.Equals(MeasurementSystem.SI) && to.Equals(MeasurementSystem.IMPERIAL))
                {
                    // Factors in each direction are separate literals and are not exact
                    // reciprocals, so a round trip can drift slightly, e.g. volume 1 × 2118.88 ×
                    // 0.000471947443 ≈ 1.0000.
                    if (type.Equals(MeasurementType.VOLUME))
                    {
                        return value * 2118.88;

                    }
                    else if (type.Equals(MeasurementType.TEMPERATURE))
                    {
                        // 20 °C gives 20 × 9 / 5 + 32 = 68 °F; value is a double, so the division
                        // is not integer-truncated.
                        return value * 9 / 5 + 32;

                    }
                    else if (type.Equals(MeasurementType.HUMIDITY))
                    {
                        // Pairs with the 0.142857 factor below: 1 × 7 × 0.142857 = 0.999999.
                        return value * 7;

                    }
                    else if (type.Equals(MeasurementType.ENERGY))
                    {
                        // Pairs with 2.326 below: 1 kJ/kg gives 0.429922614 Btu/lb, and that ×
                        // 2.326 ≈ 1.0000.
                        return value * 0.429922614;

                    }
                    else if (type.Equals(MeasurementType.MASS_EFF))
                    {
                        return value * 2.204623;

                    }
                    else if (type.Equals(MeasurementType.POWER))
                    {
                        // 1 kJ/s gives 3412.142 MBTU; the reverse factor 0.00029307107 brings it
                        // back to about 1.0000.
                        return value * 3412.142;

                    }
                    else if (type.Equals(MeasurementType.SPEED))
                    {
                        // The round trip drifts more here: 1 m/s × 196.85 = 196.85 fpm, and ×
                        // 0.0051 = 1.003935 m/s.
                        return value * 196.85;

                    }
                    else if (type.Equals(MeasurementType.PRESSURE))
                    {
                        // Pairs with the ×0.25 factor below, since 4 × 0.25 = 1; 0.5 kPa gives
                        // 2.
                        return value * 4;

                    }
                    else if (type.Equals(MeasurementType.WEIGHT))
                    {
                        // Differs from the MASS_EFF factor 2.204623 only in precision, since both
                        // convert kilograms to pounds.
                        return value * 2.20462262185;

                    }
                    else if (type.Equals(MeasurementType.LENGHT))
                    {
                        // Millimetres to inches: 25.4 mm × 0.0393700787 ≈ 1.0000 in, the inverse
                        // of the ×25.4 branch.
                        return value * 0.0393700787;
                    }
                }
                else if (from.Equals(MeasurementSystem.IMPERIAL) && to.Equals(MeasurementSystem.SI))
                {
                    if (type.Equals(MeasurementType.VOLUME))
                    {
                        return value * 0.000471947443;

                    }
                    else if (type.Equals(MeasurementType.TEMPERATURE))
                    {
                        // Inverse of the forward formula: 68 °F gives (68 − 32) × 5 / 9 = 20 °C.
                        return (value - 32) * 5 / 9;

                    }
                    else if (type.Equals(MeasurementType.HUMIDITY))
                    {
                        return value * 0.142857;

                    }
                    else if (type.Equals(MeasurementType.ENERGY))
                    {
                        return value * 2.326;

                    }
                    else if (type.Equals(MeasurementType.MASS_EFF))
                    {
                        return value * 0.453592;

                    }
                    else if (type.Equals(MeasurementType.POWER))
                    {
                        return value * 0.00029307107;

                    }
                    else if (type.Equals(MeasurementType.SPEED))
                    {
                        return value * 0.0051;

                    }
                    else if (type.Equals(MeasurementType.PRESSURE))
                    {
                        return value * 0.25;

                    }
                    else if (type.Equals(MeasurementType.WEIGHT))
                    {
                        return value * 0.45359237;

                    }
                    else if (type.Equals(MeasurementType.LENGHT))
                    {
                        return value * 25.4;
                    }
                }
                // Reached when the systems differ but no pair or type branch matched, for example
                // a MeasurementType with no factor.
                return double.NaN;         

            }
            catch (Exception ex)
            {
                // Exceptions also become NaN, so callers cannot tell a failure from an unsupported
                // combination and should test the result with double.IsNaN.
                return double.NaN;
            }


        }



        /// <summary>
        /// Converts between units named by display prefix, looking each one up in measureSI first
        /// and then in measureImperial, and taking its system from the list that matched.
        /// </summary>
        private double ConvertTo(string from, string to, double value)
        {
            MeasurementSystem fromSystem = MeasurementSystem.SI;
            // String.Equals is ordinal and case-sensitive, so "m³/s" matches but "M³/S" or "°C" do
            // not.
            var fromVal = measureSI.FirstOrDefault(x => x.DisplayPrefix.Equals(from));

            if (object.ReferenceEquals(fromVal, null))
            {
                fromVal = measureImperial.FirstOrDefault(x => x.DisplayPrefix.Equals(from));
                // The system is set to IMPERIAL even when this second lookup also fails; the null
                // check below stops that case before the system is used.
                fromSystem = MeasurementSystem.IMPERIAL;

            }
            MeasurementSystem toSystem = MeasurementSystem.SI;
            var toVal = measureSI.FirstOrDefault(x => x.DisplayPrefix.Equals(to));


            if (object.ReferenceEquals(toVal, null))
            {
                toVal = measureImperial.FirstOrDefault(x => x.DisplayPrefix.Equals(to));
                toSystem = MeasurementSystem.IMPERIAL;

            }

            if (!object.ReferenceEquals(fromVal, null) && !object.ReferenceEquals(toVal, null))
            {

                // The factor is chosen from the target unit's type; for example, "kPa" to "in wg"
                // resolves to SI → IMPERIAL with PRESSURE, so 0.5 becomes 2.
                return ConvertToSelectedUnit(fromSystem, toSystem, toVal.Type, value);
            }
            else
            {
                // An unknown prefix returns 0 here, unlike ConvertToSelectedUnit, which signals no
                // match with NaN.
                return 0;
            }



        }

        #endregion //Private methods





    }
}
