/*
 * Loads a calculation linkbase through the LinkbaseLoader base and gives the parsed XmlDocument to
 * its CalculationLinkbaseRef at construction. LoadCalculationLinks then resolves references
 * against the schema refs. After that it wraps each root child whose local name matches one
 * string-table name as a CalculationLink. Nothing is loaded when the base produced no root node.
 */
using System;
using System.Xml;
using Aspose.Finance.Xbrl;

internal sealed class CalculationLinkbaseLoader : LinkbaseLoader
{
    private CalculationLinkbaseRef linkbaseRef;

    internal CalculationLinkbaseLoader(CalculationLinkbaseRef linkbaseRef, string path) : base(path)
    {
        this.linkbaseRef = linkbaseRef;
        this.linkbaseRef.SetXmlDocument(this.document);
    }

    internal void LoadCalculationLinks(SchemaRefCollection schemaRefs)
    {
        if (this.rootNode != null)
        {
            this.LoadReferences(this.linkbaseRef, schemaRefs);
            foreach (XmlNode node in this.rootNode.ChildNodes)
            {
                if (node.LocalName.Equals(StringTable2.fmp(1901462966)))
                {
                    this.linkbaseRef.Links.Add(new CalculationLink(node));
                }
            }
        }
    }
}
