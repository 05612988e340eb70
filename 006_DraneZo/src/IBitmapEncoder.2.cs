/*
 * Encode takes a start-end range, a pixel converter, a source row and a byte buffer, and returns
 * an IBitmapEncoder.
 */
using System.Drawing.Imaging;

internal interface IBitmapEncoder : IDocumentFactory
{
	IBitmapEncoder Encode(int start, int end, IPixelConverter image, int srcY, byte[] row);
}
