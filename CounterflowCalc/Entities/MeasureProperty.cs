/*
 * Pairs a bare number with its measure symbol and, unlike MValue, carries no kind tag; every
 * member starts at its default, so Measure stays null and Value 0 until set.
 */
using System.Runtime.CompilerServices;

namespace CounterflowCalc.Entities
{
    public class MeasureProperty
    {
        public double Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        // Measure symbol
        public string Measure
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MeasureProperty()
        {
        }
    }
}
