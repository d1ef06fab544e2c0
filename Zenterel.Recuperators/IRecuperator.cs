/*
 * Common contract that lets callers run any recuperator model's calculation the same way.
 */
using Zenterel.Recuperators.Context.Result;

namespace Zenterel.Recuperators
{
	public interface IRecuperator
	{
		ICalculationResult Calculate();
	}
}
