/*
 * Wraps a LinkbaseLoader created for a path and fills a DefinitionLinkbaseRef from what it loaded.
 * The constructor hands the loaded document to the reference. LoadDefinitions then loads
 * references before turning matching child elements into DefinitionLink entries.
 */
using Aspose.Finance.Xbrl;
using System;

internal sealed class DefinitionLinkWrapper : LinkbaseLoader
{
    internal DefinitionLinkWrapper(DefinitionLinkbaseRef linkbaseRef, string path) : base(path)
    {
        this.linkbaseRef = linkbaseRef;
        this.linkbaseRef.SetXmlDocument(document);
    }

    internal void LoadDefinitions(SchemaRefCollection schemaRefs)
    {
        if (rootNode != null)
        {
            LoadReferences(linkbaseRef, schemaRefs);
            // Only direct children of the root with the expected local name are added, in document
            // order; nothing happens when there is no root node.
            foreach (System.Xml.XmlNode xmlNode in rootNode.ChildNodes)
            {
                if (xmlNode.LocalName.Equals(StringTable2.fmp(1901462956)))
                {
                    linkbaseRef.Links.Add(new DefinitionLink(xmlNode));
                }
            }
        }
    }

    private DefinitionLinkbaseRef linkbaseRef;
}
