/*
 * Abstract writer that declares writing an annotation into an XmlDocument with an author, matching
 * a visitor, and reporting a name.
 */
using System.Xml;

internal abstract class ObjectWriter
{
    public abstract void WriteXml(arb annotation, XmlDocument root, string docAuthor);

    public abstract bool Matches(IVisitor2 visitor);

    public abstract string GetName();
}
