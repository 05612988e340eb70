/// <summary>
/// Abstract base requiring one Serialize method that takes an oyq and an XmlNode.
/// </summary>
internal abstract class ElementSerializer
{
    public abstract void Serialize(oyq p0, System.Xml.XmlNode p1);
}
