namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Includes collection of <see cref="TableTRElement"/>
    /// </summary>
    public abstract class TableRowCollectionElement : TableChildElement
    {
        /// <summary>
        /// Creates and appends <see cref="TableTRElement"/>
        /// </summary>
        /// <returns> Instance of created <see cref="TableTRElement"/></returns>
        public virtual TableTRElement CreateTR()
        {
            // The row is created by the tagged content and appended as a child. The cast gives
            // null if the appended node is not a TableTRElement.
            var node = GetTaggedContent().CreateTableTRElement();
            return this.AppendChild(node, true) as TableTRElement;
        }
    }
}
