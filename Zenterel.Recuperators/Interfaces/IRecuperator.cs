/*
 * Declares a recuperator contract whose single parameterless method returns an ICalculationResult.
 */
using Zenterel.Recuperators.Context.Result;

namespace Zenterel.Recuperators.Interfaces
{
    public interface IRecuperator
    {
        ICalculationResult Calculate();
    }
}
