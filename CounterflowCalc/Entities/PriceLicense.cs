/*
 * Carries a single user identifier string as a license record; the property reads and writes its
 * backing field directly with no validation, so null or empty values are kept as assigned.
 */
namespace CounterflowCalc.Entities
{
    /// <summary>
    /// Лицензия
    /// </summary>
    public class PriceLicense
    {
        #region Fields

        private string userName;

        #endregion


        #region Properties

        /// <summary>
        /// Идентификатор пользователя
        /// </summary>
        public string UserName
        {
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.userName;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.userName = value;
            }
        }


        #endregion
    }
}
