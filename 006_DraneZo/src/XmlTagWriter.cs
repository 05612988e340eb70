/*
 * Writes tags and text as plain markup: a start tag is '<', an optional prefix with separator, the
 * local name and '>', and an end tag is the same with '/' after '<'.
 */
using System.Text;

internal sealed class XmlTagWriter : TagWriterBase
{
    protected override void WriteStartTag(ITag tag)
    {
        this.GetWriter().Write('<');
        string prefix = ((IPrefixedTag)tag).GetPrefix();
        // The prefix is written only when it is non-null and differs from one pooled value;
        // otherwise only the local name appears.
        if (prefix != null && prefix != StringPool.Get(-969284973))
        {
            this.GetWriter().Write(prefix);
            this.GetWriter().Write(StringPool.Get(-969088329));
        }
        this.GetWriter().Write(tag.GetLocalName());
        this.GetWriter().Write('>');
    }

    protected override void WriteEndTag(ITag tag)
    {
        this.GetWriter().Write('<');
        this.GetWriter().Write('/');
        string prefix = ((IPrefixedTag)tag).GetPrefix();
        if (prefix != null && prefix != StringPool.Get(-969284973))
        {
            this.GetWriter().Write(prefix);
            this.GetWriter().Write(StringPool.Get(-969088329));
        }
        this.GetWriter().Write(tag.GetLocalName());
        this.GetWriter().Write('>');
    }

    protected override void WriteText(TextNode node)
    {
        // The full text is taken as a subsequence, rewound to position 0, copied character by
        // character into a builder sized to its length, then written in one call.
        CharSequence chars = node.Text.SubSequence(0, node.Text.GetLength());
        chars.SetPosition(0);
        StringBuilder builder = new StringBuilder(chars.GetLength());
        for (int count = chars.GetLength(), i = 0; i < count; i++)
            builder.Append(chars.CharAt(i));
        this.GetWriter().Write(builder.ToString());
    }

    protected override void WriteText(string text)
    {
        this.GetWriter().Write(text);
    }
}
