/*
 * TOC item element that records references to other structure elements through StructureLinker and
 * returns itself as its structure element.
 */
using DraneZo.Tagged;
using DraneZo.Text;

namespace DraneZo.LogicalStructure { public sealed class TOCIElement : GroupingElement, IStructureElementProvider
{
    public void AddRef(StructureElement referencedStructureElement) { StructureLinker.AddReference(this, referencedStructureElement); }
    StructureElement IStructureElementProvider.GetStructureElement() => this;
}
}
