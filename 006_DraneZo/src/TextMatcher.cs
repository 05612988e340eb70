/*
 * Stream matcher on zah that gathers the bytes it accepts into a string and treats braces as
 * nesting. Each added byte adjusts a depth counter on '{' and '}' and is appended as ASCII text.
 * The suffix check reports a match only at depth zero, so a suffix inside braces stays part of the
 * content. Finish stores the buffer in text. Reset clears text, buffer and depth before the base
 * reset.
 */
using System;
using System.Text;

internal sealed class TextMatcher : zah
{
    private string text;
    private StringBuilder buffer;
    private int depth = 0;

    public TextMatcher(zah nonRemovingStream, byte[] suffix)
    : base(nonRemovingStream, suffix)
    {
        glag(true);
        gkzm = new byte[][] { Encoding.ASCII.GetBytes(StringDecoder.cnxq(-1297770995)) };
        gkzl = new byte[][] { Encoding.ASCII.GetBytes(StringDecoder.cnxq(-1297771203)) };
        buffer = new StringBuilder();
    }

    public string GetText()
    {
        return text;
    }

    public void SetText(string value)
    {
        text = value;
    }

    public override void Reset()
    {
        text = null;
        buffer = new StringBuilder();
        depth = 0;
        base.Reset();
    }

    protected override byte[] __n94abe3408ae0ca9960bffa3e(int index, out int suffixBeginning)
    {
        suffixBeginning = -1;
        // Only the first suffix from gkzy() is tested.
        byte[] suffix = gkzy()[0];
        if (hlz.cgsk(gkzo, index, suffix))
        {
            // if { is occured inside, do not finish the buffered content of it.
            if (depth == 0)
            {
                suffixBeginning = index;
                return suffix;
            }
        }

        return null;
    }

    /// <summary>
    /// Adds a byte to the local buffer.
    /// </summary>
    /// <param name="index">Index of added byte in buffer.</param>
    protected override void __n763e26a90c6547ffe22daafe(int index)
    {
        if (gkzo[index] == (byte)'{')
        {
            depth++;
        }
        else if (gkzo[index] == (byte)'}')
        {
            // Depth is not clamped, so an unmatched '}' makes it negative, and no suffix is
            // reported until a later '{' brings it back to zero.
            depth--;
        }

        buffer.Append(System.Text.Encoding.ASCII.GetString(new byte[] { gkzo[index] }));
        base.__n763e26a90c6547ffe22daafe(index);
    }

    protected override void Finish()
    {
        text = buffer.ToString();
        base.Finish();
    }
}
