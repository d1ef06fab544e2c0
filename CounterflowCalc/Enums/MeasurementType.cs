namespace CounterflowCalc.Enums
{
	/// <summary>
	/// Enumerates the available measurement types parameters.
	/// </summary>
	public enum MeasurementType
	{
		/// <summary>
		/// Values are explicit, so reordering members keeps each stored integer unchanged.
		/// </summary>
		VOLUME		= 0,
		TEMPERATURE	= 1,
		HUMIDITY	= 2,
		ENERGY		= 3,
		MASS_EFF	= 4,
		POWER		= 5,
		SPEED		= 6,
		PRESSURE	= 7,
		WEIGHT		= 8,
		LENGHT		= 9
	}
}
