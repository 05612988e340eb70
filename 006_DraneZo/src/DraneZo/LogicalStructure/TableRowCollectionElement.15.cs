namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Base abstract class for elements that may contain TR-elements.
    /// </summary>
    public abstract class TableRowCollectionElement : TableChildElement
    {
        /// <summary>
        /// Creates <see cref="TableTRElement">TR element</see> and adds it to the current node and to current <see cref="Cell">cell</see> as the last children in sibling order.
        /// </summary>
        /// <returns>Created TR element.</returns>
        public virtual TableTRElement CreateTR()
        {
            TableTRElement target = hacg().CreateTableTRElement();
            // Appends as the last child. The as cast yields null instead of throwing if the
            // appended node is not a TableTRElement.
            return AppendChild(target, true) as TableTRElement;
        }
    }
}
