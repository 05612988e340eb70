/// <summary>
/// Clones and merges IXmpNode instances and maps an XmlNode to an XmpFieldType.
/// </summary>
interface IXmpNode
{
    
    IXmpNode Clone();
    
    IXmpNode Merge(IXmpNode p0);
    
    DraneZo.XmpFieldType ParseFieldType(System.Xml.XmlNode p0);
}
