/*
 * A COM-visible builder that creates the calculation engine and later releases it. Build creates a
 * new PsychrometricCalculator, keeps it in a field and returns it through the
 * ICounterflowCanculator interface. Dispose calls Dispose on the held engine and then clears the
 * field; it does nothing when the field is null, so calling it twice is harmless.
 */
namespace CounterflowCalc
{
    #region PICalculationPlatformBuilder

    // 19FF9B41-8652-4012-AC55-C1A1D8F18CBB

    /// <summary>
    /// Построитель модуля расчетов
    /// </summary>
    [global::System.Runtime.InteropServices.Guid("19ff9b41-8652-4012-ac55-c1a1d8f18cbb")]
    [global::System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.ComVisible(true)]
    public class PICalculationPlatformBuilder : Abstracts.IPIPlatformBuilder, System.IDisposable
    {
        private global::HeatExchangerCalculation.PsychrometricCalculator engineCalculator;

        /// <summary>
        /// Построить
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining
        )]
        public Abstracts.ICounterflowCanculator Build()
        {
            // Each call makes a fresh engine and replaces the stored reference, so Dispose reaches
            // only the engine from the latest Build.
            this.engineCalculator = new global::HeatExchangerCalculation.PsychrometricCalculator();

            return this.engineCalculator;
        }

        /// <summary>
        /// Высвободить
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining
        )]
        public void Dispose()
        {
            if (object.ReferenceEquals(this.engineCalculator, null))
            {
                return;
            }

            this.engineCalculator.Dispose();
            this.engineCalculator = null;
        }
    }

    #endregion
}
