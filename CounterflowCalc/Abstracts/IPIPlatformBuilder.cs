using System.Runtime.InteropServices;

namespace CounterflowCalc.Abstracts
{
	///<summary>
	///Builds the calculator for COM clients that cannot construct it directly.
	///</summary>
	[ComVisible(true)]
	[Guid("5c0e8a9d-3f41-4b7e-9d2a-6b1f0e7c4a83")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IPIPlatformBuilder
	{
		ICounterflowCanculator Build();
	}
}
