/*
 * Describes one model, with its raw sizes held in millimetres and its name built from a prefix and
 * a number. The constructor derives two corner distances from the raw and cut sizes, and each
 * length property converts a stored millimetre value into the provider's current length unit on
 * every read. Override values are only stored and handed back through internal getters and
 * setters. Weight is handed off to the ExtendedWeightModel, and an optional based model adds its
 * own block weight first, so models can be chained.
 */
using System;
using DALBEBEX.Enums;
using DALBEBEX.Helper.Converter;
using DALBEBEX.Helper.Converter.Enums;
using ExtendedFormulas;
using sysmath = System.Math;

namespace DALBEBEX.Entities
{
    public sealed class EvneTiaModel
    {
        readonly double cutHeight;
        readonly double cutWidth;
        internal readonly double cornerDistanceB;
        internal readonly double sizeA;
        internal readonly double sizeB;
        internal readonly double cornerDistanceA;
        internal readonly double maximumWidthValue;
        internal readonly ExtendedWeightModel weightParams;
        readonly string _Prefix;
        readonly int _Number;
        internal readonly double platesDistance;

        /// <summary>
        /// Set only by the full constructor; the parameterless constructor leaves it null, so the
        /// unit-converting properties need an instance built with the full constructor.
        /// </summary>
        PhysicalQuantitiesProvider provider;

        /// <summary>
        /// Null means no chain; HasBasedModel tests this to decide whether CalculateBlockWeight
        /// recurses.
        /// </summary>
        private readonly EvneTiaModel basedModel;

        /// <summary>
        /// The override fields start at 0 and nothing in this class reads them except their own
        /// getters.
        /// </summary>
        private double widthOverride;
        private double heightOverride;
        private double depthOverride;
        private double thicknessOverride;
        private double spacingOverride;

        public string Prefix
        {
            get
            {
                return _Prefix;
            }
        }
        public string Name
        {
            get
            {
                // Prefix and number are joined with no separator, so prefix "X" with number 5
                // gives "X5".
                return string.Format("{0}{1}", Prefix, Number);
            }
        }
        public int Number
        {
            get
            {
                return _Number;
            }
        }

        public PhysicalQuantity SideA
        {
            get
            {
                // The stored value is in millimetres and is converted to whatever unit the
                // provider returns for LENGTH at the moment of reading.
                return provider.ConvertToPhysicalQuantity(provider.MILLIMETER, provider.Get(PhysicalQuantityType.LENGTH), cutHeight);
            }
        }
        public PhysicalQuantity SideB
        {
            get
            {
                return provider.ConvertToPhysicalQuantity(provider.MILLIMETER, provider.Get(PhysicalQuantityType.LENGTH), cutWidth);
            }
        }
        public PhysicalQuantity CornerDistanceB
        {
            get
            {
                return provider.ConvertToPhysicalQuantity(provider.MILLIMETER, provider.Get(PhysicalQuantityType.LENGTH), cornerDistanceB);
            }
        }
        public PhysicalQuantity FixedHeight
        {
            get
            {
                // A constant 252 mm for every model; half of it, 126, is the offset used in the
                // corner distance formulas.
                return provider.ConvertToPhysicalQuantity(provider.MILLIMETER, provider.Get(PhysicalQuantityType.LENGTH), 252d);
            }
        }
        public PhysicalQuantity FixedDepth
        {
            get
            {
                // A constant 29 mm for every model; half of it, 14.5, is the other offset in the
                // corner distance formulas.
                return provider.ConvertToPhysicalQuantity(provider.MILLIMETER, provider.Get(PhysicalQuantityType.LENGTH), 29d);
            }
        }
        public PhysicalQuantity MaximumWidth
        {
            get
            {
                return provider.ConvertToPhysicalQuantity(provider.MILLIMETER, provider.Get(PhysicalQuantityType.LENGTH), maximumWidthValue);
            }
        }
        public PhysicalQuantity MinimumWidth
        {
            get
            {
                // A constant 100 mm lower bound, while the upper bound comes from each model's
                // maximumWidthValue.
                return provider.ConvertToPhysicalQuantity(provider.MILLIMETER, provider.Get(PhysicalQuantityType.LENGTH), 100);
            }
        }
        public PhysicalQuantity PlatesDistance
        {
            get
            {
                return provider.ConvertToPhysicalQuantity(provider.MILLIMETER, provider.Get(PhysicalQuantityType.LENGTH), platesDistance);
            }
        }

        internal void SetWidthOverride(double value)
        {
            widthOverride = value;
        }

        internal double GetWidthOverride()
        {
            return widthOverride;
        }

        internal bool HasBasedModel()
        {
            return basedModel != null;
        }

        internal void SetHeightOverride(double value)
        {
            heightOverride = value;
        }

        internal double GetHeightOverride()
        {
            return heightOverride;
        }

        internal void SetDepthOverride(double value)
        {
            depthOverride = value;
        }

        internal double GetDepthOverride()
        {
            return depthOverride;
        }

        internal void SetThicknessOverride(double value)
        {
            thicknessOverride = value;
        }

        internal double GetThicknessOverride()
        {
            return thicknessOverride;
        }

        internal void SetSpacingOverride(double value)
        {
            spacingOverride = value;
        }

        internal double GetSpacingOverride()
        {
            return spacingOverride;
        }

        internal EvneTiaModel()
        { }
        
        /// <summary>
        /// The int maximumWidth is stored as a double, and platesDistance defaults to 2.1 when not
        /// given.
        /// </summary>
        internal EvneTiaModel (PhysicalQuantitiesProvider pqp, double sizeA, double sizeB, double cutHeight, double cutWidth, string prefix, int number, int maximumWidth, ExtendedWeightModel weightParams, double platesDistance = 2.1, EvneTiaModel basedModel = null)
        {
            // Takes the hypotenuse of half of each size minus the fixed offsets and rounds it up;
            // for example, sizeA 452 and sizeB 229 give offsets 100 and 100, so sqrt(20000) is
            // about 141.42, which rounds up to 142.
            var cornerDistanceA = sysmath.Ceiling(sysmath.Sqrt(sysmath.Pow((sizeB / 2) - 14.5, 2) + sysmath.Pow((sizeA / 2) - 126, 2)));
            // Uses the same formula on the cut sizes; only this one is exposed, through
            // CornerDistanceB, while cornerDistanceA stays internal.
            var cornerDistanceB = sysmath.Ceiling(sysmath.Sqrt(sysmath.Pow((cutWidth / 2) - 14.5, 2) + sysmath.Pow((cutHeight / 2) - 126, 2)));

            this.sizeA = sizeA;
            this.sizeB = sizeB;
            this.cornerDistanceA = cornerDistanceA;

            this.cutHeight = cutHeight;
            this.cutWidth = cutWidth;
            this.cornerDistanceB = cornerDistanceB;

            this.maximumWidthValue = maximumWidth;
            this.weightParams = weightParams;
            this._Prefix = prefix;
            this._Number = number;
            this.platesDistance = platesDistance;

            this.provider = pqp;
            this.basedModel = basedModel;
        }

        /// <summary>
        /// With a based model, its block weight is computed first and passed on as the base value,
        /// so chains of based models recurse; without one the base is 0.
        /// </summary>
        internal double CalculateBlockWeight(double width)
        {
            var baseValue = HasBasedModel() ? basedModel.CalculateBlockWeight(width): 0;

            // Uses this model's own platesDistance even when the base value comes from a based
            // model.
            return weightParams.CalculateTotal(width, platesDistance, baseValue);
        }

        /// <summary>
        /// Weight comes only from the bypass part of the weight parameters and ignores plate
        /// distance and any based model.
        /// </summary>
        internal double CalculateBypassWeight(double width)
        {
            return weightParams.CalculateBypassWeight(width);
        }
    }    
}
