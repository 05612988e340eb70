/*
 * Exposes a fixed string, tagged with an Encoding, as a character sequence whose length, indexer
 * and copy read that string directly.
 */
using System;
using System.Text;

internal sealed class EncodedText : CharSequenceBase {
    private readonly Encoding encoding;

    private readonly string text;

    public EncodedText(string value, Encoding encoding) {
        // Each NUL becomes U+FFFD, one char for one char, so Length still equals the input length
        // but the stored text never contains '\0'.
        text = value.Replace('\0', '\uFFFD');
        this.encoding = encoding;
    }

    public override Encoding Encoding {
        get { return encoding; }
    }

    public override int Length {
        get { return text.Length; }
    }

    public override char this[int index] {
        get { return text[index]; }
    }

    public override void CopyTo(int sourceIndex, char[] destination, int destinationIndex, int count) {
        text.CopyTo(sourceIndex, destination, destinationIndex, count);
    }

    public override string GetText(SegmentRange range) {
        int end = range.GetEnd();
        if (end > text.Length) {
            throw new ArgumentOutOfRangeException(StringTable2.GetString2(-1499744582));
        }
        // A range covering the whole text returns the stored string without copying; with 10
        // chars, start 2 and length 3 instead yields a new 3-char substring.
        if (range.GetStart() == 0 && range.GetLength() == Length) {
            return text;
        }
        return text.Substring(range.GetStart(), range.GetLength());
    }
}
