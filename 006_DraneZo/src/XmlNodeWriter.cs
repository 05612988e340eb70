/// <summary>
/// Base for writing one System.Xml XmlNode through a jny writer.
/// </summary>
internal abstract class XmlNodeWriter
{
    public abstract void WriteXml(jny writer, System.Xml.XmlNode node);
}
