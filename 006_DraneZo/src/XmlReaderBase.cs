/// <summary>
/// Abstract base with one ReadXml method taking an rrw and an XmlNode.
/// </summary>
internal abstract class XmlReaderBase
{
    public abstract void ReadXml(rrw p0, System.Xml.XmlNode p1);
}
