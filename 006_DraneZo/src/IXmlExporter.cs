/*
 * Base for metadata writers that write into an XML document for a given version, check whether
 * they support a session, and name a schema.
 */
using System.Xml;

#region Validation

abstract class IXmlExporter
{
    public abstract void WriteXml(ixs logger, XmlDocument metadataDocument, string metadataVersion);

    public abstract bool CanHandle(IEditSession session);

    public abstract string GetSchema();
}
#endregion
