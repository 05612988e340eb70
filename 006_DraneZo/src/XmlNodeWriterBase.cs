/// <summary>
/// Abstract writer that writes a source into a given XML node.
/// </summary>
internal abstract class XmlNodeWriterBase
{
	public abstract void Write(ekr source, System.Xml.XmlNode node);
}
