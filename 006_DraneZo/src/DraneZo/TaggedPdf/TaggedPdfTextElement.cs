/*
 * Builds the structure dictionary and the text fragment for a tagged text element. The constructor
 * parents the dictionary to the document's root element, writes the tag as a name, and creates a
 * TextFragment styled from the given TextState and marked with the tag and current MCID.
 * UpdateMcid, called when the element is added to a page, stores the real MCID, links the
 * children's Kids array and marks the fragment again. The Page setter records the page's
 * dictionary.
 */
using DraneZo;
using DraneZo.Text;
using DraneZo.Structure;

namespace DraneZo.TaggedPdf
{
	// base element for text
	public class TaggedPdfTextElement : TaggedPdfElement
	{
		private StructureTree structureTree;

		internal PdfDictionary textDictionary;

		internal DraneZo.Text.TextFragment Fragment;

		public TaggedPdfTextElement(Document doc, string tag, string text, DraneZo.Text.TextState ts) : base(doc)
		{
			Tag = tag;
			structureTree = doc.focr.bimg();
			PdfBaseObject parentObject = doc.TaggedPdfContent.structureElement.frhq;
			IPdfReference reference = new PdfObjectReference(structureTree);
			textDictionary = new PdfDictionary(structureTree, structureTree.adky().bunf(), 0, (IContentItem)reference);
			textDictionary.afir().bmfu(StringTable.zlf(-881161778), (IContentItem)new PdfName(StringTable.zlf(-881721537)));
			textDictionary.afir().bmfu(StringTable.zlf(-881163824), (IContentItem)parentObject);
			textDictionary.afir().bmfu(StringTable.zlf(-881165816), (IContentItem)new PdfName(Tag));
			textDictionary.afir().bmfu(StringTable.zlf(-881165793), (IContentItem)new PdfString(structureTree, StringTable.zlf(-881185318)));
			structureElement = new DraneZo.Structure.TextElement((PdfBaseObject)textDictionary);
			Fragment = new TextFragment(text);
			// This changes the font object of the caller's TextState, so the caller sees
			// IsEmbedded set to true as well.
			ts.Font.IsEmbedded = true;
			Fragment.TextState.ApplyChangesFrom(ts);
			// MCID still has its default of 0 here, and UpdateMcid marks the fragment again with
			// the assigned number.
			Fragment.fsas(Tag, GetMcid());
		}

		internal void UpdateMcid(int mcid)
		{
			base.MCID = mcid;
			new PdfArray(structureTree);
			textDictionary.afir().bmfu(StringTable.zlf(-881165871), (IContentItem)children.Kids);
			// Applies a second TextState whose only font is looked up by a fixed name, after the
			// constructor's styling.
			DraneZo.Text.TextState state = new DraneZo.Text.TextState();
			state.Font = DraneZo.Text.FontRepository.FindFont(StringTable.zlf(-881157057));
			state.Font.IsEmbedded = true;
			Fragment.TextState.ApplyChangesFrom(state);
			Fragment.fsas(Tag, GetMcid());
		}

		internal int GetMcid()
		{
			return base.MCID;
		}

		public Page Page
		{
			get
			{
				return base.Page;
			}
			set
			{
				base.SetPage(value);
				// If Number finds no PdfDictionary, the as cast yields null and that null is what
				// gets stored.
				textDictionary.afir().bmfu(StringTable.zlf(-881838224), (IContentItem)((object)base.Page.fqup.focr.bimg().aqvp().asqn(base.Page.Number) as PdfDictionary));
			}
		}

	}
}
