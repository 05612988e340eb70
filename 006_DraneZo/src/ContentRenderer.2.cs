/*
 * Base for renderers that write one XML tag element through an rhv serializer. Subclasses do all
 * the work.
 */
using System.Xml;

internal abstract class ContentRenderer
{
	public abstract void Render(rhv serializer, XmlNode tagElement);
}
