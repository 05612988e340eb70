/*
 * Text element whose only addition is a fixed tag from StringTable.zlf(-880829542).
 */
using DraneZo;
using DraneZo.Text;
using DraneZo.Structure;

namespace DraneZo.TaggedPdf
{
	public class TaggedPdfH4Element : TaggedPdfBlockLevelTextElement
	{
		private StructureTree structureTree;

		public TaggedPdfH4Element(Document doc, string text, DraneZo.Text.TextState ts) : base(doc, StringTable.zlf(-880829542), text, ts)
		{

		}

	}
}
