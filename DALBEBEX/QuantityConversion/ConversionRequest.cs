/*
 * Bundles the parameters of one physical-quantity conversion: source and target unit strings, a
 * ConvertPhysicalQuantity instance, a PhysicalQuantityType value and a rounding flag. The
 * constructor routes each argument through a private setter, so each value is set once when the
 * object is built, and callers only read it back through the public getters. No conversion happens
 * here; the object only carries values to whatever code reads them.
 */
namespace QuantityConversion {
    using DALBEBEX.Helper.Converter;
    using DALBEBEX.Helper.Converter.Enums;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    
    
    internal class ConversionRequest {
        
        private string _sourceUnit;

        private string _targetUnit;

        /// <summary>
        /// Holds the converter reference passed to the constructor; this class does not create one.
        /// </summary>
        private DALBEBEX.Helper.Converter.ConvertPhysicalQuantity _converter;

        private DALBEBEX.Helper.Converter.Enums.PhysicalQuantityType _quantityType;

        /// <summary>
        /// False when the constructor's optional isRounded argument is omitted.
        /// </summary>
        private bool _isRounded;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName()]
        private void SetSourceUnit(string sourceUnit) {
            this._sourceUnit = sourceUnit;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName()]
        public string GetSourceUnit() {
            return this._sourceUnit;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName()]
        private void SetTargetUnit(string targetUnit) {
            this._targetUnit = targetUnit;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName()]
        public string GetTargetUnit() {
            return this._targetUnit;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName()]
        private void SetConverter(DALBEBEX.Helper.Converter.ConvertPhysicalQuantity converter) {
            this._converter = converter;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName()]
        public DALBEBEX.Helper.Converter.ConvertPhysicalQuantity GetConverter() {
            return this._converter;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName()]
        private void SetQuantityType(DALBEBEX.Helper.Converter.Enums.PhysicalQuantityType quantityType) {
            this._quantityType = quantityType;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName()]
        public DALBEBEX.Helper.Converter.Enums.PhysicalQuantityType GetQuantityType() {
            return this._quantityType;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName()]
        private void SetIsRounded(bool isRounded) {
            this._isRounded = isRounded;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName()]
        public bool GetIsRounded() {
            return this._isRounded;
        }
        
        /// <summary>
        /// Arguments are stored without validation, in the order source, target, converter,
        /// quantity type, rounding. Null unit strings are kept as given. The setters are
        /// independent, so the order has no effect on the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ConversionRequest(string sourceUnit, string targetUnit, DALBEBEX.Helper.Converter.ConvertPhysicalQuantity converter, DALBEBEX.Helper.Converter.Enums.PhysicalQuantityType quantityType, bool isRounded = false) {
            this.SetSourceUnit(sourceUnit);
            this.SetTargetUnit(targetUnit);
            this.SetConverter(converter);
            this.SetQuantityType(quantityType);
            this.SetIsRounded(isRounded);
        }
    }
}
