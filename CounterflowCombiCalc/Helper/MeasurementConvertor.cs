/*
 * Keeps two fixed tables of unit descriptors, one for SI and one for imperial, and converts plain
 * double values between the two systems for a given quantity type. The constructor fills both
 * lists once through initMeasures, and nothing writes to them afterwards. GetMeasureInfo searches
 * the list chosen by the system argument and returns the first entry with a matching type. Convert
 * chooses a branch by direction and type, then applies either a single multiplier or, for
 * temperature, an offset formula. Each forward factor is paired with a reverse one, and
 * unsupported combinations or a caught exception come back as Double.NaN instead of an error.
 */
namespace CounterflowCombiCalc.Helper {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CounterflowCombiCalc.Entities;
    using CounterflowCombiCalc.Enums;
    
    public class MeasurementConvertor {
        
        /// <summary>
        /// Filled by initMeasures with one entry per MeasurementType handled here; only
        /// getMeasureInfoByType reads it.
        /// </summary>
        private List<MeasureValue> siMeasures;
        
        /// <summary>
        /// Imperial counterpart of siMeasures, holding the same ten types in the same order, so a
        /// type found in one list is also found in the other.
        /// </summary>
        private List<MeasureValue> imperialMeasures;
        
        /// <summary>
        /// Both lists must exist before any lookup, since getMeasureInfoByType dereferences them
        /// without a null check.
        /// </summary>
        public MeasurementConvertor() {
            initMeasures();
        }
        
        /// <summary>
        /// Thin public entry point whose result comes entirely from convertValue, including its NaN
        /// results for unsupported input.
        /// </summary>
        public double Convert(MeasurementSystem from, MeasurementSystem to, MeasurementType type, double value) {
            return convertValue(from, to, type, value);
        }
        
        /// <summary>
        /// May return null, so callers must check the result before reading Name or DisplayPrefix.
        /// </summary>
        public MeasureValue GetMeasureInfo(MeasurementSystem system, MeasurementType type) {
            return getMeasureInfoByType(system, type);
        }
        
        /// <summary>
        /// Creates new lists on every call, so calling it again replaces the tables instead of
        /// appending duplicates. All Description values are empty strings.
        /// </summary>
        private void initMeasures() {
            try {
                siMeasures = new List<MeasureValue>();
                imperialMeasures = new List<MeasureValue>();
                // Unlike most other entries, the two volume DisplayPrefix values carry no leading
                // 0 before the unit text.
                MeasureValue siVolume = new MeasureValue() {
                        Name = "m³",
                        Description = "",
                        DisplayPrefix = "m³",
                        System = MeasurementSystem.SI,
                        Type = MeasurementType.VOLUME};
                MeasureValue siTemperature = new MeasureValue() {
                        Name = "Grad",
                        Description = "",
                        DisplayPrefix = "0 °C",
                        System = MeasurementSystem.SI,
                        Type = MeasurementType.TEMPERATURE};
                MeasureValue siHumidity = new MeasureValue() {
                        Name = "g/kg",
                        Description = "",
                        DisplayPrefix = "0 g/kg ",
                        System = MeasurementSystem.SI,
                        Type = MeasurementType.HUMIDITY};
                MeasureValue siEnergy = new MeasureValue() {
                        Name = "kJ",
                        Description = "",
                        DisplayPrefix = "0 kJ ",
                        System = MeasurementSystem.SI,
                        Type = MeasurementType.ENERGY};
                MeasureValue siMassFlow = new MeasureValue() {
                        Name = "kg/s",
                        Description = "",
                        DisplayPrefix = "0 kg/s ",
                        System = MeasurementSystem.SI,
                        Type = MeasurementType.MASS_EFF};
                MeasureValue siPower = new MeasureValue() {
                        Name = "w",
                        Description = "",
                        DisplayPrefix = "0 w ",
                        System = MeasurementSystem.SI,
                        Type = MeasurementType.POWER};
                MeasureValue siSpeed = new MeasureValue() {
                        Name = "m/s",
                        Description = "",
                        DisplayPrefix = "0 m/s ",
                        System = MeasurementSystem.SI,
                        Type = MeasurementType.SPEED};
                MeasureValue siPressure = new MeasureValue() {
                        Name = "Pa",
                        Description = "",
                        DisplayPrefix = "0 Pa ",
                        System = MeasurementSystem.SI,
                        Type = MeasurementType.PRESSURE};
                MeasureValue siWeight = new MeasureValue() {
                        Name = "kg",
                        Description = "",
                        DisplayPrefix = "0kg ",
                        System = MeasurementSystem.SI,
                        Type = MeasurementType.WEIGHT};
                MeasureValue siLength = new MeasureValue() {
                        Name = "m",
                        Description = "",
                        DisplayPrefix = "0 m ",
                        System = MeasurementSystem.SI,
                        Type = MeasurementType.LENGHT};
                // The order of the Add calls does not affect lookups, because each type appears
                // only once per list and FirstOrDefault matches on Type alone.
                siMeasures.Add(siVolume);
                siMeasures.Add(siTemperature);
                siMeasures.Add(siHumidity);
                siMeasures.Add(siEnergy);
                siMeasures.Add(siMassFlow);
                siMeasures.Add(siPower);
                siMeasures.Add(siSpeed);
                siMeasures.Add(siPressure);
                siMeasures.Add(siWeight);
                siMeasures.Add(siLength);
                // The imperial entries mirror the SI ones type for type, which lets a caller show
                // the unit for either side of a conversion.
                MeasureValue imperialVolume = new MeasureValue() {
                        Name = "cu.ft.",
                        Description = "",
                        DisplayPrefix = "cu ft.",
                        System = MeasurementSystem.IMPERIAL,
                        Type = MeasurementType.VOLUME};
                MeasureValue imperialTemperature = new MeasureValue() {
                        Name = "°F",
                        Description = "",
                        DisplayPrefix = "0 °F ",
                        System = MeasurementSystem.IMPERIAL,
                        Type = MeasurementType.TEMPERATURE};
                MeasureValue imperialHumidity = new MeasureValue() {
                        Name = "gr/lb",
                        Description = "",
                        DisplayPrefix = "0 gr/lb ",
                        System = MeasurementSystem.IMPERIAL,
                        Type = MeasurementType.HUMIDITY};
                MeasureValue imperialEnergy = new MeasureValue() {
                        Name = "btu",
                        Description = "",
                        DisplayPrefix = "0 btu ",
                        System = MeasurementSystem.IMPERIAL,
                        Type = MeasurementType.ENERGY};
                MeasureValue imperialMassFlow = new MeasureValue() {
                        Name = "lb/min",
                        Description = "",
                        DisplayPrefix = "0 lb/min ",
                        System = MeasurementSystem.IMPERIAL,
                        Type = MeasurementType.MASS_EFF};
                MeasureValue imperialPower = new MeasureValue() {
                        Name = "btu/h",
                        Description = "",
                        DisplayPrefix = "0 btu/h ",
                        System = MeasurementSystem.IMPERIAL,
                        Type = MeasurementType.POWER};
                MeasureValue imperialSpeed = new MeasureValue() {
                        Name = "ft/min",
                        Description = "",
                        DisplayPrefix = "0 ft/min ",
                        System = MeasurementSystem.IMPERIAL,
                        Type = MeasurementType.SPEED};
                MeasureValue imperialPressure = new MeasureValue() {
                        Name = "Psi",
                        Description = "",
                        DisplayPrefix = "0 Psi ",
                        System = MeasurementSystem.IMPERIAL,
                        Type = MeasurementType.PRESSURE};
                MeasureValue imperialWeight = new MeasureValue() {
                        Name = "lb",
                        Description = "",
                        DisplayPrefix = "0 lb ",
                        System = MeasurementSystem.IMPERIAL,
                        Type = MeasurementType.WEIGHT};
                MeasureValue imperialLength = new MeasureValue() {
                        Name = "in",
                        Description = "",
                        DisplayPrefix = "0 in ",
                        System = MeasurementSystem.IMPERIAL,
                        Type = MeasurementType.LENGHT};
                // After these adds each list holds exactly ten descriptors, covering every type
                // that convertValue handles.
                imperialMeasures.Add(imperialVolume);
                imperialMeasures.Add(imperialTemperature);
                imperialMeasures.Add(imperialHumidity);
                imperialMeasures.Add(imperialEnergy);
                imperialMeasures.Add(imperialMassFlow);
                imperialMeasures.Add(imperialPower);
                imperialMeasures.Add(imperialSpeed);
                imperialMeasures.Add(imperialPressure);
                imperialMeasures.Add(imperialWeight);
                imperialMeasures.Add(imperialLength);
            }
            catch (Exception) {
                // A bare throw rethrows the exception with its original stack trace, so a failure
                // here escapes the constructor and no partly filled converter is returned.
                throw;
            }
        }
        
        /// <summary>
        /// Picks the list by system and returns the first descriptor whose Type equals the
        /// argument.
        /// </summary>
        private MeasureValue getMeasureInfoByType(MeasurementSystem system, MeasurementType type) {
            try {
                // Equals on the enum values compares their underlying values, the same as the ==
                // operator would.
                if (system.Equals(MeasurementSystem.IMPERIAL)) {
                    return imperialMeasures.FirstOrDefault(((measure) => measure.Type.Equals(type)));
                }
                else {
                    if (system.Equals(MeasurementSystem.SI)) {
                        return siMeasures.FirstOrDefault(((measure) => measure.Type.Equals(type)));
                    }
                    else {
                        // Reached for any MeasurementSystem value other than IMPERIAL or SI; a
                        // type missing from the chosen list also yields null through
                        // FirstOrDefault.
                        return null;
                    }
                }
            }
            catch (Exception) {
                // Only rethrows, so the try block leaves behaviour unchanged and any exception
                // reaches the caller as is.
                throw;
            }
        }
        
        /// <summary>
        /// Nested if/else selects one formula per direction and type. Every path that finds no
        /// formula leaves val at NaN, and the method never throws to its caller.
        /// </summary>
        private double convertValue(MeasurementSystem from, MeasurementSystem to, MeasurementType type, double value) {
            // NaN is the result for any direction or type not matched below.
            double val = Double.NaN;
            try {
                // An identical source and target system returns the input unchanged, even for a
                // type with no conversion factor, so this check also applies ahead of the NaN
                // fallback.
                if (from.Equals(to)) {
                    return value;
                }
                else {
                    // Forward direction: every case here multiplies, except temperature, which
                    // also adds an offset.
                    if (from.Equals(MeasurementSystem.SI) && to.Equals(MeasurementSystem.IMPERIAL)) {
                        if (type.Equals(MeasurementType.VOLUME)) {
                            // Pairs with the reverse factor 1.699: 0.58860 × 1.699 ≈ 1.00003, so a
                            // round trip returns almost the same value.
                            val = (value * 0.58860);
                        }
                        else {
                            if (type.Equals(MeasurementType.TEMPERATURE)) {
                                // Scale then shift: 100 gives 100 × 9 / 5 + 32 = 212, and 0 gives
                                // 32.
                                val = ((value * 9d / 5d)
                                            + 32);
                            }
                            else {
                                if (type.Equals(MeasurementType.HUMIDITY)) {
                                    // Pairs with the reverse factor 0.142857 ≈ 1/7; for example 10
                                    // becomes 70, and 70 × 0.142857 gives back ≈ 9.99999.
                                    val = (value * 7);
                                }
                                else {
                                    if (type.Equals(MeasurementType.ENERGY)) {
                                        // For example 1000 becomes ≈ 429.92, and the reverse
                                        // branch turns that back into ≈ 1000.
                                        val = (value * 0.429922614);
                                    }
                                    else {
                                        if (type.Equals(MeasurementType.MASS_EFF)) {
                                            // Uses the same 2.2046 factor as WEIGHT but rounded to
                                            // six decimals; the reverse factor 0.453592 gives
                                            // 2.204623 × 0.453592 ≈ 1.
                                            val = (value * 2.204623);
                                        }
                                        else {
                                            if (type.Equals(MeasurementType.POWER)) {
                                                // Pairs with the reverse factor 0.00029307107 ≈
                                                // 1/3412.142, so 1 becomes 3412.142 and converts
                                                // back to ≈ 1.
                                                val = (value * 3412.142);
                                            }
                                            else {
                                                if (type.Equals(MeasurementType.SPEED)) {
                                                    // For example 2 becomes 393.7. The reverse factor
                                                    // 0.0051 turns 196.85 into ≈ 1.0039, so a round trip
                                                    // does not return exactly the starting value.
                                                    val = (value * 196.85);
                                                }
                                                else {
                                                    if (type.Equals(MeasurementType.PRESSURE)) {
                                                        // Pairs with the reverse factor 6894.757 (0.000145038 ×
                                                        // 6894.757 ≈ 1). For example 6894.757 Pa × 0.000145038 ≈ 1 Psi.
                                                        val = (value * 0.000145038);
                                                    }
                                                    else {
                                                        if (type.Equals(MeasurementType.WEIGHT)) {
                                                            // Pairs with the reverse factor 0.45359237:
                                                            // 2.20462262185 × 0.45359237 ≈ 1, so 10 becomes ≈
                                                            // 22.046 and converts back to ≈ 10.
                                                            val = (value * 2.2046226218500);
                                                        }
                                                        else {
                                                            if (type.Equals(MeasurementType.LENGHT)) {
                                                                // For example 0.0254 × 39.3700787 ≈ 1.0. This is the
                                                                // exact inverse of the 0.0254 used in the reverse
                                                                // branch.
                                                                val = (value * 39.3700787);
                                                            }
                                                            else {
                                                                // A type with no SI-to-imperial formula yields NaN
                                                                // here.
                                                                val = Double.NaN;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else {
                        // Reverse direction. If the two systems differ but neither order matches
                        // this or the forward check, val stays NaN.
                        if (from.Equals(MeasurementSystem.IMPERIAL) && to.Equals(MeasurementSystem.SI)) {
                            if (type.Equals(MeasurementType.VOLUME)) {
                                // Example: 1 becomes 1.699, and 1.699 × 0.58860 ≈ 1.00003 on the
                                // way back.
                                val = (value * 1.699);
                            }
                            else {
                                if (type.Equals(MeasurementType.TEMPERATURE)) {
                                    // Shift then scale, the inverse of the forward formula: 212
                                    // gives (212 − 32) × 5 / 9 = 100, and 32 gives 0.
                                    val = ((value - 32)
                                                * 5d / 9d);
                                }
                                else {
                                    if (type.Equals(MeasurementType.HUMIDITY)) {
                                        // Example: 70 becomes ≈ 9.99999, slightly under 10 because
                                        // 0.142857 is a truncated 1/7.
                                        val = (value * 0.142857);
                                    }
                                    else {
                                        if (type.Equals(MeasurementType.ENERGY)) {
                                            // The reciprocal of the forward factor: 1000 ×
                                            // 0.429922614 × 2.326 ≈ 1000.
                                            val = (value * 2.326);
                                        }
                                        else {
                                            if (type.Equals(MeasurementType.MASS_EFF)) {
                                                // Example: 10 becomes 4.53592; 4.53592 × 2.204623 ≈
                                                // 10 going forward again.
                                                val = (value * 0.453592);
                                            }
                                            else {
                                                if (type.Equals(MeasurementType.POWER)) {
                                                    // Example: 3412.142 becomes ≈ 1.0, undoing the
                                                    // forward factor.
                                                    val = (value * 0.00029307107);
                                                }
                                                else {
                                                    if (type.Equals(MeasurementType.SPEED)) {
                                                        // Example: 100 becomes 0.51, and 0.51 × 196.85 ≈
                                                        // 100.39 going forward again.
                                                        val = (value * 0.0051);
                                                    }
                                                    else {
                                                        if (type.Equals(MeasurementType.PRESSURE)) {
                                                            // The inverse of the forward PRESSURE factor; for
                                                            // example 1 becomes 6894.757.
                                                            val = (value * 6894.757);
                                                        }
                                                        else {
                                                            if (type.Equals(MeasurementType.WEIGHT)) {
                                                                // Example: 1 becomes 0.45359237, and 0.45359237 ×
                                                                // 2.20462262185 ≈ 1 going forward.
                                                                val = (value * 0.45359237);
                                                            }
                                                            else {
                                                                if (type.Equals(MeasurementType.LENGHT)) {
                                                                    // Example: 12 becomes 0.3048, and 0.3048 ×
                                                                    // 39.3700787 ≈ 12.
                                                                    val = (value * 0.0254);
                                                                }
                                                                else {
                                                                    // A type with no imperial-to-SI formula yields NaN
                                                                    // here.
                                                                    val = Double.NaN;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Holds either the computed value or the NaN set at the start when no
                    // direction or type branch matched.
                    return val;
                }
            }
            catch (Exception) {
                // Any exception raised inside the conversion also becomes NaN, so callers see one
                // failure value for every kind of problem.
                return Double.NaN;
            }
        }
    }
}
