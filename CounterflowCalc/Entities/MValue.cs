/*
 * Holds one measured quantity as a number, a measure string and a kind tag from MConvertor.MType.
 * The parameterless constructor sets nothing, so a new instance has Value 0, a null Measure and
 * the enum's zero value as Type until a caller assigns them.
 */
using CounterflowCalc.Entities.Attributes;
using CounterflowCalc.Helper;
using System;
using System.Runtime.CompilerServices;

namespace CounterflowCalc.Entities
{
    public class MValue
    {
        public string Measure
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public double Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public MConvertor.MType Type
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MValue()
        {
        }

        /// <summary>
        /// The number alone, so that a caller printing the value gets the value, not the class.
        /// </summary>
        public override string ToString()
        {
            // Formats with the current culture and leaves out Measure, so a Value of 2.5 prints as
            // "2.5" or "2,5" depending on the culture.
            return Value.ToString();
        }
    }
}
