/*
 * Holds a symbol, a length and a values-description length, plus one constant.
 */
namespace Aspose.Cells.Kindle
{
	internal class TagxBlockHeader
	{
		public const uint TagxSymbolValue = 1413564248u;

		public uint TagxSymbol;

		public uint Length;

		public uint ValuesDescLength;
	}
}
