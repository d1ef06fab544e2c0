/*
 * Converts numeric values between engineering units identified by their label strings, and tracks
 * which unit is active for each kind of quantity. Convert looks up a direct from-to formula in a
 * fixed list, GetType and GetTypeGroup classify labels by quantity kind, and SYSTEM holds the SI
 * and imperial unit sets. A single shared MEASURES table is seeded from the SI set when the class
 * is first used. It is read through Get and changed in place through Set, so every caller sees the
 * same current choices.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CounterflowCalc.Helper
{
    /// <summary>
    /// The unit constants serve both as display labels and as lookup keys. Every table below
    /// compares them with exact, case-sensitive string equality, so editing a label's text changes
    /// which conversions and classifications it matches.
    /// </summary>
    public static class MConvertor
    {
        // Airflow
        public const string CUBIC_METER_PER_HOUR = "m³/h";
        public const string CUBIC_FOOT_PER_MINUTE = "cfm";
        public const string LITER_PER_SECOND = "l/s";
        public const string LITER_PER_HOUR = "l/h";

        // Lenght
        public const string MILLIMETER = "mm";
        public const string FOOT = "ft";
        public const string INCH = "inch";

        // Temperature
        public const string CELSIUM = "°C";
        public const string KELVIN = "K";
        public const string FARENGEIT = "°F";

        // Pressure
        public const string PASCAL = "Pa";
        public const string INCH_WATER_GAUGE = "In W.G.";

        // Weight
        public const string KILOGRAM = "kg";
        public const string POUND = "lb";

        // Humidity
        public const string GRAM_PER_KILOGRAM = "g/kg";
        public const string GRAIN_PER_POUNDS = "gr/lb";

        // Enthalpy
        public const string KILOJOULES_PER_KILOGRAM = "kJ/kg";
        public const string BRITISH_THERMAL_UNIT_PER_POUND = "BTU/lb";

        // Speed
        public const string METER_PER_SECOND = "m/s";
        public const string FEET_PER_MINUTE = "fpm";

        // Power
        public const string KILOWATT = "kW";
        public const string BRITISH_THERMAL_UNIT_PER_HOUR = "BTU/h";

        // Condansation
        public const string KILOGRAM_PER_HOUR = "kg/h";
        public const string POUND_PER_HOUR = "lb/h";

        /// <summary>
        /// SI and IMPERIAL have entries in SYSTEM, while CUSTOM has none, so
        /// GetMeasuresBySystem(MSystem.CUSTOM) returns null.
        /// </summary>
        public enum MSystem
        {
            SI,
            IMPERIAL,
            CUSTOM
        }

        /// <summary>
        /// UNDEFINED is the first member and so the enum's default value, which GetType returns for
        /// any label not found in TYPE.
        /// </summary>
        public enum MType
        {
            UNDEFINED,
            AIRFLOW,
            LENGHT,
            TEMPERATURE,
            PRESSURE,
            WEIGHT,
            HUMIDITY,
            ENTALPHY,
            SPEED,
            POWER,
            CONDANSATION
        }

        /// <summary>
        /// Each entry converts only from its From label to its To label. A reverse direction works
        /// only if it has its own entry, and Convert never chains entries. Most formulas are a
        /// single factor, for example 10 l/s becomes 10 × 3.6 = 36 m³/h. Temperatures need an
        /// offset: 100 °C becomes 100 × 1.8 + 32 = 212 °F, and 212 °F becomes (212 − 32) × 5 / 9 =
        /// 100 °C, where the (double) cast keeps 5 / 9 from being integer division, which would
        /// give 0.
        /// </summary>
        private static readonly List<MRelation> RELATIONSHIP =
            new List<MRelation>
            {
                // Airflow
                new MRelation(
                    CUBIC_METER_PER_HOUR,
                    LITER_PER_SECOND,
                    from => from * 0.2777777777777778
                ),
                new MRelation(
                    LITER_PER_HOUR,
                    LITER_PER_SECOND,
                    from => from * 0.0002777777777777778
                ),
                new MRelation(
                    LITER_PER_SECOND,
                    CUBIC_METER_PER_HOUR,
                    from => from * 3.6
                ),
                new MRelation(
                    CUBIC_FOOT_PER_MINUTE,
                    CUBIC_METER_PER_HOUR,
                    from => from * 1.69901082
                ),
                new MRelation(
                    CUBIC_METER_PER_HOUR,
                    CUBIC_FOOT_PER_MINUTE,
                    from => from * 0.588577770211
                ),
                new MRelation(
                    LITER_PER_SECOND,
                    CUBIC_FOOT_PER_MINUTE,
                    from => from * 2.11888
                ),
                new MRelation(
                    CUBIC_METER_PER_HOUR,
                    LITER_PER_HOUR,
                    from => from * 1000
                ),
                new MRelation(
                    LITER_PER_SECOND,
                    LITER_PER_HOUR,
                    from => from * 3600
                ),
                new MRelation(
                    LITER_PER_SECOND,
                    KILOGRAM_PER_HOUR,
                    from => from * 0.001
                ),
                new MRelation(
                    KILOGRAM_PER_HOUR,
                    LITER_PER_SECOND,
                    from => from * 0.000588577770211
                ),
                new MRelation(
                    KILOGRAM_PER_HOUR,
                    LITER_PER_HOUR,
                    from => from * 3600
                ),
                new MRelation(
                    LITER_PER_HOUR,
                    CUBIC_METER_PER_HOUR,
                    from => from * 0.001
                ),
                new MRelation(
                    LITER_PER_HOUR,
                    KILOGRAM_PER_HOUR,
                    from => from * 0.00328083989501
                ),
                new MRelation(
                    CUBIC_FOOT_PER_MINUTE,
                    KILOGRAM_PER_HOUR,
                    from => from * 304.8000000002902
                ),


                // Pressure
                new MRelation(
                    PASCAL,
                    INCH_WATER_GAUGE,
                    from => from * 0.004
                ),

                new MRelation(
                    INCH_WATER_GAUGE,
                    PASCAL,
                    from => from * 250
                ),

                // Temperature
                new MRelation(
                    CELSIUM,
                    KELVIN,
                    from => from + 273.15
                ),

                new MRelation(
                    KELVIN,
                    CELSIUM,
                    from => from - 273.15
                ),

                new MRelation(
                    CELSIUM,
                    FARENGEIT,
                    from => from * 1.8 + 32
                ),
                
                new MRelation(
                    FARENGEIT,
                    CELSIUM,
                    from => (from - 32) * (double) 5 / 9
                ),

                new MRelation(
                    FARENGEIT,
                    KELVIN,
                    from => (from - 32) * (double) 5 / 9 + 273.15
                ),

                new MRelation(
                    KELVIN,
                    FARENGEIT,
                    from => (from- 273.15) * 1.8 + 32
                ),

                // Humidity
                new MRelation(
                    GRAM_PER_KILOGRAM,
                    GRAIN_PER_POUNDS,
                    from => from * 7
                ),
                
                new MRelation(
                    GRAIN_PER_POUNDS,
                    GRAM_PER_KILOGRAM,
                    from => from * 0.142857
                ),

                // Enthalpy
                new MRelation(
                    KILOJOULES_PER_KILOGRAM,
                    BRITISH_THERMAL_UNIT_PER_POUND,
                    from => from * 0.429922614
                ),

                new MRelation(
                    BRITISH_THERMAL_UNIT_PER_POUND,
                    KILOJOULES_PER_KILOGRAM,
                    from => from * 2.326
                ),

                // Weight
                new MRelation(
                    KILOGRAM,
                    POUND,
                    from => from * 2.20462262185
                ),

                new MRelation(
                    POUND,
                    KILOGRAM,
                    from => from * 0.45359237
                ),

                // Speed
                new MRelation(
                    METER_PER_SECOND,
                    FEET_PER_MINUTE,
                    from => from * 196.85
                ),

                new MRelation(
                    FEET_PER_MINUTE,
                    METER_PER_SECOND,
                    from => from * 0.0051
                ),

                // Condansation
                new MRelation(
                    KILOGRAM_PER_HOUR,
                    POUND_PER_HOUR,
                    from => from * 2.204623
                ),

                new MRelation(
                    POUND_PER_HOUR,
                    KILOGRAM_PER_HOUR,
                    from => from * 0.453592
                ),
                
                // Power
                new MRelation(
                    KILOWATT,
                    BRITISH_THERMAL_UNIT_PER_HOUR,
                    from => from * 3412.142
                ),

                new MRelation(
                    BRITISH_THERMAL_UNIT_PER_HOUR,
                    KILOWATT,
                    from => from * 0.00029307107
                )
            };

        /// <summary>
        /// Applies the first RELATIONSHIP entry whose From and To both match exactly. Because the
        /// value is dynamic, its type is only checked when the formula runs, and the returned value
        /// is whatever that formula produces.
        /// </summary>
        public static dynamic Convert(string from, string to, dynamic value)
        {
            // Equal labels return the value untouched, even for a label that has no entries at
            // all. The from argument must not be null, since Equals is called on it.
            if (from.Equals(to))
                return value;

            MRelation action =
                RELATIONSHIP.FirstOrDefault(el => el.From.Equals(from) && el.To.Equals(to));

            // A missing pair is an error, not a pass-through. For example, Convert("cfm", "l/s",
            // 1) throws because only the l/s to cfm direction is listed.
            if (ReferenceEquals(action, null))
                throw new NotImplementedException($"Can't implement converting for '{from}' to '{to}'");

            return action.Action(value);
        }
        
        /// <summary>
        /// Maps each unit label to its quantity kind. A label absent here classifies as UNDEFINED
        /// and belongs to no group.
        /// </summary>
        private static readonly Dictionary<string, MType> TYPE =
            new Dictionary<string, MType>
            {
                { CUBIC_METER_PER_HOUR, MType.AIRFLOW },
                { CUBIC_FOOT_PER_MINUTE, MType.AIRFLOW },
                { LITER_PER_SECOND, MType.AIRFLOW },
                { LITER_PER_HOUR, MType.AIRFLOW },
                { MILLIMETER, MType.LENGHT },
                { FOOT, MType.LENGHT },
                { CELSIUM, MType.TEMPERATURE },
                { KELVIN, MType.TEMPERATURE },
                { FARENGEIT, MType.TEMPERATURE },
                { PASCAL, MType.PRESSURE },
                { INCH_WATER_GAUGE, MType.PRESSURE },
                { KILOGRAM, MType.WEIGHT },
                { POUND, MType.WEIGHT },
                { GRAM_PER_KILOGRAM, MType.HUMIDITY },
                { GRAIN_PER_POUNDS, MType.HUMIDITY },
                { KILOJOULES_PER_KILOGRAM, MType.ENTALPHY },
                { BRITISH_THERMAL_UNIT_PER_POUND, MType.ENTALPHY },
                { METER_PER_SECOND, MType.SPEED },
                { FEET_PER_MINUTE, MType.SPEED },
                { KILOWATT, MType.POWER },
                { BRITISH_THERMAL_UNIT_PER_HOUR, MType.POWER },
                { KILOGRAM_PER_HOUR, MType.CONDANSATION },
                { POUND_PER_HOUR, MType.CONDANSATION }
            };
        
        /// <summary>
        /// An unknown label yields MType.UNDEFINED because TryGetValue leaves result at its
        /// default. A null label makes the dictionary throw ArgumentNullException instead of
        /// returning UNDEFINED.
        /// </summary>
        public static MType GetType(string measure)
        {
            MType result;
            TYPE.TryGetValue(measure, out result);
            return result;
        }

        /// <summary>
        /// Collects every label whose kind equals the given type, in TYPE's enumeration order, into
        /// a new array. UNDEFINED gives an empty array. For example, GetTypeGroup(MType.PRESSURE)
        /// yields "Pa" and "In W.G.".
        /// </summary>
        public static string[] GetTypeGroup(MType type)
        {
            var group = TYPE.Where(el => el.Value.Equals(type));
            var measures = new List<string>();
            foreach (var el in group)
            {
                measures.Add(el.Key);
            }
            
            return measures.ToArray();
        }

        /// <summary>
        /// Holds the default unit per quantity kind for each named system, and both inner tables
        /// cover every kind except UNDEFINED. They are never handed out directly, because
        /// GetMeasuresBySystem returns copies.
        /// </summary>
        private static readonly Dictionary<MSystem, Dictionary<MType, string>> SYSTEM =
            new Dictionary<MSystem, Dictionary<MType, string>>
            {
                { MSystem.SI, new Dictionary<MType, string>
                {
                    {MType.AIRFLOW, CUBIC_METER_PER_HOUR},
                    {MType.LENGHT, MILLIMETER},
                    {MType.TEMPERATURE, CELSIUM},
                    {MType.PRESSURE, PASCAL},
                    {MType.WEIGHT, KILOGRAM},
                    {MType.HUMIDITY, GRAM_PER_KILOGRAM},
                    {MType.ENTALPHY, KILOJOULES_PER_KILOGRAM},
                    {MType.SPEED, METER_PER_SECOND},
                    {MType.POWER, KILOWATT},
                    {MType.CONDANSATION, KILOGRAM_PER_HOUR}
                }},
                { MSystem.IMPERIAL, new Dictionary<MType, string> 
                {
                    { MType.AIRFLOW, CUBIC_FOOT_PER_MINUTE },
                    { MType.LENGHT, FOOT },
                    { MType.TEMPERATURE, FARENGEIT },
                    { MType.PRESSURE, INCH_WATER_GAUGE },
                    { MType.WEIGHT, POUND },
                    { MType.HUMIDITY, GRAIN_PER_POUNDS },
                    { MType.ENTALPHY, BRITISH_THERMAL_UNIT_PER_POUND },
                    { MType.SPEED, FEET_PER_MINUTE },
                    { MType.POWER, BRITISH_THERMAL_UNIT_PER_HOUR },
                    { MType.CONDANSATION, POUND_PER_HOUR }
                }}
            };

        /// <summary>
        /// This is the active unit per kind, shared by all callers and starting as a copy of the SI
        /// set. It must stay declared after SYSTEM, because static initializers run in text order.
        /// If it were moved above SYSTEM, GetMeasuresBySystem would read a null SYSTEM and the type
        /// initializer would fail.
        /// </summary>
        private static readonly Dictionary<MType, string> MEASURES = GetMeasuresBySystem(MSystem.SI);
        
        /// <summary>
        /// Returns a fresh copy, so callers can edit the result without altering SYSTEM. A system
        /// with no entry, such as CUSTOM, gives null.
        /// </summary>
        public static Dictionary<MType, string> GetMeasuresBySystem(MSystem system)
        {
            Dictionary<MType, string> result;
            SYSTEM.TryGetValue(system, out result);
            return !ReferenceEquals(result, null) ? new Dictionary<MType, string>(result) : null;
        }

        /// <summary>
        /// Throws KeyNotFoundException for a kind with no active unit, which includes UNDEFINED.
        /// </summary>
        public static string Get(MType type)
        {
            return MEASURES[type];
        }

        /// <summary>
        /// Returns the shared table itself, not a copy, so changes made through the result affect
        /// every later Get, Set and caller.
        /// </summary>
        public static Dictionary<MType, string> Get()
        {
            return MEASURES;
        }

        /// <summary>
        /// Replaces the active unit only for kinds that MEASURES already holds with a non-empty
        /// label, so kinds it lacks are ignored and Set never adds kinds. A kind set here to null
        /// or empty is skipped by every later call. Labels are stored as given, without checking
        /// that they belong to that kind, and a null settings argument changes nothing.
        /// </summary>
        public static void Set(Dictionary<MType, string> settings)
        {
            if (ReferenceEquals(settings, null))
                return;

            // Iterating over a snapshot keeps the loop independent of writes to MEASURES,
            // including when the caller passes the very table returned by Get().
            Dictionary<MType, string> copy = new Dictionary<MType, string>(settings);
            foreach (var el in copy)
            {
                string result;
                MEASURES.TryGetValue(el.Key, out result);
                if (!String.IsNullOrEmpty(result))
                    MEASURES[el.Key] = el.Value;
            }
        }
    }
}
