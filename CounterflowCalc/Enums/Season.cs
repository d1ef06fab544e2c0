namespace CounterflowCalc.Enums
{
	/// <summary>
	/// Enumeration for the selected season
	/// </summary>
	public enum Season
	{
		/// <summary>
		/// Explicit values keep WINTER as zero, the default for an unset field.
		/// </summary>
		WINTER	= 0,
		SUMMER	= 1
	}
}
