/*
 * Holds a customer's license string, an array of model prices, two internal codes and a begin and
 * end date. The dates are written as strings through BeginDate and EndDate, which parse them with
 * the invariant culture and store DateTime values. Reading those same properties formats the
 * stored value with the current culture's short date pattern, so a string read back need not match
 * the one written. BeginDateTime and EndDateTime expose the parsed values read-only, and IsExpired
 * compares EndDateTime with the local clock.
 */
namespace DALBEBEX.Entities.Xml {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    
    
    internal class XmlCustomerData {
        
        /// <summary>
        /// Stays at DateTime.MinValue until BeginDate is assigned.
        /// </summary>
        private System.DateTime _beginDateTime;

        /// <summary>
        /// Stays at DateTime.MinValue until EndDate is assigned, and in that state IsExpired is
        /// true for any current time.
        /// </summary>
        private System.DateTime _endDateTime;

        private string _license;

        private XmlCounterflowCombiModelPrice[] _modelsPrice;

        private string _secondaryCode;

        private string _tertiaryCode;

        public string License {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _license;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                _license = value;
            }
        }

        public XmlCounterflowCombiModelPrice[] ModelsPrice {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _modelsPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                _modelsPrice = value;
            }
        }

        public System.DateTime BeginDateTime {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._beginDateTime;
            }
        }

        public System.DateTime EndDateTime {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._endDateTime;
            }
        }

        /// <summary>
        /// Uses local time with a strict comparison. An end date parsed without a time of day is
        /// midnight, so the customer counts as expired from the first moment of that end day
        /// onward.
        /// </summary>
        public bool IsExpired {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return (System.DateTime.Now > this.EndDateTime);
            }
        }

        internal string SecondaryCode {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _secondaryCode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                _secondaryCode = value;
            }
        }

        internal string TertiaryCode {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _tertiaryCode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                _tertiaryCode = value;
            }
        }

        public string BeginDate {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // Formats with the current culture, not the invariant one used when parsing.
                return this._beginDateTime.ToShortDateString();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._beginDateTime = this._parse(value);
            }
        }

        public string EndDate {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._endDateTime.ToShortDateString();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._endDateTime = this._parse(value);
            }
        }
        
        /// <summary>
        /// A null string throws ArgumentNullException and an unparsable one throws FormatException,
        /// both out of the calling setter before the assignment runs, so the previous DateTime is
        /// kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private System.DateTime _parse(string v) {
            return System.DateTime.Parse(v, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public XmlCustomerData() {
        }
    }
}
