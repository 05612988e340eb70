/*
 * Splits a byte buffer into tag chunks and turns each into an HtmlToken with a lowercased name, a
 * per-name counter and attribute pairs. ReadRawTag copies bytes up to the next byte 62, carrying
 * quoted values after byte 61 through intact, and decodes them with the given encoding. ReadTag
 * skips two kinds of chunk by recursion, treats a third prefix as a closing tag that lowers the
 * name's counter in path, and otherwise raises that counter and parses attributes. The counter
 * state in path persists across calls, so tokens must be read in order.
 */
using System;
using System.Collections;
using System.Text;
using System.Security;

internal sealed class TextTokenReader
{
    /// <summary>
    /// Tag name mapped to a running count: an opening tag adds one and a closing tag subtracts one.
    /// </summary>
    private readonly Hashtable path;

    private readonly byte[] htmlData;

    private int index;

    private int level;

    private Encoding encode = Encoding.UTF8;

    public TextTokenReader(byte[] htmlData, Encoding encode)
    {
        this.htmlData = htmlData;
        path = new Hashtable();
        level = 0;
        this.encode = encode;
    }

    public HtmlToken ReadTag()
    {
        string partString;
        HtmlToken token = new HtmlToken();
        if (index >= htmlData.Length)
        {
            // Null signals the end of the buffer to callers.
            return null;
        }
        partString = ReadRawTag();
        if (partString.StartsWith(StringTable.xjd(-301352252)))
        {
            // Skipped chunks recurse into the next read, so a long run of them nests as deep as
            // the run is long.
            return ReadTag();
        }
        if (partString.StartsWith(StringTable.xjd(-301352397)))
        {
            return ReadTag();
        }
        int nx;
        if (partString.StartsWith(StringTable.xjd(-301352406)))
        {
            // The first and last characters are cut before trimming, and the key below drops one
            // more leading character.
            token.bqis = partString.Substring(1, partString.Length - 2).Trim().ToLower();
            level--;
            object on = this.path[token.bqis.Substring(1)];
            if (on != null)
            {
                nx = (int)on;
                nx--;
            }
            else
            {
                // A closing tag for a name never opened records 0 rather than a negative count.
                nx = 0;
            }
            this.path[token.bqis.Substring(1)] = nx;
            token.bqit = nx;
            return token;
        }
        token.bqis = partString.Substring(1, partString.Length - 2).Trim().ToLower();
        int nameEnd = token.bqis.IndexOf(StringTable.xjd(-301352415));
        // The name is cut at the separator only when it appears after the first character.
        if (nameEnd > 0)
        {
            token.bqis = token.bqis.Substring(0, nameEnd);
        }
        object py = this.path[token.bqis];
        if (py != null)
        {
            nx = (int)py;
            nx++;
        }
        else
        {
            // Two opening tags of the same name give counts 1 then 2, and a closing tag after them
            // gives 1.
            nx = 1;
        }

        this.path[token.bqis] = nx;
        token.bqit = nx;
        partString = partString.Substring(1);
        int ay = partString.IndexOf(StringTable.xjd(-301352415));
        if (ay > 0)
        {
            token.bqis = partString.Substring(0, ay).ToLower();
            partString = partString.Substring(ay + 1);
            int al = partString.IndexOf(StringTable.xjd(-301352423));
            // Each pass takes the key before the marker and the value between the marker and the
            // closing delimiter; the loop ends when no marker follows, a marker sits at position
            // 0, or no closing delimiter is found.
            while (al > 0)
            {
                string q = partString.Substring(0, al).Trim();
                int lv = partString.IndexOf(StringTable.xjd(-301352431), 
                    al + 3);
                if (lv < 0)
                {
                    break;
                }
                string mh = partString.Substring(al + 2,
                    lv - al - 2);
                token.bqiu[q.ToLower()] = mh;
                partString = partString.Substring(lv + 2).Trim();
                al = partString.IndexOf(StringTable.xjd(-301352423));
            }
        }
        return token;
    }

    public bool HasMore()
    {
        return index < htmlData.Length;
    }

    private string ReadRawTag()
    {
        SkipWhitespace();
        BlockVisitor buffer = new BlockVisitor();
        PeekByte();
        // The first byte is copied without a check, so it is kept even if it is byte 62.
        buffer.aaoe(htmlData[index++]);
        while (HasMore() && PeekByte() != 62)
        {
            // After byte 61 the next non-space byte and everything up to byte 34 are copied, so a
            // byte 62 inside that stretch does not end the chunk.
            if (PeekByte() == 61)
            {
                buffer.aaoe(htmlData[index++]);
                SkipWhitespace();
                buffer.aaoe(htmlData[index++]);
                while (HasMore() && PeekByte() != 34)
                {
                    buffer.aaoe(htmlData[index++]);
                }
                if (HasMore())
                {
                    buffer.aaoe(htmlData[index++]);
                }
            }
            else
            {
                buffer.aaoe(htmlData[index++]);
            }
        }

        // The terminating byte is kept when present; at the end of the buffer the chunk ends
        // without it.
        if (HasMore())
        {
            buffer.aaoe(htmlData[index++]);
        }
        SkipWhitespace();
        return encode.GetString(buffer.aaoj(), 0, buffer.aaod());
    }
    
    private byte PeekByte()
    {
        return htmlData[index];
    }

    private void SkipWhitespace()
    {
        // Each byte is cast directly to a char, so the test works byte by byte, not on decoded
        // characters.
        while (HasMore() && char.IsWhiteSpace((char)PeekByte()))
        {
            index++;
        }
    }
}
