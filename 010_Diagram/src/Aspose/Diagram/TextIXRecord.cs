/*
 * Text node record with first argument 3, one string-table label and code 16496.
 */
namespace Aspose.Diagram
{
	internal sealed class TextIXRecord : TextNodeBase
	{
		public TextIXRecord() : base(3, StringTable.GetString2(-231465085), 16496)
		{
		}
	}
}
