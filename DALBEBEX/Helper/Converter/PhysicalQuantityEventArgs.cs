/*
 * Event data carrying two arrays of PhysicalQuantityTypeRelation, the old set and the new set,
 * both fixed at construction and exposed read-only.
 */
namespace DALBEBEX.Helper.Converter {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    
    
    public class PhysicalQuantityEventArgs : System.EventArgs {
        
        private readonly PhysicalQuantityTypeRelation[] _oldValues;

        private readonly PhysicalQuantityTypeRelation[] _newValue;

        public PhysicalQuantityTypeRelation[] OldValues {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _oldValues;
            }
        }

        public PhysicalQuantityTypeRelation[] NewValue {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _newValue;
            }
        }
        
        /// <summary>
        /// Stores the given array references as they are, without copying or null checks. A caller
        /// that changes an array's elements afterwards changes what handlers see.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PhysicalQuantityEventArgs(PhysicalQuantityTypeRelation[] oldValue, PhysicalQuantityTypeRelation[] newValue) {
            this._oldValues = oldValue;
            this._newValue = newValue;
        }
    }
}
