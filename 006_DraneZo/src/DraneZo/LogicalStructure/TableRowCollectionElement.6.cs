namespace DraneZo.LogicalStructure
{
    /// <summary>
    ///  Defines generic class for Table header and body elements
    /// </summary>
    public abstract class TableRowCollectionElement : TableChildElement
    {
        /// <summary>
        /// Creates new logical structure <see cref="TableTRElement">table row element</see>.
        /// </summary>
        /// <returns>created <see cref="TableTRElement"/></returns>
        public virtual TableTRElement CreateTR()
        {
            // The row comes from the table factory and is passed to AppendChild on this element.
            // The cast gives null if the returned node is not a TableTRElement.
            TableTRElement element = CreateTableDomFactory().CreateTableTRElement();
            return this.AppendChild(element, true) as TableTRElement;
        }
    }
}
