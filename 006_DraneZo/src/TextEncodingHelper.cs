/*
 * Encodes a string to bytes with the given encoding, falling back to HttpContent2.DefaultEncoding
 * when encoding is null. The text first goes through ArgumentGuard.ThrowIfNull.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

[ComVisible(true)]
[ScopeAttribute(ElementKind.Content)]
internal class TextEncodingHelper : ByteContent
{
    private static byte[] ToBytes(string text, Encoding encoding)
    {
        ArgumentGuard.ThrowIfNull(text, StringDecoder2.GetString(1580725538));
        if (encoding == null)
        {
            encoding = HttpContent2.DefaultEncoding;
        }

        return encoding.GetBytes(text);
    }
}
