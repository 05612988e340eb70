/*
 * Abstract formatter that writes a source into an XmlDocument under a name.
 */
using System.Xml;

internal abstract class ContentFormatter
{
    public abstract void Format(abl source, XmlDocument document, string name);

    public abstract bool CanFormat(IDocumentSession session);

    public abstract string GetFormatName();
}
