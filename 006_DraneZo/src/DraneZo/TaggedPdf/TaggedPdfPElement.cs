/*
 * Its tag comes from StringTable.zlf(-881163824), the same entry other files use as a dictionary
 * entry name.
 */
using DraneZo;
using DraneZo.Text;
using DraneZo.Structure;

namespace DraneZo.TaggedPdf
{
	public class TaggedPdfPElement : TaggedPdfBlockLevelTextElement
	{
		private StructureTree structureTree;

		public TaggedPdfPElement(Document doc, string text, DraneZo.Text.TextState ts) : base(doc, StringTable.zlf(-881163824), text, ts)
		{

		}

	}
}
