/// <summary>
/// Base for processors that handle an XML node within a layout container.
/// </summary>
internal abstract class NodeProcessor
{
	public abstract void ProcessNode(LayoutContainer container, System.Xml.XmlNode node);
}
