/*
 * Creates the combi calculator on Build and keeps it, so disposing the builder disposes the
 * calculator from the latest Build. Dispose does nothing if Build was never called or Dispose
 * already ran, because the field is cleared afterward.
 */
using System;
using System.Runtime.InteropServices;
using DALBEBEX.Abstracts;

namespace DALBEBEX
{
    /// <summary>
    /// Builds the combi calculator for COM clients that cannot construct it directly.
    /// </summary>
    [Guid("0d6f3c52-8b1e-4a7d-9f64-2e5a1c7b9d30")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class EvneTiaPlatformBuilder : ICounterflowCombiPlatformBuilder, IDisposable
    {
        private CounterflowCombi.CounterflowCombiCalculator calculator;

        public ICounterflowCombiCalculator Build()
        {
            this.calculator = new CounterflowCombi.CounterflowCombiCalculator();

            return this.calculator;
        }

        public void Dispose()
        {
            if (object.ReferenceEquals(this.calculator, null))
            {
                return;
            }

            this.calculator.Dispose();
            this.calculator = null;
        }
    }
}
