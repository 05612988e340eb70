/*
 * Matches any cell, of any stored type, by the text that Cell.GetStringValue produces for it. This
 * differs from the string-type visitor, which looks only at string cells.
 */
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.CellsSs
{
    /// <summary>
    /// Matching cells to string regex
    /// </summary>
    internal class CellVisitorMatchStringValue : ICellVisitor
    {
        [CXXRawPointerMember]
        private Cells m_Cells;

        /// <summary>
        /// Scratch object reused across visits. m_Cache holds whatever ToCellData returns, which is
        /// then used for the string conversion.
        /// </summary>
        private CellData m_Buffer;

        [CXXRawPointerMember]
        private CellData m_Cache;

        [CXXRawPointerMember]
        private IStringMatcher m_StringMatcher;

        internal CellVisitorMatchStringValue(Cells cells, IStringMatcher stringMatcher)
        {
            m_Cells = cells;
            m_StringMatcher = stringMatcher;
            m_Buffer = new CellData();
            m_Cache = m_Buffer;
        }

        public bool Visit(AbstractRow rowData, int position)
        {
            m_Cache = rowData.ToCellData(position, m_Buffer, 7);
            string stringValue = Cell.GetStringValue(m_Cells, rowData, m_Cache);
            return m_StringMatcher.Match(stringValue);
        }
    }
}
