/*
 * Declares the calculator contract: callers pass InputData to Calculate and get ResultData back,
 * while events report completion, caught exceptions, messages and barometric pressure changes.
 * Because it extends IDisposable, every implementer must also supply Dispose.
 */
using System;
using CounterflowCombiCalc.Entities;
using CounterflowCombiCalc.Enums;
using CounterflowCombiCalc.Helper;

namespace CounterflowCombiCalc.Abstracts
{
	public interface ICounterflowCanculator : IDisposable
	{
		int BarometricPressure { get; }

		int StandartBarometricPressure { get; }

		int MaximumBarometricPressure { get; }

		int MinimumBarometricPressure { get; }

		Dimension[] Types { get; }

		MeasurementSystem Measurement { get; set; }

		IPriceManager PriceManager { get; }

		event Delegates.DCalculationComplited OnCalculationComplited;

		event Delegates.DExceptionCatched OnExceptionCatched;

		event Delegates.DMessageListener OnCalculationListener;

		event Delegates.DMessageCodeListener OnMessageCodeListener;

		event Delegates.DBarometricPressureEventHandler OnBarometricPressureChanged;

		/// <summary>
		/// Takes no MeasurementSystem argument, unlike the overload below.
		/// </summary>
		ResultData Calculate(InputData data);

		/// <summary>
		/// Same as the overload above, but with the MeasurementSystem given explicitly.
		/// </summary>
		ResultData Calculate(InputData data, MeasurementSystem system);

		bool ChangeBarometricPressure(int value);

		int GetBlocksCount(int width, Dimension dimension);
	}
}
