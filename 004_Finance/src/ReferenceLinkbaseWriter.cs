/*
 * Loads a reference linkbase file through the base loader and fills a ReferenceLinkbaseRef with
 * its links.
 */
using System;
using Aspose.Finance.Xbrl;

internal sealed class ReferenceLinkbaseWriter : LinkbaseLoader
{
	private ReferenceLinkbaseRef linkbaseRef;

	internal ReferenceLinkbaseWriter(ReferenceLinkbaseRef referenceLinkbaseRef, string path)
		: base(path)
	{
		linkbaseRef = referenceLinkbaseRef;
		linkbaseRef.SetXmlDocument(document);
	}

	internal void AddReferenceLinks(SchemaRefCollection schemaRefs)
	{
		// Nothing happens when the loader produced no root node; otherwise references load first,
		// then each matching child of the root becomes a ReferenceLink.
		if (rootNode != null)
		{
			LoadReferences(linkbaseRef, schemaRefs);
			foreach (System.Xml.XmlNode xmlNode in rootNode.ChildNodes)
			{
				if (xmlNode.LocalName.Equals(StringTable2.fmp(1901462787)))
				{
					linkbaseRef.Links.Add(new ReferenceLink(xmlNode));
				}
			}
		}
	}
}
