/*
 * Models an XML declaration node that keeps version, encoding and standalone strings. It writes
 * them as a processing instruction whose text is built in GetInnerText. SetText ignores its input,
 * so only the constructor sets the content.
 */
using System.Diagnostics;
using System.Text;

internal sealed class XmlElementNode : TreeNode2
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly string encoding;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly string standalone;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly string version;
    public XmlElementNode(string version, string encoding, string standalone, TreeNode2 parent) : base(parent, XmlNodeType.Xml)
    {
        this.version = version;
        this.encoding = encoding;
        this.standalone = standalone;
    }

    public override string GetQualifiedName()
    {
        return StringTable.GetString2(-231414481);
    }

    public override string GetInnerText()
    {
        System.Text.StringBuilder text = new System.Text.StringBuilder(StringTable.GetString2(-231305190) + version + StringTable.GetString2(-231433990));
        // Encoding must not be null, and an empty string leaves it out. Standalone may be null or
        // empty, and either case omits it.
        if (encoding.Length > 0 )
        {
            text.Append(StringTable.GetString2(-231304982));
            text.Append(encoding);
            text.Append('"');
        }

        if (standalone != null && standalone.Length > 0)
        {
            text.Append(StringTable.GetString2(-231304972));
            text.Append(standalone);
            text.Append('"');
        }

        return text.ToString();
    }

    public override void SetText(string value)
    {
    }

    public override void WriteContent(XmlStreamWriter writer)
    {
        writer.WriteProcessingInstruction(GetQualifiedName(), GetInnerText());
    }

    /// <summary>
    /// deep is ignored, and the copy gets the same parent and strings.
    /// </summary>
    public override TreeNode2 CloneNode(bool deep)
    {
        XmlElementNode copy = new XmlElementNode(version, encoding, standalone, Parent);
        return copy;
    }
}
