/*
 * Holds double constants for calculations, visible only inside this assembly. The 250.0 and 1.8
 * values each appear under two separate names.
 */
namespace Constants
{
	internal sealed class CalculationConstants
	{
		public const double Constant42 = 42.0;

		public const double Constant22 = 22.0;

		public const double Constant0Point2 = 0.2;

		public const double Constant250First = 250.0;

		public const double Constant250Second = 250.0;

		public const double Constant2 = 2.0;

		public const double Constant1Point8First = 1.8;

		public const double Constant1Point8Second = 1.8;
	}
}
