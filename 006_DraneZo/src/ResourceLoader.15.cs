/*
 * Loader that checks whether a session can be loaded, loads into an XmlDocument, and reports a
 * resource name.
 */
using System.Xml;

internal abstract class ResourceLoader
{
    public abstract void Load(rhx p0, XmlDocument p1, string p2);

    public abstract bool CanLoad(IDocumentSession p0);

    public abstract string GetResourceName();
}
