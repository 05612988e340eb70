/*
 * Builds the root of the tagged structure: a new dictionary in the document's structure tree with
 * four named entries. It is wrapped in a one-item array that is handed to the logical structure
 * under the same name that child arrays use. Its Add overloads attach an element under the root
 * and also put the element's fragment or image into the page's paragraphs, so the element is laid
 * out as well as tagged.
 */
namespace DraneZo.TaggedPdf
{
	// root
	public class TaggedPdfDocumentElement : TaggedPdfElement
	{
		private Document document;

		internal TaggedPdfDocumentElement(Document document) : base(document)
		{
			this.document = document;
			// The root belongs to no page, so its page stays null.
			SetPage(null);
			_ = document.LogicalStructure;
			StructureTree structureTree = document.focr.bimg();
			IPdfReference reference = new PdfObjectReference(structureTree);
			PdfDictionary rootDictionary = new PdfDictionary(structureTree, structureTree.adky().bunf(), 0, (IContentItem)reference);
			PdfArray kids = new PdfArray(structureTree);
			kids.akam((IContentItem)rootDictionary);
			document.LogicalStructure.frhn.bmfu(StringTable.zlf(-881165871), (IContentItem)kids);
			rootDictionary.afir().bmfu(StringTable.zlf(-881161778), (IContentItem)new PdfName(StringTable.zlf(-881721537)));
			rootDictionary.afir().bmfu(StringTable.zlf(-881163824), (IContentItem)document.LogicalStructure.frhq);
			rootDictionary.afir().bmfu(StringTable.zlf(-881165816), (IContentItem)new PdfName(StringTable.zlf(-880884391)));
			rootDictionary.afir().bmfu(StringTable.zlf(-881165793), (IContentItem)new PdfString(structureTree, StringTable.zlf(-881753988)));
			// Assigned last, because the child elements read structureElement.frhq as their parent
			// object.
			structureElement = new ElementHandle2((PdfBaseObject)rootDictionary);
		}

		public void Add(Page page, TaggedPdfBlockLevelTextElement textElement)
		{
			base.Add(page, textElement);
			page.Paragraphs.Add(textElement.Fragment);
		}

		public void Add(Page page, TaggedPdfFigureElement figureElement)
		{
			base.Add(page, figureElement);
			page.Paragraphs.Add(figureElement.image);
		}

	}
}
