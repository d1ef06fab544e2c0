/*
 * Keeps five coefficients fixed at construction and turns a length and a step into one result
 * scaled down by 1000.
 */
namespace Formulas {
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// Linear weight formula over five coefficients; Calculate is virtual so derived models can add
    /// further parts.
    /// </summary>
    internal class WeightModel {
        
        private readonly double _coefficient1;
        
        private readonly double _coefficient2;
        
        private readonly double _coefficient3;
        
        private readonly double _coefficient4;
        
        private readonly double _coefficient5;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal WeightModel(double coefficient1, double coefficient2, double coefficient3, double coefficient4, double coefficient5) {
            this._coefficient1 = coefficient1;
            this._coefficient2 = coefficient2;
            this._coefficient3 = coefficient3;
            this._coefficient4 = coefficient4;
            this._coefficient5 = coefficient5;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual double Calculate(double length, double step) {
            // The terms are (length/step − 2) × c1, a constant 2 × c2, length × c3, (length − 2) ×
            // c4 and c5, summed and divided by 1000. For example, length 10 and step 2 with all
            // coefficients 1 gives (3 + 2 + 10 + 8 + 1) / 1000 = 0.024. A step of zero gives
            // infinity or NaN in double arithmetic, not an exception.
            double result = (((((length / step) - 2) * this._coefficient1) 
                        + (2 * this._coefficient2) 
                        + (length * this._coefficient3) 
                        + ((length - 2) * this._coefficient4) 
                        + this._coefficient5) / 1000);
            return result;
        }
    }
}
