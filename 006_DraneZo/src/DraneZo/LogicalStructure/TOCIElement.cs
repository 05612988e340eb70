using DraneZo;

namespace DraneZo.LogicalStructure
{
	/// <summary>
	/// Represents TOCI element
	/// </summary>
	public sealed class TOCIElement : GroupingElement, IStructureNode
	{
        /// <summary>
        /// Adds a reference to the structure element.
        /// </summary>
        /// <param name="referencedStructureElement">Referenced structure element.</param>
        public void AddRef(StructureElement referencedStructureElement)
        {
            // Reference creation is delegated to the shared structure-tree helper.
            StructureTreeExtensions.AddStructureReference(this, referencedStructureElement);
        }

        /// <summary>
        /// Explicit interface implementation that exposes this item as the structure element behind
        /// the node.
        /// </summary>
        StructureElement IStructureNode.GetElement()
        {
            return this;
        }
	}
}
