/*
 * Text element whose only addition is a fixed tag from StringTable.zlf(-880829547).
 */
using DraneZo;
using DraneZo.Text;
using DraneZo.Structure;

namespace DraneZo.TaggedPdf
{
	public class TaggedPdfH5Element : TaggedPdfBlockLevelTextElement
	{
		private StructureTree structureTree;

		public TaggedPdfH5Element(Document doc, string text, DraneZo.Text.TextState ts) : base(doc, StringTable.zlf(-880829547), text, ts)
		{

		}

	}
}
