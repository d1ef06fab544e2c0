namespace ExtendedFormulas {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// Extends the base formula with profile, sheet and width-dependent parts plus an optional
    /// surcharge.
    /// </summary>
    internal class ExtendedCostModel :      Formulas.CostModel {
        
        private double _dimension;
        
        private double _spacing;
        
        private double _thickness;
        
        private double _fixedCost;
        
        private double _baseAddition;
        
        private double _widthRate;
        
        private double _surchargeBase;
        
        private double _surchargeFactor;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ExtendedCostModel(double coefficient1, double coefficient2, double coefficient3, double coefficient4, double coefficient5, double dimension, double spacing, double thickness, double fixedCost, double baseAddition, double widthRate, double surchargeBase, double surchargeFactor) : 
                base(coefficient1, coefficient2, coefficient3, coefficient4, coefficient5) {
            this._dimension = dimension;
            this._spacing = spacing;
            this._thickness = thickness;
            this._fixedCost = fixedCost;
            this._baseAddition = baseAddition;
            this._widthRate = widthRate;
            this._surchargeBase = surchargeBase;
            this._surchargeFactor = surchargeFactor;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override double Calculate(double length, double step) {
            // Passing zero as the preset means the base formula is always recomputed here.
            return this.CalculateTotal(length, step, 0);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal double CalculateTotal(double length, double step, double presetCost = 0D) {
            // Zero doubles as "no preset", so a genuine preset cost of exactly zero is replaced by
            // the base formula.
            double baseCost = (presetCost.Equals(0D) ? base.Calculate(length, step) : presetCost);
            double width = length;
            double dimension = this._dimension;
            double spacing = this._spacing;
            double thickness = this._thickness;
            double fixedCost = this._fixedCost;
            double baseAddition = this._baseAddition;
            double widthRate = this._widthRate;
            double scaled = (width * 3.6D);
            double scaledCost = ((scaled * 0.08D) / 1000);
            // Example with width 500: 56 + 10 * 0.03 * 280 = 140, which enters the sum as 0.14
            // after division by 1000.
            double fixedPart = (56D + (width / 50 * 0.03D * 280));
            double linearPart = (((3.8E-05D * width) / 1000) * 2712D);
            // The profile term becomes zero when the dimension is 4, and negative just below it.
            double profilePart = ((((dimension / 1000) - 0.004D)    
                        * (((dimension / 1000) - 0.004D) 
                        + 0.098D)) 
                        * (0.0005D * 2712D));
            double squarePart = (((thickness * thickness) / 1000000) * (0.001D * 2712D));
            // Width divided by spacing counts the profiles; a spacing of zero gives infinity or
            // NaN rather than an exception.
            double componentSum = (((2 * squarePart) + ((width / spacing) * profilePart)) 
                        + ((4 * linearPart) + (scaledCost + (fixedPart / 1000))));
            double extra = fixedCost;
            double widthShare = ((widthRate * width) / 500D);
            double additionalCost = ((baseAddition + widthShare) / 1000);
            // The base cost and the component sum are both counted twice, while the fixed cost and
            // the width share are added once.
            double total = ((baseCost * 2) + ((componentSum * 2) + (extra + additionalCost)));
            return total;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal double CalculateSurcharge(double value) {
            // A zero value gives no surcharge at all, so the surcharge base is only added for
            // nonzero values.
            if (value.Equals(0D)) {
                return 0D;
            }
            double surchargeBase = this._surchargeBase;
            double surchargeFactor = this._surchargeFactor;
            return (((((surchargeFactor * value) / 1000) * 0.001D) * 2712D) * 2) 
                        + (((value * 1.6D) / 1000) 
                        + surchargeBase);
        }
    }
}
