/*
 * Encodes the bytes as Base64 once, in the constructor, and hands the text out in pieces of at
 * most 76 characters. ToBase64Lines joins those pieces with a separator chosen by the caller,
 * using a pooled StringBuilder that it returns to the pool afterwards.
 */
using System;
using System.Text;

internal sealed class Base64Chunker
{
    private readonly string text;
    private int position;
    public Base64Chunker(byte[] bytes, int offset, int length)
    {
        this.text = System.Convert.ToBase64String(bytes, offset, length);
    }
    public string NextChunk()
    {
        // For 100 bytes the text is 136 characters, so the chunks are 76 and then 60 characters,
        // with one separator between them.
        int length = System.Math.Min(76, text.Length - position);
        string chunk = text.Substring(position, length);
        position += length;
        return chunk;
    }
    internal bool IsAtEnd()
    {
        return position >= text.Length;
    }
    public static string ToBase64Lines(byte[] bytes, string separator)
    {
        Base64Chunker chunker = new Base64Chunker(bytes, 0, bytes.Length);
        System.Text.StringBuilder builder = StringBuilderPool.funb();
        while (true)
        {
            builder.Append(chunker.NextChunk());
            // The end check comes after appending, so empty input yields one empty chunk and no
            // separator.
            if (chunker.IsAtEnd()) {
                break;
            }

            builder.Append(separator);
        }

        string result = builder.ToString();
        StringBuilderPool.func(builder);
        return result;
    }
}
