namespace Ranges
{
    /// <summary>
    /// Настройки диапазона
    /// </summary>
    internal sealed class RangeSettings
    {
        /// <summary>
        /// Подпись
        /// </summary>
        private string label;

        /// <summary>
        /// Минимум
        /// </summary>
        private double minimum;
        /// <summary>
        /// Максимум
        /// </summary>
        private double maximum;
        /// <summary>
        /// Допуск
        /// </summary>
        private double tolerance;

        /// <summary>
        /// Задать подпись
        /// </summary>
        public void SetLabel(string value)
        {
            // Stored as given; it may be null or empty.
            this.label = value;
        }

        /// <summary>
        /// Подпись
        /// </summary>
        public string GetLabel()
        {
            return this.label;
        }

        /// <summary>
        /// Задать минимум
        /// </summary>
        public void SetMinimum(double value)
        {
            // No check against the maximum, so a minimum above the maximum is stored unchanged.
            this.minimum = value;
        }

        /// <summary>
        /// Минимум
        /// </summary>
        public double GetMinimum()
        {
            return this.minimum;
        }

        /// <summary>
        /// Задать максимум
        /// </summary>
        public void SetMaximum(double value)
        {
            // Stored unchanged and independently of the minimum, so it is the caller's job to keep
            // minimum at or below maximum.
            this.maximum = value;
        }

        /// <summary>
        /// Максимум
        /// </summary>
        public double GetMaximum()
        {
            return this.maximum;
        }

        /// <summary>
        /// Задать допуск
        /// </summary>
        public void SetTolerance(double value)
        {
            // Stored as given; nothing here applies it to the range or rejects a negative value.
            this.tolerance = value;
        }

        /// <summary>
        /// Допуск
        /// </summary>
        public double GetTolerance()
        {
            // Returns the raw stored value; how it widens or narrows the range is decided by the
            // callers.
            return this.tolerance;
        }
    }
}
