/// <summary>
/// Abstract base whose ReadXml takes an ffz and an XmlNode.
/// </summary>
internal abstract class XmlReaderBase
{
    public abstract void ReadXml(ffz p0, System.Xml.XmlNode p1);
}
