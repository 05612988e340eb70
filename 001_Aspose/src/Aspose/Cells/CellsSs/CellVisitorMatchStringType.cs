/*
 * Matches only cells stored as strings, giving their text to the supplied matcher. A formula whose
 * result is text is not a string cell and never matches.
 */
using System;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.CellsSs
{
    /// <summary>
    /// String cell regex matcher for iterating
    /// </summary>
    internal class CellVisitorMatchStringType : ICellVisitor
    {
        private IStringMatcher m_StringMatcher;

        internal CellVisitorMatchStringType(IStringMatcher stringMatcher)
        {
            m_StringMatcher = stringMatcher;
        }

        public bool Visit(AbstractRow rowData, int position)
        {
            // Type is checked first so the cast to the string value below cannot fail.
            if (rowData.GetTypeByPosition(position) != RawCellValueType.String)
                return false;

            string value = ((RefString)rowData.GetValueByPosition(position)).Value;
            return m_StringMatcher.Match(value);
        }
    }
}
