namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Base class for table logical elements, can contain rows.
    /// </summary>
    public abstract class TableRowCollectionElement : TableChildElement
    {
        /// <summary>
        /// Create a <c>TR</c> element.
        /// </summary>
        /// <returns>The new <c>TR</c> element.</returns>
        public virtual TableTRElement CreateTR()
        {
            // Virtual so subclasses can change how rows are made. The new TR is appended as a
            // child of this element.
            TableTRElement tR = GetTaggedContent().CreateTableTRElement();
            return AppendChild(tR, true) as TableTRElement;
        }
    }
}
