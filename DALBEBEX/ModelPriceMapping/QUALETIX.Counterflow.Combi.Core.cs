/*
 * PriceItem takes a type name, width and price from an XmlCounterflowCombiModelPrice. The name and
 * width are readonly after construction, while the price can be replaced through SetPrice.
 */
namespace ModelPriceMapping {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    
    
    internal class PriceItem {
        
        private readonly string _typeName;
        
        private readonly double _width;
        
        /// <summary>
        /// Left writable so SetPrice can change it after the constructor has run.
        /// </summary>
        private double _price;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName()]
        internal string GetTypeName() {
            return _typeName;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName()]
        internal double GetWidth() {
            return _width;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName()]
        internal double GetPrice() {
            return _price;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName()]
        internal void SetPrice(double price) {
            _price = price;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal PriceItem(DALBEBEX.Entities.Xml.XmlCounterflowCombiModelPrice modelPrice) {
            // A null argument returns early instead of throwing, leaving the type name null and
            // the width and price at zero.
            if (object.ReferenceEquals(modelPrice, null)) {
                return;
            }
            this._width = modelPrice.Width;
            this._typeName = modelPrice.Type;
            this._price = modelPrice.Price;
        }
    }
}
