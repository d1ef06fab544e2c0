/*
 * Declares the COM-visible contract for a counterflow calculation engine. Callers read pressure,
 * temperature, airflow and bypass limits as PhysicalQuantity values, choose from Models and run
 * one of the Calculate overloads. Results, messages, caught exceptions and pressure changes arrive
 * through the four events. The interface also exposes the licence provider and the unit-conversion
 * provider.
 */
using DALBEBEX.Entities;
using DALBEBEX.Helper.Converter;
using System;
using System.Runtime.InteropServices;

namespace DALBEBEX.Abstracts
{
    /// <summary>
    /// IDispatch-only means COM clients reach these members through late binding, and the GUID is
    /// the identity under which the interface is registered.
    /// </summary>
    [Guid("62774C2B-E800-4B5F-99C5-C95A46A09CE5")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICounterflowCombiCalculator : IDisposable
    {
        PhysicalQuantity BarometricPressure { get; }
        PhysicalQuantity StandardBarometricPressure { get; }
        PhysicalQuantity MaximumBarometricPressure { get; }
        PhysicalQuantity MinimumBarometricPressure { get; }
        PhysicalQuantity MinimumTemperature { get; }
        PhysicalQuantity MaximumTemperature { get; }
        PhysicalQuantity MinimumAirflow { get; }
        PhysicalQuantity MaximumAirflow { get; }
        PhysicalQuantity MinimumBypassWidth { get; }
        EvneTiaModel[] Models { get; }
        ICounterflowCombiLicenceProvider LicenseProvider { get; }
        IPhysicalQuantitiesProvider PhysicalQuantitiesProvider { get; }
        event CalculationCompletedEventHandler OnCalculationCompleted;
        event ExceptionCatchedEventHandler OnExceptionCatched;
        event MessageSentEventHandler OnMessageSent;
        event BarometricPressureChangedEventHandler OnBarometricPressureChanged;

        EvneTiaMResultData Calculate(EvneTiaInputData data);
        /// <summary>
        /// Adds an out operation message alongside the returned result data.
        /// </summary>
        EvneTiaMResultData Calculate(EvneTiaInputData data, out EvneTiaOperationMessage message);
        /// <summary>
        /// Takes the inputs as an untyped object array instead of an EvneTiaInputData, a shape a
        /// late-bound COM caller can build.
        /// </summary>
        EvneTiaMResultData Calculate(object[] data);
        /// <summary>
        /// Reports the outcome only as a bool, with no message.
        /// </summary>
        bool ChangeBarometricPressure(double value);
    }
}
