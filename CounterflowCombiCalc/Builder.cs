using System;
using Counterflow.Calculation;
using CounterflowCombiCalc.Abstracts;

namespace CounterflowCombiCalc
{
    /// <summary>
    /// Строитель калькуляторов
    /// </summary>
    public class Builder : IDisposable
    {
        /// <summary>
        /// Калькулятор
        /// </summary>
        private HeatExchangerCalculator calculator;

        /// <summary>
        /// Построение калькулятора
        /// </summary>
        /// <returns></returns>
        public ICounterflowCanculator Build()
        {
            // Each call replaces the stored calculator, so only the most recently built one is
            // held and reached by Dispose.
            this.calculator = new HeatExchangerCalculator();

            return this.calculator;
        }

        /// <summary>
        /// Освобождение выделенных ресурсов
        /// </summary>
        public void Dispose()
        {
            // Repeated Dispose calls are no-ops, either because nothing was built or because the
            // field was already cleared.
            if (object.ReferenceEquals(this.calculator, null))
                return;

            this.calculator.Dispose();

            this.calculator = null;
        }
    }
}
