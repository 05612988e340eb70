/*
 * Reads and writes a message set whose only content is one version-info child element.
 */
using Aspose.Finance.Ofx.Profile;
using System.Xml;

internal sealed class MessageSet : AbstractMessageSet
{
    private MessageSetVersionInfo versionInfo;

    public MessageSet()
    {
    }

    internal MessageSet(XmlNode node)
    {
        // Children are matched by LocalName, so namespace is ignored. If several children match,
        // the last one wins.
        foreach (XmlNode childNode in node.ChildNodes)
        {
            if (childNode.LocalName.Equals(StringTable2.fmp(1901562668)))
            {
                this.versionInfo = new MessageSetVersionInfo(childNode);
            }
        }
    }

    public MessageSetVersionInfo GetMessageHeader()
    {
        return this.versionInfo;
    }

    public void SetMessageHeader(MessageSetVersionInfo value)
    {
        this.versionInfo = value;
    }

    internal void WriteXml(XmlTextWriter writer, string elementName)
    {
        writer.WriteStartElement(elementName);
        // With no version info, the wrapper element is still written, just empty.
        if (this.versionInfo != null)
        {
            this.versionInfo.WriteXml(writer, StringTable2.fmp(1901562668));
        }
        writer.WriteEndElement();
    }
}
