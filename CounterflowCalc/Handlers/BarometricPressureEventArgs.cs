/*
 * Carries an integer pressure value and a flag marking it as non-standard, as event data derived
 * from EventArgs. The value is fixed at construction because its setter is private. The flag stays
 * public and writable, so any code holding the instance can set or clear it after creation.
 */
namespace CounterflowCalc.Handlers
{
    /// <summary>
    /// Аргументы события
    /// </summary>
    public class BarometricPressureEventArgs : global::System.EventArgs
    {
        #region Fields

        private int value;
        private bool isNotStandard;

        #endregion


        #region Constructors

        /// <summary>
        /// ctor
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining
        )]
        public BarometricPressureEventArgs(int value)
        {
            // Only Value is assigned here; IsNotStandart keeps its default of false until
            // something sets it.
            this.Value = value;
        }

        #endregion


        #region Properties

        /// <summary>
        /// Значение
        /// </summary>
        public int Value
        {
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.value;
            }
            // Because this setter is private, only code inside this class can change the value,
            // and the shown class does so only in the constructor.
            [global::System.Runtime.CompilerServices.MethodImpl(
                global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining
            )]
            private set
            {
                this.value = value;
            }
        }

        /// <summary>
        /// Нестандартное значение
        /// </summary>
        public bool IsNotStandart
        {
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.isNotStandard;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(
                global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining
            )]
            set
            {
                this.isNotStandard = value;
            }
        }


        #endregion
    }
}
