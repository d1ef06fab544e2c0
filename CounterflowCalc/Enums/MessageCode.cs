namespace CounterflowCalc.Enums
{
	/// <summary>
	/// Message codes that can be sent to the GUI
	/// </summary>
	public enum MessageCode
	{
		/// <summary>
		/// Members have no explicit values, so each integer follows declaration order; insert new
		/// codes at the end.
		/// </summary>
		PI_CCL_ERROR_CODE_1,
		PI_CCL_ERROR_CODE_2,
		PI_CCL_ERROR_CODE_3,
		PI_CCL_ERROR_CODE_4,
		PI_CCL_ERROR_CODE_5,
		PI_CCL_ERROR_CODE_6,
		PI_CCL_ERROR_CODE_7,
		PI_CCL_ERROR_CODE_8,
		PI_CCL_ERROR_CODE_9,
		PI_CCL_ERROR_CODE_10,
		PI_CCL_ERROR_CODE_11,
		/// <summary>
		/// Info message codes follow the error codes, and the single alarm code comes last.
		/// </summary>
		PI_CCL_MESSAGE_CODE_1,
		PI_CCL_MESSAGE_CODE_2,
		PI_CCL_MESSAGE_CODE_3,
		PI_CCL_MESSAGE_CODE_4,
		PI_CCL_MESSAGE_CODE_5,
		PI_CCL_MESSAGE_CODE_6,
		PI_CCL_MESSAGE_CODE_7,
		PI_CCL_ALARM_CODE_1
	}
}
