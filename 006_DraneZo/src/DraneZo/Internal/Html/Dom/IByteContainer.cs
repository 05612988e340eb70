/*
 * Contract for reading and replacing a byte array, plus fetching a PdfObjectType through
 * GetStream.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface IByteContainer
	{
		byte[] GetBytes();
		void SetBytes(byte[] bytes);
		PdfObjectType GetStream();
	}
}
