/*
 * Abstract processor that applies a ResourceItem against an XmlNode in Process.
 */
using System.Xml;

internal abstract class NodeProcessor
{
    public abstract void Process(ResourceItem item, XmlNode node);
}
