/*
 * Passes its tag, text and text state unchanged to TaggedPdfTextElement and adds no behaviour of
 * its own.
 */
using DraneZo;
using DraneZo.Text;
using DraneZo.Structure;

namespace DraneZo.TaggedPdf
{
	public class TaggedPdfBlockLevelTextElement : TaggedPdfTextElement
	{
		private StructureTree structureTree;

		public TaggedPdfBlockLevelTextElement(Document doc, string tag, string text, DraneZo.Text.TextState ts) : base(doc, tag, text, ts)
		{

		}

	}
}
