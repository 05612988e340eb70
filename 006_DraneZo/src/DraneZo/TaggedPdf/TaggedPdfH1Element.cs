/*
 * Text element whose only addition is a fixed tag from StringTable.zlf(-880811599).
 */
using DraneZo;
using DraneZo.Text;
using DraneZo.Structure;

namespace DraneZo.TaggedPdf
{
	public class TaggedPdfH1Element : TaggedPdfBlockLevelTextElement
	{
		private StructureTree structureTree;

		public TaggedPdfH1Element(Document doc, string text, DraneZo.Text.TextState ts) : base(doc, StringTable.zlf(-880811599), text, ts)
		{

		}

	}
}
