/*
 * Serves a fixed string as a text source that reports a given encoding. NUL characters are
 * replaced with U+FFFD at construction, so every index, length, copy and segment reflects the
 * replaced text. Segments are cut with Substring.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class EncodedTextSource : TextSourceBase
{
    private readonly System.Text.Encoding encoding;
    private readonly string text;

    public EncodedTextSource(string text, System.Text.Encoding encoding)
    {
        // Replacing one char with another keeps the length unchanged, so indices still line up
        // with the caller's original string.
        this.text = text.Replace('\0', '\uFFFD');
        this.encoding = encoding;
    }

    public override System.Text.Encoding Encoding
    {
        get { return encoding; }
    }

    public override int Length
    {
        get { return text.Length; }
    }

    [IndexerName("hliw")]
    public override char this[int index]
    {
        get { return text[index]; }
    }

    public override void CopyTo(int sourceIndex, char[] destination, int destinationIndex, int count)
    {
        text.CopyTo(sourceIndex, destination, destinationIndex, count);
    }

    public override string GetSegment(Segment2 segment)
    {
        if (segment.avel() > text.Length)
        {
            throw new ArgumentOutOfRangeException(StringTable.bcuv(516347579));
        }
        // When avej() is 0 and avem() equals Length, the stored string itself is returned and no
        // copy is allocated.
        if (segment.avej() == 0 && segment.avem() == Length)
        {
            return text;
        }
        return text.Substring(segment.avej(), segment.avem());
    }
}
