/*
 * Converts a string to bytes, one per character, keeping each UTF-16 unit's low eight bits.
 */
namespace Aspose.Cells;

internal sealed class AsciiEncoder
{
	private AsciiEncoder()
	{
	}

	internal static byte[] ToBytes(string text)
	{
		byte[] bytes = new byte[text.Length];
		for (int i = 0; i < text.Length; i++)
		{
			bytes[i] = (byte)text[i];
		}
		return bytes;
	}
}
