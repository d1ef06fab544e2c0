/*
 * Pairs a From and To string with an MConvert action, all set once by the constructor.
 */
namespace CounterflowCalc.Helper
{
    public class MRelation
    {
        public string From { get; private set; }
        public string To { get; private set; }
        public MConvert Action { get; private set; }

        /// <summary>
        /// Stores the arguments as given, without checking any of them for null.
        /// </summary>
        public MRelation(string from, string to, MConvert action)
        {
            From = from;
            To = to;
            Action = action;
        }
    }
}
