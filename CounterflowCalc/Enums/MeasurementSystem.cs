/*
 * Names the two unit systems, SI and imperial, with fixed integer values.
 */
namespace CounterflowCalc.Enums
{
	public enum MeasurementSystem
	{
		SI			 = 0,
		IMPERIAL	 = 1
	}
}
