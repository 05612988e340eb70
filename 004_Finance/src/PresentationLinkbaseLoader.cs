/*
 * Loads a presentation linkbase through the base loader and hands the loaded document to the given
 * reference. LoadLinks then loads references and wraps each root child whose local name matches a
 * fixed table string in a PresentationLink added to the reference's Links.
 */
using System;
using System.Xml;

internal sealed class PresentationLinkbaseLoader : LinkbaseLoader {
	private Aspose.Finance.Xbrl.PresentationLinkbaseRef linkbaseRef;

	internal PresentationLinkbaseLoader(Aspose.Finance.Xbrl.PresentationLinkbaseRef reference, string path)
		: base(path)
	{
		linkbaseRef = reference;
		linkbaseRef.SetXmlDocument(document);
	}

	internal void LoadLinks(Aspose.Finance.Xbrl.SchemaRefCollection schemaRefs)
	{
		// With no root node, neither references nor links are loaded.
		if (rootNode == null) {
			return;
		}
		LoadReferences(linkbaseRef, schemaRefs);
		foreach (XmlNode childNode in rootNode.ChildNodes) {
			if (childNode.LocalName.Equals(StringTable2.GetString(1901462890))) {
				linkbaseRef.Links.Add(new Aspose.Finance.Xbrl.PresentationLink(childNode));
			}
		}
	}
}
