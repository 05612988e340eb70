/*
 * Holds one integer index that is parsed from token text and then used to move an output buffer
 * backward or forward.
 */
using System;

internal sealed class IndexedToken : AttributeBase
{
    private int index = -1;

    public IndexedToken()
    {
    }

    public override string GetTokenName()
    {
        return StringTable2.GetString2(2121771285);
    }

    public int GetIndex()
    {
        return index;
    }

    public void SetIndex(int value)
    {
        index = value;
    }

    public override int Parse(string text)
    {
        // Skips the first two characters and the last one, so a six-character text yields
        // characters 2 to 4. Any non-digit content makes int.Parse throw.
        index = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return 0;
    }

    public override void Dispatch(IOutputBuffer buffer)
    {
        // Index 0 rewinds and 1 advances. Any other value, including the unset -1, does nothing.
        if (index == 0)
        {
            buffer.Rewind();
            return;
        }
        if (index == 1)
        {
            buffer.Advance();
        }
    }

    public override string ToString()
    {
        return AttributeBase.Prefix + StringTable2.GetString2(2121771295).Replace(StringTable2.GetString2(2122302423), index.ToString());
    }
}
