namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Provides methods to create <see cref="TableTRElement"/>.
    /// </summary>
    public abstract class TableRowCollectionElement : TableChildElement
    {
        /// <summary>
        /// Creates new table row (<see cref="TableTRElement"/>) and append to current element.
        /// </summary>
        /// <returns>Created element.</returns>
        public virtual TableTRElement CreateTR()
        {
            // The row is created through the tagged content and then appended. The as-cast yields
            // null if AppendChild returns another type.
            TableTRElement element = GetTaggedContent().CreateTableTRElement();
            return AppendChild(element, true) as TableTRElement;
        }
    }
}
