/*
 * Produces text from a token's data. It falls back to a built-in base64 default when there is no
 * token, no payload, or the decoded text is empty.
 */
using System;
using System.Text;

internal sealed class ResourceTextLoader
{
    private static string defaultText = StringDecoder2.GetString(1579560468);

    internal static string LoadText(ExpressionParser4 a)
    {
        CursorState token = a.CreateToken();
        if (token == null)
        {
            return DecodeBase64(defaultText);
        }

        ByteBuffer5 buffer = ObjectConverter.ExtractData(token);
        if (buffer == null || buffer.Payload == null || buffer.Payload.Length == 0)
        {
            return DecodeBase64(defaultText);
        }

        byte[] bytes = new byte[buffer.Payload.Length];
        for (int i = 0; i < buffer.Payload.Length; i++)
        {
            // The cast keeps only the low byte, so XOR with 417 (0x1A1) acts as XOR with 0xA1; for
            // example, 0x00 becomes 0xA1.
            bytes[i] = (byte)(buffer.Payload[i] ^ 417);
        }

        string text = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
        if (text.Length > 0)
        {
            return text;
        }
        return DecodeBase64(defaultText);
    }

    private static string DecodeBase64(string a)
    {
        byte[] bytes = Convert.FromBase64String(a);
        string text = Encoding.UTF8.GetString(bytes);
        return text;
    }
}
