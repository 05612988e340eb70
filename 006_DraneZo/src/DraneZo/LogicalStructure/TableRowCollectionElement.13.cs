namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Base abstract class that represents a collection of table rows (<see cref="TableTRElement"/>) in structure.
    /// </summary>
    public abstract class TableRowCollectionElement : TableChildElement
    {
        #region public methods
        /// <summary>
        /// Creates [TR] table row and appends it to the current <see cref="TableRowCollectionElement"/>.
        /// </summary>
        /// <returns>The created <see cref="TableTRElement"/>.</returns>
        public virtual TableTRElement CreateTR()
        {
            // This is virtual so a subclass can change how rows are made. The `as` cast yields
            // null if AppendChild returns something other than a TableTRElement.
            var tableTrElement = GetCreator().CreateTableTRElement();
            return AppendChild(tableTrElement, true) as TableTRElement;
        }        
        #endregion
    }
}
