/// <summary>
/// Holds a message-set version's enabled flag and identifier list. It reads them from the child
/// elements of an XML node and writes them back under a caller-chosen element name, after the base
/// content.
/// </summary>
internal sealed class MessageSetVersionInfo : Aspose.Finance.Ofx.Profile.AbstractMessageSetVersion
{
private bool enabled;
private System.Collections.Generic.List<string> identifiers;
/// <summary>
/// Constructor
/// </summary>
public MessageSetVersionInfo()
{
}
/// <summary>
/// Constructor
/// </summary>
internal MessageSetVersionInfo(System.Xml.XmlNode node) : base(node)
{
// Only direct children are read; each identifier child adds another list entry, while a repeated
// enabled child overwrites the flag.
foreach (System.Xml.XmlNode n in node.ChildNodes)
{
if (n.LocalName.Equals(StringTable2.GetString(1901562562)))
{
enabled = InvariantFormatter.ParseBoolean(n.InnerText);
}
else if (n.LocalName.Equals(StringTable2.GetString(1901562612)))
{
GetIdentifiers().Add(n.InnerText);
}
}
}
public bool IsEnabled()
{
return enabled;
}
public void SetEnabled(bool value)
{
enabled = value;
}
public System.Collections.Generic.List<string> GetIdentifiers()
{
// Created on first access, so callers can add items without a null check.
if (identifiers == null)
{
identifiers = new System.Collections.Generic.List<string>();
}
return identifiers;
}
public void SetIdentifiers(System.Collections.Generic.List<string> value)
{
identifiers = value;
}
internal void WriteXml(System.Xml.XmlTextWriter writer, string messageSetName)
{
writer.WriteStartElement(messageSetName);
WriteCore(writer);
writer.WriteElementString(StringTable2.GetString(1901562562), InvariantFormatter.ToInvariantString(enabled));
// No identifier elements are written when the list is null or empty, while the enabled element is
// always written.
if (identifiers != null && identifiers.Count > 0)
{
foreach (string msgClass in identifiers)
{
writer.WriteElementString(StringTable2.GetString(1901562612), msgClass);
}
}
writer.WriteEndElement();
}
}
