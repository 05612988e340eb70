/*
 * Lets a table row group create a TR element from its tagged content and append it.
 */
using DraneZo.Tagged;
using DraneZo.Text;

namespace DraneZo.LogicalStructure { public abstract class TableRowCollectionElement : TableChildElement
{
    public virtual TableTRElement CreateTR() { var trElement = GetTaggedContent().CreateTableTRElement(); return AppendChild(trElement, true) as TableTRElement; }
}
}
