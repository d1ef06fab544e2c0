/*
 * Nests the delegate types for the calculator events. Each handler gets the sender plus one
 * payload: a ResultData, an Exception, or an event-args object for messages, message codes or
 * pressure.
 */
using System;
using CounterflowCombiCalc.Entities;
using CounterflowCombiCalc.Handlers;

namespace CounterflowCombiCalc.Helper
{
	public sealed class Delegates
	{
		public delegate void DCalculationComplited(object sender, ResultData data);

		public delegate void DExceptionCatched(object sender, Exception exc);

		public delegate void DMessageCodeListener(object sender, MessageCodeEventHandler e);

		public delegate void DMessageListener(object sender, MessageEventHandler e);

		public delegate void DBarometricPressureEventHandler(object sender, BarometricPressureEventArgs args);
	}
}
