namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Represents a table row collection element.
    /// </summary>
    public abstract class TableRowCollectionElement : TableChildElement
    {
        /// <summary>
        /// Creates new <see cref="TableTRElement"/> and adds it into this <see cref="TableRowCollectionElement"/>
        /// </summary>
        /// <returns>The created <see cref="TableTRElement"/></returns>
        public virtual TableTRElement CreateTR()
        {
            // The row comes from the document's namespace handler; the as-cast yields null rather
            // than throwing if the appended child is not a TableTRElement.
            var element = Document.NamespaceHandler.CreateTableTRElement();
            return AppendChild(element, true) as TableTRElement;
        }
    }
}
