/*
 * Grouping structure element that links to other structure elements and supplies itself as a
 * structure element source.
 */
namespace DraneZo.LogicalStructure
{
	public sealed class TOCIElement : GroupingElement, IStructureElementSource
	{
		public void AddRef(StructureElement referencedStructureElement)
		{
			ElementLinker.AddRef(this, referencedStructureElement);
		}

		StructureElement IStructureElementSource.GetStructureElement()
		{
			return this;
		}
	}
}
