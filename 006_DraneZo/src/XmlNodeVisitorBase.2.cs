/// <summary>
/// Abstract visitor that takes an srn and a System.Xml.XmlNode.
/// </summary>
internal abstract class XmlNodeVisitorBase
{
    public abstract void Visit(srn p0, global::System.Xml.XmlNode p1);
}
