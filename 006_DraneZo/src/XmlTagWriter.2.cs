/*
 * Writes XML-style opening and closing tags and text to the writer returned by ecuz. Tags print an
 * optional prefix and a table-string separator before the node name. Rich text is copied character
 * by character from a buffer.
 */
using System.Text;

internal sealed class XmlTagWriter : TextWriterBase
{
    // Methods
    public XmlTagWriter()
    {
    }

    protected override void WriteOpenTag(XmlNode node)
    {
        this.ecuz().Write('<');
        string prefix = ((TagNode)node).aato();
        // The prefix is written only when it is non-null and differs from a table string.
        // Otherwise the bare name from aael follows the angle bracket.
        if (prefix != null && prefix != StringTable.zlf(-880829848))
        {
            this.ecuz().Write(prefix);
            this.ecuz().Write(StringTable.zlf(-881146531));
        }
        this.ecuz().Write(node.aael());
        this.ecuz().Write('>');
    }

    protected override void WriteCloseTag(XmlNode node)
    {
        this.ecuz().Write('<');
        this.ecuz().Write('/');
        string prefix = ((TagNode)node).aato();
        if (prefix != null && prefix != StringTable.zlf(-880829848))
        {
            this.ecuz().Write(prefix);
            this.ecuz().Write(StringTable.zlf(-881146531));
        }
        this.ecuz().Write(node.aael());
        this.ecuz().Write('>');
    }

    protected override void WriteRichText(TextRun run)
    {
        // dnpi takes the range from 0 to aygp's count of the run's content. dnpa(0) is then called
        // on the returned buffer before its characters are appended to a StringBuilder sized to
        // that count.
        TextBuffer buffer = run.cybo.dnpi(0, run.cybo.aygp());
        buffer.dnpa(0);
        StringBuilder builder = new StringBuilder(buffer.aygp());
        for (int count = buffer.aygp(), index = 0; index < count; index++)
        {
            builder.Append(buffer.dnpe(index));
        }
        this.ecuz().Write(builder.ToString());
    }

    protected override void WriteString(string text)
    {
        this.ecuz().Write(text);
    }

}
