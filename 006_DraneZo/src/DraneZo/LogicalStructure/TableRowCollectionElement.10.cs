using DraneZo.Forms;

namespace DraneZo.LogicalStructure
{
    /// <summary> Logical collection element of TABLE </summary>
    public abstract class TableRowCollectionElement : TableChildElement
    {
        /// <summary> Create row </summary>
        /// <returns>Created row</returns>
        public virtual TableTRElement CreateTR()
        {
            // Rows are appended after existing children. The as cast yields null if AppendChild
            // returns a non-row.
            TableTRElement element = GetTaggedContent().CreateTableTRElement();
            return this.AppendChild(element, true) as TableTRElement;
        }
    }
}
