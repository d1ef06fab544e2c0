using System;

namespace CounterflowCombiCalc.Handlers
{
    /// <summary>
    /// Аргументы события атмосферного давления
    /// </summary>
    public class BarometricPressureEventArgs : EventArgs
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="value">Значение</param>
        public BarometricPressureEventArgs(Int32 value)
        {
            // Value is set only here and stays read-only to handlers.
            this.Value = value;
        }

        /// <summary>
        /// Атмосферное давление
        /// </summary>
        public Int32 Value { get; private set; }

        /// <summary>
        /// Has a public setter, so a handler can set the flag for the code that raised the event to
        /// read afterwards.
        /// </summary>
        public bool IsNotStandart { get; set; }
    }
}
