// Stand-in for the maker's library CommonLib (XlsxIO): Excel column letters for the cell names of reports.
namespace CommonLib
{
    public static class XlsxIO
    {
        /// <summary>1 gives "A", 26 "Z", 27 "AA".</summary>
        public static string ColumnIndexToColumnLetter(int column)
        {
            string letters = "";
            for (; column > 0; column = (column - 1) / 26)
                letters = (char)('A' + (column - 1) % 26) + letters;
            return letters;
        }
    }
}
