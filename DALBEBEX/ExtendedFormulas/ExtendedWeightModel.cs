namespace ExtendedFormulas {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// Extends the base formula with profile, sheet and width-dependent parts plus an optional
    /// bypass weight.
    /// </summary>
    internal class ExtendedWeightModel :      Formulas.WeightModel {
        
        private double _dimension;
        
        private double _spacing;
        
        private double _thickness;
        
        private double _fixedWeight;
        
        private double _baseAddition;
        
        private double _widthRate;
        
        private double _bypassBase;
        
        private double _bypassFactor;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ExtendedWeightModel(double coefficient1, double coefficient2, double coefficient3, double coefficient4, double coefficient5, double dimension, double spacing, double thickness, double fixedWeight, double baseAddition, double widthRate, double bypassBase, double bypassFactor) : 
                base(coefficient1, coefficient2, coefficient3, coefficient4, coefficient5) {
            this._dimension = dimension;
            this._spacing = spacing;
            this._thickness = thickness;
            this._fixedWeight = fixedWeight;
            this._baseAddition = baseAddition;
            this._widthRate = widthRate;
            this._bypassBase = bypassBase;
            this._bypassFactor = bypassFactor;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override double Calculate(double length, double step) {
            // Passing zero as the preset means the base formula is always recomputed here.
            return this.CalculateTotal(length, step, 0);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal double CalculateTotal(double length, double step, double presetWeight = 0D) {
            // Zero doubles as "no preset", so a genuine preset weight of exactly zero is replaced by
            // the base formula.
            double baseWeight = (presetWeight.Equals(0D) ? base.Calculate(length, step) : presetWeight);
            double width = length;
            double scaled = (width * 3.6D);
            double scaledWeight = ((scaled * 0.08D) / 1000);
            // Example with width 500: 56 + 10 * 0.03 * 280 = 140, which enters the sum as 0.14
            // after division by 1000.
            double fixedPart = (56D + (width / 50 * 0.03D * 280));
            double linearPart = (((3.8E-05D * width) / 1000) * 2712D);
            // The profile term becomes zero when the dimension is 4, and negative just below it.
            double profilePart = ((((this._dimension / 1000) - 0.004D)    
                        * (((this._dimension / 1000) - 0.004D) 
                        + 0.098D)) 
                        * (0.0005D * 2712D));
            double squarePart = (((this._thickness * this._thickness) / 1000000) * (0.001D * 2712D));
            // Width divided by spacing counts the profiles; a spacing of zero gives infinity or
            // NaN rather than an exception.
            double componentSum = (((2 * squarePart) + ((width / this._spacing) * profilePart)) 
                        + ((4 * linearPart) + (scaledWeight + (fixedPart / 1000))));
            double widthShare = ((this._widthRate * width) / 500D);
            double additionalWeight = ((this._baseAddition + widthShare) / 1000);
            // The base weight and the component sum are both counted twice, while the fixed weight and
            // the width share are added once.
            double total = ((baseWeight * 2) + ((componentSum * 2) + (this._fixedWeight + additionalWeight)));
            return total;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal double CalculateBypassWeight(double value) {
            // A zero value gives no bypass weight at all, so the bypass base is only added for
            // nonzero values.
            if (value.Equals(0D)) {
                return 0D;
            }
            return (((((this._bypassFactor * value) / 1000) * 0.001D) * 2712D) * 2) 
                        + (((value * 1.6D) / 1000) 
                        + this._bypassBase);
        }
    }
}
