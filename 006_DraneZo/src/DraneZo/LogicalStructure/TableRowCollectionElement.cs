namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Defines the base class of collection of table rows, allow to create table rows.
    /// </summary>
    public abstract class TableRowCollectionElement : TableChildElement
    {
        /// <summary>
        /// Create row element with base properties.
        /// </summary>
        /// <returns>The new row.</returns>
        public virtual TableTRElement CreateTR()
        {
            // The owning page creates the row, and appending attaches it under this element. The
            // cast gives null if AppendChild returns another type.
            TableTRElement TR = this.GetContainerPage().CreateTableTRElement();
            return this.AppendChild(TR, true) as TableTRElement;
        }
    }
}
