using CounterflowCombiCalc.Enums;

namespace CounterflowCombiCalc.Entities.Internal
{
    /// <summary>
    /// Сообщение об ошибке
    /// </summary>
    public class OperationMessage
    {
        /// <summary>
        /// Код ошибки
        /// </summary>
        public MessageCode Code { get; set; }

        /// <summary>
        /// В случае ошибки
        /// </summary>
        public bool IsError { get; set; }

        /// <summary>
        /// Сообщение об ошибке
        /// </summary>
        public string Message { get; set; }
    }
}
