using CounterflowCalc.Helper;
using System;
using System.Runtime.CompilerServices;

namespace CounterflowCalc.Entities.Attributes
{
    /// <summary>
    /// Only properties can carry this attribute, so each measured value on an input class declares
    /// its kind of measure here.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MeasureTypeAttribute : Attribute
    {
        public MConvertor.MType MType => mType;

        private readonly MConvertor.MType mType; // Required argument in constructor

        /// <summary>
        /// Null when the one-argument constructor was used, so readers must handle a missing
        /// default unit.
        /// </summary>
        public string DefaultMeasure => defaultMeasure;

        private readonly string defaultMeasure; // Optional argument in constructor

        /// <summary>
        /// Mark the New Entity with Type of measure
        /// </summary>
        /// <param name="type"></param>

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MeasureTypeAttribute(MConvertor.MType type)
        {
            // The default unit stays null on this path.
            mType = type;
        }

        /// <summary>
        /// Mark the New Entity with Type of measure
        /// Mark the New Entity with default measure
        /// </summary>
        /// <param name="type"></param>
        /// <param name="defaultMeasure"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MeasureTypeAttribute(MConvertor.MType type, string defaultMeasure)
        {
            mType = type;
            this.defaultMeasure = defaultMeasure;
        }
    }
}
