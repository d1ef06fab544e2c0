namespace CounterflowCalc.Helper
{
	/// <summary>
	/// Converts a boxed value and returns the result boxed as object.
	/// </summary>
	public delegate object MConvert(object value);
}
