/*
 * Builds eight code tables, one for each standard or alternate style (regular, bold, italic and
 * bold italic), each wrapping one of this class's static code arrays.
 */
namespace Aspose.Cells
{
    internal sealed partial class SymbolTableCodec : FontFaceSet
    {
        /// <summary>
        /// These arrays are static, so every instance's tables are built from the same arrays.
        /// </summary>
        private static readonly uint[] standardRegularCodes;
        private static readonly uint[] standardItalicCodes;
        private static readonly uint[] standardBoldCodes;
        private static readonly uint[] alternateRegularCodes;
        private static readonly uint[] alternateItalicCodes;
        private static readonly uint[] standardBoldItalicCodes;
        private static readonly uint[] alternateBoldCodes;
        private static readonly uint[] alternateBoldItalicCodes;

        public SymbolTableCodec()
        {
            // The first four tables get a third argument of 4 and the last four get 5, though
            // StandardBoldItalic, a standard table, is among the last four.
            StandardRegular = new CodeTable(20, 128u, 4, standardRegularCodes);
            StandardBold = new CodeTable(21, 128u, 4, standardBoldCodes);
            StandardItalic = new CodeTable(0, 1u, 4, standardItalicCodes);
            AlternateRegular = new CodeTable(4, 129u, 5, alternateRegularCodes);
            AlternateBold = new CodeTable(4, 129u, 5, alternateBoldCodes);
            AlternateItalic = new CodeTable(5, 129u, 5, alternateItalicCodes);
            StandardBoldItalic = new CodeTable(1, 129u, 5, standardBoldItalicCodes);
            AlternateBoldItalic = new CodeTable(4, 1u, 5, alternateBoldItalicCodes);
        }
    }
}
