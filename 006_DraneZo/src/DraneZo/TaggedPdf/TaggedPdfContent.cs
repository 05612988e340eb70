/*
 * Adds tagged text and figure elements to one page. Each element is attached under the document's
 * root element, gets the page's next number from page.fqum (incremented after use) and is appended
 * to ContentKids. The constructor registers the page and ContentKids with the document's logical
 * structure, so it runs before any Add.
 */
using DraneZo.TaggedPdf;
using DraneZo.Text;
using DraneZo.Structure;

namespace DraneZo.TaggedPdf
{
	public class TaggedPdfContent
	{
		private Document document;

		private Page page;

		internal ContentSequence ContentKids;

		private TaggedPdfDocumentElement documentElement;

		internal TaggedPdfContent(Page page)
		{
			this.page = page;
			document = page.fqup;
			documentElement = document.TaggedPdfContent;
			ContentKids = new PdfArray((StructureTree)document.focr.bimg());
			document.LogicalStructure.frhv().dexb.buvj(page);
			document.LogicalStructure.frhv().dexb.buvi(ContentKids);
		}

		public void Add(TaggedPdfBlockLevelTextElement textElement)
		{
			// Page is set and the MCID is assigned before the element joins the document. With
			// fqum at 3, this text gets 3 and fqum becomes 4.
			textElement.Page = page;
			textElement.UpdateMcid(page.fqum);
			page.fqum = page.fqum + 1;
			document.TaggedPdfContent.Add(page, textElement);
			ContentKids.akam((IContentItem)textElement.structureElement.frhq);
			((object)page.fqup.focr.bimg().aqvp().asqn(page.Number) as PdfDictionary).afir().bmfu(StringTable.zlf(-881186102), (IContentItem)new KerningItem((double)(page.Number - 1)));
		}

		public void Add(TaggedPdfFigureElement figureElement)
		{
			// The figure joins the document first, and ApplyIndex reads the same counter, so text
			// and figures on one page share one numbering sequence.
			document.TaggedPdfContent.Add(page, figureElement);
			ContentKids.akam((IContentItem)figureElement.structureElement.frhq);
			figureElement.Page = page;
			figureElement.ApplyIndex(page.fqum);
			page.fqum = page.fqum + 1;
			((object)page.fqup.focr.bimg().aqvp().asqn(page.Number) as PdfDictionary).afir().bmfu(StringTable.zlf(-881186102), (IContentItem)new KerningItem((double)(page.Number - 1)));
		}

	}
}
