/*
 * Holds a single settable user name and nothing else.
 */
namespace CounterflowCombiCalc.Entities
{
    public class PriceLicense
    {
        public string UserName { get; set; }
    }
}
