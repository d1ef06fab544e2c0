// Stand-in for the hidden string table of DALBEBEX (010). The real table holds the calculator's
// own texts; this one returns a placeholder made from the number (such as "#668") and decodes
// nothing.
namespace Localization
{
    public static class StringTable
    {
        public static string GetString(int id)
        {
            return "#" + id;
        }

        public static string qRxbGdQXtE(int id)
        {
            return "#" + id;
        }
    }
}
