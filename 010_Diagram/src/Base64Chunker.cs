/*
 * Base64-encodes a byte range once, then hands the text out in slices of at most 76 characters,
 * advancing position past each; EncodeWrapped joins every slice of a whole array with newLine
 * between them.
 */
using System.Text;

internal sealed class Base64Chunker
{
    private readonly string encoded;
    private int position;

    public Base64Chunker(byte[] bytesToEncode, int offset, int length)
    {
        encoded = System.Convert.ToBase64String(bytesToEncode, offset, length);
    }

    public string NextChunk()
    {
        int length = System.Math.Min(76, encoded.Length - position);
        string result = encoded.Substring(position, length);
        position += length;
        return result;
    }

    public bool IsExhausted()
    {
        return position >= encoded.Length;
    }

    public static string EncodeWrapped(byte[] bytesToEncode, string newLine)
    {
        //----String encode----
        Base64Chunker encoder = new Base64Chunker(bytesToEncode, 0, bytesToEncode.Length);

        //----Connect to string----
        System.Text.StringBuilder result = new System.Text.StringBuilder();
        while (true)
        {
            result.Append(encoder.NextChunk());
            // Testing before appending newLine keeps it off the end: 100 bytes encode to 136
            // characters, giving 76, newLine, 60; empty input yields an empty string.
            if (encoder.IsExhausted()) { break; }
            result.Append(newLine);
        }

        return result.ToString();
    }
}
