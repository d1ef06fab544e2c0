using System;

namespace CounterflowCombiCalc.Handlers
{
    /// <summary>
    /// Сообщение об ошибке
    /// </summary>
    public class MessageCodeEventHandler : EventArgs
    {
        /// <summary>
        /// Код ошибки
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// В случае ошибки
        /// </summary>
        public bool IsError { get; set; }

        /// <summary>
        /// Обработано
        /// </summary>
        public bool IsProcessed { get; set; }
    }
}
