/*
 * Holds a table list column together with an attribute name and an index; the constructor only
 * stores the three values.
 */
using Aspose.Cells.Tables;

namespace Aspose.Cells
{
    internal class ListColumnForXmlMap
    {
        internal ListColumn ListColumn;
        internal string AttributeName;
        internal int Index;

        internal ListColumnForXmlMap(ListColumn listColumn, string attributeName, int index)
        {
            this.ListColumn = listColumn;
            this.AttributeName = attributeName;
            this.Index = index;
        }
    }
}
