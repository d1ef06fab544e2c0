/*
 * Describes one sizing option: a type label built from prefix and number, three section sizes, a
 * fixed maximum width, and a gap plus five side spacings. The spacings can be read and written
 * only inside the assembly. Each one goes through its own Set/Get method pair, and no method
 * checks the values or links them to each other.
 */
using CounterflowCalc.Entities;
using CounterflowCalc.Helper;

namespace CounterflowCalc.Entities
{
    public sealed class Dimension
    {
        internal const int MaxCapacity = 100;

        public const double C_HeadBottomAreaWidth = 246;

        public const double C_IndentationHeight = 21;

        /// <summary>
        /// These values are only reachable through the internal Set/Get pairs below, so code
        /// outside the assembly can neither read nor change them.
        /// </summary>
        private double _gap;
        private double _sideOneSpacing;
        private double _sideTwoSpacing;
        private double _sideThreeSpacing;
        private double _sideFourSpacing;
        private double _sideFiveSpacing;

        // Allgemein
        public readonly int MaxWidth;
        public string TypePrefix { get; set; }
        public int TypeNumber { get; set; }
        /// <summary>
        /// Joins prefix and number with a space, so prefix "K" and number 3 give "K 3". A null
        /// prefix gives " 3", because string.Format writes null as empty.
        /// </summary>
        public string TypeName { get { return string.Format("{0} {1}", TypePrefix, TypeNumber); } }

        public double SectionA { get; set; }
        public double SectionB { get; set; }
        public double SectionD { get; set; }

        internal void SetGap(double value)
        {
            _gap = value;
        }

        internal double GetGap()
        {
            return _gap;
        }

        internal void SetSideOneSpacing(double value)
        {
            _sideOneSpacing = value;
        }

        internal double GetSideOneSpacing()
        {
            return _sideOneSpacing;
        }

        internal void SetSideTwoSpacing(double value)
        {
            _sideTwoSpacing = value;
        }

        internal double GetSideTwoSpacing()
        {
            return _sideTwoSpacing;
        }

        internal void SetSideThreeSpacing(double value)
        {
            _sideThreeSpacing = value;
        }

        internal double GetSideThreeSpacing()
        {
            return _sideThreeSpacing;
        }

        internal void SetSideFourSpacing(double value)
        {
            _sideFourSpacing = value;
        }

        internal double GetSideFourSpacing()
        {
            return _sideFourSpacing;
        }

        internal void SetSideFiveSpacing(double value)
        {
            _sideFiveSpacing = value;
        }

        internal double GetSideFiveSpacing()
        {
            return _sideFiveSpacing;
        }

        /// <summary>
        /// MaxWidth is readonly, so the width passed here stays fixed for the object's lifetime.
        /// </summary>
        internal Dimension(int maxWidth)
        {
            MaxWidth = maxWidth;
        }
    }
}
