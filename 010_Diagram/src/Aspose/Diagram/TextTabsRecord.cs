/*
 * Text node record with first argument 1, one string-table label and code 16435, whose GetOpacity
 * override returns 122.
 */
namespace Aspose.Diagram
{
	internal sealed class TextTabsRecord : TextNodeBase
	{
		public TextTabsRecord() : base(1, StringTable.GetString2(-231448193), 16435)
		{
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected override byte GetOpacity()
		{
			return 122;
		}
	}
}
