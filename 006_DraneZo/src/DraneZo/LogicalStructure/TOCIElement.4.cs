namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// TOC item element is used to mark the TOC items in TOC elements and contains its
    /// title and reference elements (<see cref="StructureElement"/>)
    /// </summary>
    public sealed class TOCIElement : GroupingElement, IStructureReference
    {
        /// <summary>
        /// Adds a reference to another structure element.
        /// </summary>
        /// <param name="referencedStructureElement">Referenced structure element.</param>
        public void AddRef(StructureElement referencedStructureElement)
        {
            // The reference is recorded through ReferenceHelper with this item as its owner.
            ReferenceHelper.AddReference(this, referencedStructureElement);
        }

        /// <summary>
        /// The item is its own root, so references resolve against this element.
        /// </summary>
        StructureElement IStructureReference.GetRoot()
        {
            return this;
        }
    }
}
