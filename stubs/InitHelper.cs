// Stand-in for the start call of the protector around CounterflowCalc (005); it does nothing.
namespace Internal
{
    public static class InitHelper
    {
        public static void RunInitialization()
        {
        }
    }
}
