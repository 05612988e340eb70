/// <summary>
/// Abstract XML writer base in which WriteXml takes an hxb, an XmlDocument and a string, CanHandle
/// tests an IDocumentSettings2, and GetElementName returns a string.
/// </summary>
internal abstract class XmlSerializerBase
{
    public abstract void WriteXml(hxb p0, System.Xml.XmlDocument p1, string p2);

    public abstract bool CanHandle(IDocumentSettings2 p0);

    public abstract string GetElementName();
}
