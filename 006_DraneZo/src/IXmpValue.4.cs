/// <summary>
/// Clone and Merge each return an IXmpValue, and ParseFieldType reads an XmpFieldType from an
/// XmlNode.
/// </summary>
internal interface IXmpValue
{
    IXmpValue Clone();

    IXmpValue Merge(IXmpValue p0);

    DraneZo.XmpFieldType ParseFieldType(System.Xml.XmlNode p0);
}
