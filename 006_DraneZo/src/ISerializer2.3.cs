/// <summary>
/// Abstract handler that receives a serialization context and an XmlNode.
/// </summary>
internal abstract class ISerializer2
{
    public abstract void Handle(SerializationContext context, System.Xml.XmlNode node);
}
