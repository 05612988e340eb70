namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Table of content item.
    /// </summary>
    public sealed class TOCIElement : GroupingElement, IStructureElementHolder
    {
        /// <summary>
        /// Add link to another structure element
        /// </summary>
        /// <param name="referencedStructureElement">Referenced structure element.</param>
        public void AddRef(StructureElement referencedStructureElement)
        {
            ReferenceHelper.AddReference(this, referencedStructureElement);
        }

        /// <summary>
        /// This is an explicit implementation, so it is reachable only through
        /// IStructureElementHolder. It returns this item.
        /// </summary>
        StructureElement IStructureElementHolder.GetElement()
        {
            return this;
        }
    }
}
