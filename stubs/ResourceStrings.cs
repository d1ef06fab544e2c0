// Stand-in for the hidden string table of CounterflowCalc (005). The real table holds the
// calculator's own texts; this one returns a placeholder made from the number (such as "#5830")
// and decodes nothing.
namespace ResourceStrings
{
    public static class ResourceStrings
    {
        public static string GetString(int id)
        {
            return "#" + id;
        }
    }
}
