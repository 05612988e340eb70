/*
 * Recognises three decoded control words and turns one at position j into horizontal spacing on
 * the layout cursor. The first word adds one font size, the second adds two, and any other word
 * adds half; with size 12 these come to 12, 24 or 6. The method returns a single placeholder item.
 */
using System.Collections.Generic;

internal sealed class Matcher : ContentProcessor4
{
    public override bool __n5591abeb6e3a0bf1cee72ce0()
    {
        return false;
    }

    public override bool IsMatch(string identifier)
    {
        if (StringDecoder2.GetString(1579458622).Equals(identifier))
        {
            return true;
        }
        if (StringDecoder2.GetString(1579458610).Equals(identifier))
        {
            return true;
        }
        return StringDecoder2.GetString(1579458753).Equals(identifier);
    }

    public override List<ParseResult> BuildItems(string buff, FontDescriptor format, TextLayoutEngine.LayoutCursor flag, int j)
    {
        // Reads the control word that starts at j; everything later depends on its length.
        string text = RtfParser.ReadControlWord(buff.Substring(j));
        if (StringDecoder2.GetString(1579458622).Equals(text))
        {
            flag.offsetX += format.GetFontSize();
        }
        else if (StringDecoder2.GetString(1579458610).Equals(text))
        {
            flag.offsetX += 2f * format.GetFontSize();
        }
        else
        {
            flag.offsetX += format.GetFontSize() / 2f;
        }
        // With a word of length 5 and j = 10, j becomes 14, the index of the word's last
        // character, and that value is stored in currentDepth.
        j += text.Length - 1;
        currentDepth = j;
        return new List<ParseResult>
        {
            new Node9(null)
        };
    }
}
