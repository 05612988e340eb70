/*
 * Keeps the children of one tagged element in two forms: a managed list, and a PDF array (Kids) in
 * the owner's structure tree. Adding a child also records the owner as that child's parent.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.TaggedPdf;

namespace DraneZo.TaggedPdf
{
	public class TaggedPdfChildElements
	{
		internal ContentSequence Kids;

		private TaggedPdfElement owner;

		private List<TaggedPdfElement> elements;

		internal TaggedPdfChildElements(StructureTree structureTree, TaggedPdfElement owner)
		{
			this.owner = owner;
			elements = new List<TaggedPdfElement>();
			Kids = new PdfArray(structureTree);
		}

		internal TaggedPdfElement GetOwner()
		{
			return owner;
		}

		public void Add(TaggedPdfElement element)
		{
			elements.Add(element);
			Kids.akam((IContentItem)element.structureElement.frhq);
			element.SetParent(GetOwner());
			// Kids is passed to the owner's dictionary under the same name on every Add, so every
			// child lands in one shared array.
			GetOwner().structureElement.frhq.afir().bmfu(StringTable.zlf(-881165871), (IContentItem)Kids);
		}

	}
}
