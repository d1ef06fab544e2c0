/*
 * Holds a numeric value together with a unit string and a quantity type, and lets such values be
 * compared, combined and printed. Every arithmetic and ordering operator first requires both
 * operands to have the same Measure string. If they differ, it throws a FormatException with a
 * localized message, so values must be brought to a common unit first. Arithmetic returns a new
 * instance and leaves both operands unchanged. Equals, ==, != and GetHashCode all rest on the same
 * three fields, so an instance used as a dictionary key must not be changed through the public
 * setters.
 */
using System;
using System.Runtime.CompilerServices;

using DALBEBEX.Helper.Converter.Enums;

namespace DALBEBEX.Helper.Converter {
    //
    //  A data class to store a physical quantitiy in a
    //  specific unit for example meter, kilometer or mile.
    //

    public class PhysicalQuantity {
        /// <summary>
        /// The unit text. The operators compare it with string.Equals, which is ordinal and
        /// case-sensitive, so "m" and "M" count as different units.
        /// </summary>
        private string _measure;
        private double _value;
        private PhysicalQuantityType _type;
        public string Measure {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _measure;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                _measure = value;
            }
        }
        public double Value {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                _value = value;
            }
        }
        public PhysicalQuantityType Type {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _type;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                _type = value;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double Round(int decimals) {
            // Uses Math.Round's default banker's rounding: with 0 decimals, 2.5 gives 2 and 3.5
            // gives 4. The stored Value is not changed.
            return System.Math.Round(Value,
                decimals);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() {
            // Fills the localized format string with the unrounded Value as argument 0 and Measure
            // as argument 1; use ToString(int) for a fixed precision.
            return string.Format(Localization.StringTable.GetString(668),
                Value, Measure);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ToString(int decimals) {
            return string.Format(Localization.StringTable.GetString(668),
                Round(decimals), Measure);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj) {
            if (object.ReferenceEquals(null,
                obj)) {
                return false;
            }
            if (object.ReferenceEquals(this,
                obj)) {
                return true;
            }
            // Requires an exact type match, so a subclass instance never equals a base
            // PhysicalQuantity even when all fields match.
            if (obj.GetType() != GetType()) {
                return false;
            }
            return Equals((PhysicalQuantity)obj);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool Equals(PhysicalQuantity other) {
            if (object.ReferenceEquals((object)other,
                null)) {
                return false;
            }
            // double.Equals is used rather than ==, so two NaN values count as equal here, while
            // 0.1 + 0.2 and 0.3 still differ.
            if (((string.Equals(Measure,
                other.Measure) && Value.Equals(other.Value)) && Type == other.Type)) {
                return true;
            }
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode() {
            // A null Measure hashes as 0, which matches Equals treating two null Measures as
            // equal.
            int hashCode = Measure != null ? Measure.GetHashCode() : 0;
            // Multiplying the running hash by 397 before each XOR spreads the fields' bits, so
            // that swapping values between fields rarely gives the same hash.
            hashCode = hashCode * 397 ^ Value.GetHashCode();
            hashCode = hashCode * 397 ^ (int)Type;
            return hashCode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PhysicalQuantity operator +(PhysicalQuantity mv1,
            PhysicalQuantity mv2) {
            // A null left operand gives null instead of throwing. The right operand and
            // mv1.Measure must be non-null, because the Measure check dereferences both.
            if (object.ReferenceEquals((object)mv1,
                null)) {
                return null;
            }
            if (!mv1.Measure.Equals(mv2.Measure)) {
                throw new FormatException(string.Format(Localization.StringTable.GetString(686),
                    mv1.Measure, mv2.Measure));
            }
            // The result keeps mv1's Measure and takes Type from mv2; for example 3 m + 4 m gives
            // Value 7 with Measure m.
            return new PhysicalQuantity { Measure = mv1.Measure, Type = mv2.Type, Value = mv1.Value + mv2.Value };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PhysicalQuantity operator -(PhysicalQuantity mv1,
            PhysicalQuantity mv2) {
            if (object.ReferenceEquals((object)mv1,
                null)) {
                return null;
            }
            if (!mv1.Measure.Equals(mv2.Measure)) {
                throw new FormatException(string.Format(Localization.StringTable.GetString(964),
                    mv1.Measure, mv2.Measure));
            }
            return new PhysicalQuantity { Measure = mv1.Measure, Type = mv2.Type, Value = mv1.Value - mv2.Value };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PhysicalQuantity operator *(PhysicalQuantity mv1,
            PhysicalQuantity mv2) {
            if (object.ReferenceEquals((object)mv1,
                null)) {
                return null;
            }
            if (!mv1.Measure.Equals(mv2.Measure)) {
                throw new FormatException(string.Format(Localization.StringTable.GetString(1242),
                    mv1.Measure, mv2.Measure));
            }
            return new PhysicalQuantity { Measure = mv1.Measure, Type = mv2.Type, Value = mv1.Value * mv2.Value };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PhysicalQuantity operator /(PhysicalQuantity mv1,
            PhysicalQuantity mv2) {
            if (object.ReferenceEquals((object)mv1,
                null)) {
                return null;
            }
            if (!mv1.Measure.Equals(mv2.Measure)) {
                throw new FormatException(string.Format(Localization.StringTable.GetString(1520),
                    mv1.Measure, mv2.Measure));
            }
            // Dividing by a zero Value does not throw: under IEEE rules 1 / 0 gives
            // PositiveInfinity and 0 / 0 gives NaN.
            return new PhysicalQuantity { Measure = mv1.Measure, Type = mv2.Type, Value = mv1.Value / mv2.Value };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator <(PhysicalQuantity mv1,
            PhysicalQuantity mv2) {
            // With a null left operand, all four ordering operators return false, whatever the
            // right side is. Only Measure is checked before comparing; Type is ignored.
            if (object.ReferenceEquals((object)mv1,
                null)) {
                return false;
            }
            if (!mv1.Measure.Equals(mv2.Measure)) {
                throw new FormatException(string.Format(Localization.StringTable.GetString(1798),
                    mv1.Measure, mv2.Measure));
            }
            return mv1.Value < mv2.Value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator >(PhysicalQuantity mv1,
            PhysicalQuantity mv2) {
            if (object.ReferenceEquals((object)mv1,
                null)) {
                return false;
            }
            if (!mv1.Measure.Equals(mv2.Measure)) {
                throw new FormatException(string.Format(Localization.StringTable.GetString(2076),
                    mv1.Measure, mv2.Measure));
            }
            return mv1.Value > mv2.Value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator <=(PhysicalQuantity mv1,
            PhysicalQuantity mv2) {
            if (object.ReferenceEquals((object)mv1,
                null)) {
                return false;
            }
            if (!mv1.Measure.Equals(mv2.Measure)) {
                throw new FormatException(string.Format(Localization.StringTable.GetString(2354),
                    mv1.Measure, mv2.Measure));
            }
            return mv1.Value <= mv2.Value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator >=(PhysicalQuantity mv1,
            PhysicalQuantity mv2) {
            if (object.ReferenceEquals((object)mv1,
                null)) {
                return false;
            }
            if (!mv1.Measure.Equals(mv2.Measure)) {
                throw new FormatException(string.Format(Localization.StringTable.GetString(2634),
                    mv1.Measure, mv2.Measure));
            }
            return mv1.Value >= mv2.Value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator ==(PhysicalQuantity mv1,
            PhysicalQuantity mv2) {
            // Two nulls are equal, and a null left with a non-null right is not. Otherwise the
            // virtual Equals(object) decides, and it also handles a null right side.
            if (object.ReferenceEquals((object)mv1,
                null)) {
                return object.ReferenceEquals((object)mv2,
                    null);
            }
            return mv1.Equals(mv2);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator !=(PhysicalQuantity mv1,
            PhysicalQuantity mv2) {
            // Mirrors ==, so that != is its exact negation, including the null cases.
            if (object.ReferenceEquals((object)mv1,
                null)) {
                return !object.ReferenceEquals((object)mv2,
                    null);
            }
            return !mv1.Equals(mv2);
        }
    }
}
