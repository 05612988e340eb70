/*
 * Holds four unsigned header fields and one constant symbol value.
 */
namespace Aspose.Cells.Kindle
{
	internal class RescHeader
	{
		public const uint RescSymbol = 1380275011u;

		public uint RescSymbolVal;

		public uint HeaderLength;

		public uint Unknown0008;

		public uint QueryStringLength;
	}
}
