/*
 * Text element whose only addition is a fixed tag from StringTable.zlf(-880831380).
 */
using DraneZo;
using DraneZo.Text;
using DraneZo.Structure;

namespace DraneZo.TaggedPdf
{
	public class TaggedPdfH6Element : TaggedPdfBlockLevelTextElement
	{
		private StructureTree structureTree;

		public TaggedPdfH6Element(Document doc, string text, DraneZo.Text.TextState ts) : base(doc, StringTable.zlf(-880831380), text, ts)
		{

		}

	}
}
