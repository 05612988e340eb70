/*
 * Text element whose only addition is a fixed tag from StringTable.zlf(-880829565).
 */
using DraneZo;
using DraneZo.Text;
using DraneZo.Structure;

namespace DraneZo.TaggedPdf
{
	public class TaggedPdfH3Element : TaggedPdfBlockLevelTextElement
	{
		private StructureTree structureTree;

		public TaggedPdfH3Element(Document doc, string text, DraneZo.Text.TextState ts) : base(doc, StringTable.zlf(-880829565), text, ts)
		{

		}

	}
}
