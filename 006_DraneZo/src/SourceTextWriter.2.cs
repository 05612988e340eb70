/*
 * Turns a node list into source text framed by prefix and suffix, and can also produce a compact
 * single string. Write emits the prefix, the child nodes from bhbw() and then the suffix.
 * ToMinifiedString renders only the children, then strips whitespace.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ConfigAttribute(ElementFlags.Default)]
internal sealed class SourceTextWriter : List2
{
    private readonly qrt suffix;
    private readonly qrt prefix;

    private SourceTextWriter(Context4 context, qrt prefix, qrt suffix) : base(context)
    {
        this.prefix = prefix;
        this.suffix = suffix;
    }

    [SpecialName]
    internal override string GetName()
    {
        return StringTable2.GetString2(2121832850);
    }

    internal static SourceTextWriter Create(Context4 context, qrt prefix, qrt suffix)
    {
        return new SourceTextWriter(context, prefix, suffix);
    }

    public override void Accept(Visitor4 visitor)
    {
        visitor.__n39e2283a163aed4e98d2f96d(this);
    }

    protected override void Write(twh writer)
    {
        prefix.__n332900c3b6236c7813dd5f04(writer);
        bhbw().__n332900c3b6236c7813dd5f04(writer);
        suffix.__n332900c3b6236c7813dd5f04(writer);
    }

    public string ToMinifiedString()
    {
        string text = string.Empty;
        using (StringWriter writer = new StringWriter())
        {
            foreach (Node node in bhbw())
            {
                cqk token = node as cqk;
                // A token whose fcht text matches one string-table entry, and only when bhbp() is
                // an IElementA, is written as its bhbx part, the token text, then its bhby part,
                // in place of its normal output.
                if (token != null && token.fcht() == StringTable2.GetString2(2122161033) && bhbp() != null && bhbp() is IElementA)
                {
                    node.bhbx().__n332900c3b6236c7813dd5f04(writer);
                    writer.Write(token.fcht());
                    node.bhby().__n332900c3b6236c7813dd5f04(writer);
                    continue;
                }
                node.__n332900c3b6236c7813dd5f04((TextWriter)writer);
            }
            text = writer.ToString();
        }

        using (StringReader reader = new StringReader(text))
        using (StringWriter output = new StringWriter())
        {
            int ch;
            // The first line, up to and including its first newline (code 10), is copied
            // unchanged.
            while ((ch = reader.Read()) != -1)
            {
                output.Write(Convert.ToChar(ch));
                if (ch == 10)
                {
                    break;
                }
            }

            // After the first line, whitespace at the start of each line is dropped. atLineStart
            // turns false on the first written non-whitespace char and true again only after a
            // written newline, so blank lines vanish too: "a\n  b\n\n c" becomes "a\nb\nc".
            bool atLineStart = true;
            while ((ch = reader.Read()) != -1)
            {
                if (!atLineStart || !char.IsWhiteSpace(Convert.ToChar(ch)))
                {
                    output.Write(Convert.ToChar(ch));
                    atLineStart = ch == 10;
                }
            }
            text = output.ToString();
        }

        // Three string-table substrings are each replaced by a single space.
        text = text.Replace(StringTable2.GetString2(2122252492), " ").Replace(StringTable2.GetString2(2122307279), " ").Replace(StringTable2.GetString2(2122307293), " ");
        if (!StringChecks.gnvh(text))
        {
            int length = text.Length;
            // When gnvh is false and the text both starts and ends with a space, one char is cut
            // from each end. A lone " " becomes empty, because Math.Max turns the length -1 into
            // 0.
            if (text[0] == text[length < 1 ? 0 : length - 1] && text[0] == ' ')
            {
                text = text.Substring(1, Math.Max(0, length - 2));
            }
        }
        text = Builder.bhcs(text);
        return text;
    }
}
