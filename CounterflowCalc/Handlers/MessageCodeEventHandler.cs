/*
 * Event data derived from EventArgs, holding a message code as a string plus error and processed
 * flags. All three properties are public read and write. When one instance is passed to several
 * handlers, each handler sees changes made by the earlier ones, and the code that passed it in can
 * read IsProcessed afterwards.
 */
namespace CounterflowCalc.Handlers
{
    /// <summary>
    /// Аргументы сообщений
    /// </summary>
    public class MessageCodeEventHandler : global::System.EventArgs
    {
        #region Fields

        /// <summary>
        /// Code is a string here, not the MessageCode enum used by OperationMessage, so this type
        /// performs no conversion between the two.
        /// </summary>
        private string code;
        private bool isError;
        /// <summary>
        /// Both flags default to false on a new instance.
        /// </summary>
        private bool isProcessed;

        #endregion


        #region Properties

        /// <summary>
        /// Код
        /// </summary>
        public string Code
        {
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.code;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(
                global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining
            )]
            set
            {
                this.code = value;
            }
        }

        /// <summary>
        /// Ошибка
        /// </summary>
        public bool IsError
        {
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.isError;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(
                global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining
            )]
            set
            {
                this.isError = value;
            }
        }

        /// <summary>
        /// Обработано
        /// </summary>
        public bool IsProcessed
        {
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.isProcessed;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(
                global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining
            )]
            set
            {
                this.isProcessed = value;
            }
        }

        #endregion
    }
}
