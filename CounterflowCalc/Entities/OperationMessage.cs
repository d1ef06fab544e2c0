/*
 * Describes one calculation message as a mutable record that pairs a MessageCode enum value with
 * an error flag and its text. MessageRegistry2 builds one instance per code and returns those same
 * instances from FindMessage. Changes made through these setters are therefore seen by later
 * lookups of that code in the same registry.
 */
using global::CounterflowCalc.Enums;


namespace CounterflowCalc.Entities
{
    /// <summary>
    /// Сообщения расчетов обмена
    /// </summary>
    public class OperationMessage
    {
        #region Fields

        private CounterflowCalc.Enums.MessageCode code;
        /// <summary>
        /// MessageRegistry2 registers the ALARM entry with this flag false, so the flag alone does
        /// not separate alarms from ordinary messages.
        /// </summary>
        private bool isError;
        /// <summary>
        /// When the registry creates an entry, it stores text already resolved from the resource
        /// strings here, not a resource key.
        /// </summary>
        private string message;

        #endregion


        #region Properties

        /// <summary>
        /// Код
        /// </summary>
        public CounterflowCalc.Enums.MessageCode Code
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.code;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.code = value;
            }

        }

        /// <summary>
        /// Является ошибкой
        /// </summary>
        public bool IsError
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.isError;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.isError = value;
            }

        }

        /// <summary>
        /// Сообщение
        /// </summary>
        public string Message
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.message;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.message = value;
            }

        }

        #endregion
    }
}
