namespace CounterflowCalc.Helper
{
	/// <summary>
	/// Converts a value; the rules do their arithmetic at run time on whatever number is passed.
	/// </summary>
	public delegate dynamic MConvert(dynamic value);
}

namespace CounterflowCalc.Helper.Delegates
{
	using System;
	using CounterflowCalc.Entities;
	using CounterflowCalc.Handlers;

	/// <summary>
	/// Raised with the measured result once a calculation finishes.
	/// </summary>
	public delegate void CalculationComplitedEventHandler(object sender, PIMResultData data);

	/// <summary>
	/// Hands a caught exception to the caller instead of throwing it.
	/// </summary>
	public delegate void ExceptionCatchedEventHandler(object sender, Exception exc);

	public delegate void MessageSendedEventHandler(object sender, MessageEventHandler e);

	public delegate void MessageCodeSendedEventHandler(object sender, MessageCodeEventHandler e);

	public delegate void BarometricPressureChangedEventHandler(object sender, BarometricPressureEventArgs args);
}
