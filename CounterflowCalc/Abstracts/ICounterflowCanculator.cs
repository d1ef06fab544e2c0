using System;
using CounterflowCalc.Entities;
using CounterflowCalc.Helper.Delegates;

namespace CounterflowCalc.Abstracts
{
	///<summary>
	///The counterflow sizing calculator; it holds resources, so callers dispose of it.
	///</summary>
	public interface ICounterflowCanculator : IDisposable
	{
		///<summary>
		///Current barometric pressure in the user's pressure unit.
		///</summary>
		int BarometricPressure { get; }

		int StandartBarometricPressure { get; }

		int MaximumBarometricPressure { get; }

		int MinimumBarometricPressure { get; }

		///<summary>
		///The built-in exchanger types.
		///</summary>
		Dimension[] Dimensions { get; }

		IPriceManager PriceManager { get; }

		event CalculationComplitedEventHandler OnCalculationComplited;

		event ExceptionCatchedEventHandler OnExceptionCatched;

		event MessageSendedEventHandler OnCalculationListener;

		event MessageCodeSendedEventHandler OnMessageCodeListener;

		event BarometricPressureChangedEventHandler OnBarometricPressureChanged;

		///<summary>
		///Sizes the exchanger; returns null when the input is refused.
		///</summary>
		PIMResultData Calculate(PIInputData data);

		///<summary>
		///Sets the pressure; an out-of-range value falls back to the standard pressure.
		///</summary>
		bool ChangeBarometricPressure(int pressure);
	}
}
