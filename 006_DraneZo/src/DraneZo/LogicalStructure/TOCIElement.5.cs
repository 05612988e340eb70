namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// The TOC item element.
    /// </summary>
    public sealed class TOCIElement : GroupingElement, IStructureElementProvider
    {
        /// <summary>
        /// Adds a reference to the element.
        /// </summary>
        /// <param name="referencedStructureElement">Add reference to the structure element.</param>
        public void AddRef(DraneZo.LogicalStructure.StructureElement referencedStructureElement)
        {
            ReferenceLinker.bmyz(this, referencedStructureElement);
        }

        DraneZo.LogicalStructure.StructureElement IStructureElementProvider.GetStructureElement()
        {
            return this;
        }
    }
}
