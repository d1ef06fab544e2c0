/*
 * Gathers the inputs for one calculation as a settable record. Quantities with a unit are MValue
 * objects whose properties carry a MeasureTypeAttribute naming their MConvertor.MType, which
 * reflection can read to learn each property's kind. The relative humidities are plain doubles
 * with no such tag. MeasureView maps each kind to a string, and the S_ and E_ groups each hold an
 * airflow, a temperature and a humidity. The constructor assigns nothing, so every MValue and
 * MeasureView start null and must be set before they are read.
 */
using CounterflowCalc.Entities.Attributes;
using CounterflowCalc.Enums;
using CounterflowCalc.Helper;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace CounterflowCalc.Entities
{
    public class PIMInputData
    {
        /// <summary>
        /// Only the kind is given here, so the attribute's DefaultMeasure reads null; nothing in
        /// this class ties this tag to the MValue's own Type property.
        /// </summary>
        [MeasureType(MConvertor.MType.LENGHT)]
        public MValue Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [MeasureType(MConvertor.MType.LENGHT)]
        public MValue Bypass
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public Season Season
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public Dimension SelectedDimension
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public int SelectedDimensionNumber
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// Starts null; reading a kind that has no entry through the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        public Dictionary<MConvertor.MType, string> MeasureView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        [MeasureType(MConvertor.MType.AIRFLOW)]
        public MValue S_Airflow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        [MeasureType(MConvertor.MType.TEMPERATURE)]
        public MValue S_Temperature
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// Has no MeasureType attribute, so it carries no kind and is left out of any lookup made
        /// by that attribute.
        /// </summary>
        public double S_RelativeHumidity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        [MeasureType(MConvertor.MType.AIRFLOW)]
        public MValue E_Airflow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        [MeasureType(MConvertor.MType.TEMPERATURE)]
        public MValue E_Temperature
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public double E_RelativeHumidity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PIMInputData()
        {
        }
    }
}
