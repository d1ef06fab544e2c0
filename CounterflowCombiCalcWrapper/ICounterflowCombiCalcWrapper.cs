/*
 * Declares the COM-visible interface through which clients call IvedimoDuomenys; the Guid
 * identifies the interface.
 */
using System;
using System.Runtime.InteropServices;

namespace CounterflowCombiCalcWrapper
{
	[Guid("86350E0A-C247-4471-A9E0-E70E5361F109")]
	[ComVisible(true)]
	public interface ICounterflowCombiCalcWrapper
	{
		/// <summary>
		/// DispId 1 is the dispatch ID that late-bound callers use.
		/// </summary>
		[DispId(1)]
		[ComVisible(true)]
		string[] IvedimoDuomenys(double IvedDuom_S_Airflow, int IvedDuom_S_Temperature, int IvedDuom_S_RelativeHumidity, double IvedDuom_E_Airflow, int IvedDuom_E_Temperature, int IvedDuom_E_RelativeHumidity, double IvedDuom_Width, bool IvedDuom_Season, int IvedDuom_Type);
	}
}
