/*
 * Pairs a table with a relationship; the constructor sets both.
 */
using Aspose.Cells.Tables;

namespace Aspose.Cells.OpenXML
{
	internal class DataListObject
	{
        internal ListObject Table;
        internal DataRelationship Rel;

        internal DataListObject(ListObject table, DataRelationship rel)
        {
            this.Table = table;
            this.Rel = rel;
        }
	}
}
