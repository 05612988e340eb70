/*
 * Abstract action whose Apply takes a target, an XmlDocument and a string value, and whose Matches
 * tests a writer.
 */
using System.Xml;

internal abstract class ActionBase
{
    public abstract void Apply(orw target, XmlDocument document, string value);
    public abstract bool Matches(IDocumentWriter2 writer);
    public abstract string GetName();
}
