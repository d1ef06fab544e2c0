namespace Calibration
{
    /// <summary>
    /// Размеры
    /// </summary>
    internal sealed class Dimensions
    {
        /// <summary>
        /// Количество
        /// </summary>
        private int count;
        /// <summary>
        /// Ширина
        /// </summary>
        private double width;
        /// <summary>
        /// Высота
        /// </summary>
        private double height;

        /// <summary>
        ///     Задать количество
        /// </summary>
        public void SetCount(int value)
        {
            // Stored as given, with no check, so zero or negative counts are kept.
            this.count = value;
        }

        /// <summary>
        ///     Количество
        /// </summary>
        public int GetCount()
        {
            return this.count;
        }

        /// <summary>
        ///     Половина количества
        /// </summary>
        public int HalfCount()
        {
            // Integer division truncates toward zero: 7 gives 3, 1 gives 0, -7 gives -3.
            return this.GetCount() / 2;
        }

        /// <summary>
        ///     Задать ширину
        /// </summary>
        public void SetWidth(double value)
        {
            // Stored without validation; the unit is whatever the caller uses.
            this.width = value;
        }

        /// <summary>
        ///     Ширина
        /// </summary>
        public double GetWidth()
        {
            return this.width;
        }

        /// <summary>
        ///     Задать высоту
        /// </summary>
        public void SetHeight(double value)
        {
            // Stored without validation, just like the width.
            this.height = value;
        }

        /// <summary>
        ///     Высота
        /// </summary>
        public double GetHeight()
        {
            return this.height;
        }
    }
}
