/*
 * Text contract for normalizing strings, encoding them to bytes in two ways, and creating
 * FontDescriptor instances.
 */
using System.Drawing;

internal interface ITextService
{
	string Normalize(string text);

	byte[] EncodeBytes(string text);

	[tuh(true)]
	byte[] EncodeBytesRaw(string text);

	FontDescriptor CreateFont(string name, float size, FontStyle style);
}
