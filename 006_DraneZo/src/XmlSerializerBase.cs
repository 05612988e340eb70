/*
 * Abstract serializer that writes an item into an XML document under a name, checks whether it
 * accepts a loader, and exposes a key.
 */
using System.Xml;

internal abstract class XmlSerializerBase
{
	public abstract void Serialize(SerializableItem item, XmlDocument document, string name);

	public abstract bool Accepts(IResourceLoader2 loader);

	public abstract string GetKey();
}
