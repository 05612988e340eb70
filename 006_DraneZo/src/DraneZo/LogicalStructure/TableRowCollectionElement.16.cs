namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Represends row collection of the <see cref="TableElement"/>: head, body and one foot.
    /// </summary>
    public abstract class TableRowCollectionElement : TableChildElement
    {
        /// <summary>
        /// Creates a new element which will be used as TR child.
        /// </summary>
        /// <returns>Created new element.</returns>
        public virtual TableTRElement CreateTR()
        {
            TableTRElement tableTRElement = this.gyzj().CreateTableTRElement();
            // Returns null if AppendChild returns something other than a TableTRElement.
            return this.AppendChild(tableTRElement) as TableTRElement;
        }
    }
}
