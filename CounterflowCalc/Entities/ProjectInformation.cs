/*
 * Stores a project's name and customer as two independent string properties with no validation, so
 * null or empty values are kept exactly as assigned.
 */
namespace CounterflowCalc.Entities
{
    /// <summary>
    /// Информация о проекте
    /// </summary>
    public sealed class ProjectInformation
    {
        #region Fields

        /// <summary>
        /// Both fields stay null until their setters run; the class is sealed, so no other class
        /// can derive from it.
        /// </summary>
        private string name;
        private string customer;

        #endregion


        #region Properties

        /// <summary>
        /// Наименование
        /// </summary>
        public string Name
        {
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.name;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Заказчик
        /// </summary>
        public string Customer
        {
            // Customer is independent of Name; setting one never touches the other.
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.customer;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.customer = value;
            }
        }


        #endregion
    }
}
