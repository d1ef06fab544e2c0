/*
 * Pairs a unit string with a PhysicalQuantityType. The setters are private and are called only
 * from the constructor, so the values are fixed after construction. Unlike
 * PhysicalQuantitySystemRelation, the fields are not readonly and the constructor is public.
 */
using System.Runtime.CompilerServices;

using DALBEBEX.Helper.Converter.Enums;

namespace DALBEBEX.Helper.Converter {
    public class PhysicalQuantityTypeRelation {
        private string _measure;
        private PhysicalQuantityType _type;
        public string Measure {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _measure;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set {
                _measure = value;
            }
        }
        public PhysicalQuantityType Type {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _type;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set {
                _type = value;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PhysicalQuantityTypeRelation(string measure,
            PhysicalQuantityType type) {
            // There is no validation: a null or empty measure is stored as given.
            Measure = measure;
            Type = type;
        }
    }
}
