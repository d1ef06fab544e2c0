/*
 * Groups three numeric calculation settings, an integer precision plus a scale and an offset as
 * doubles, in an internal sealed class visible only within this assembly. Each property reads or
 * writes its field directly with no range checks, so a negative precision or a zero scale is
 * stored as given. Any meaning of these values belongs to the code that reads them.
 */
namespace Parameters
{
    /// <summary>
    /// Параметры расчета
    /// </summary>
    internal sealed class CalculationParameters
    {
        #region Fields

        /// <summary>
        /// On a new instance precision is 0 and scale and offset are 0.0, so a caller that never
        /// sets Scale gets zero, not one.
        /// </summary>
        private int precision;
        private double scale;
        private double offset;

        #endregion


        #region Properties

        /// <summary>
        /// Точность
        /// </summary>
        public int Precision
        {
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.precision;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.precision = value;
            }
        }

        /// <summary>
        /// Масштаб
        /// </summary>
        public double Scale
        {
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.scale;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.scale = value;
            }
        }

        /// <summary>
        /// Смещение
        /// </summary>
        public double Offset
        {
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.offset;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.offset = value;
            }
        }


        #endregion
    }
}
