/*
 * Plain data holder for one model price entry: a type string, a width and a price, each kept in a
 * private field behind a read-write property that does no checks. PriceItem copies all three
 * values from an instance, and XmlCustomerData holds an array of them.
 */
namespace DALBEBEX.Entities.Xml {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    
    
    internal class XmlCounterflowCombiModelPrice {
        
        private string _type;

        private double _width;

        private double _price;

        public string Type {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _type;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                _type = value;
            }
        }

        public double Width {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _width;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                _width = value;
            }
        }

        public double Price {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _price;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                _price = value;
            }
        }
        
        /// <summary>
        /// The parameterless constructor leaves Type null and Width and Price at zero until their
        /// setters are called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public XmlCounterflowCombiModelPrice() {
        }
    }
}
