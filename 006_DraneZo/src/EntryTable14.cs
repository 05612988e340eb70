/*
 * Builds an entry table from XML. It finds a resource entry from a path and fallback file names,
 * then opens its stream and loads it as an XML document. It keeps the first top-level node with
 * the expected name and parses each matching child into node metadata. It returns null when no
 * entry or no matching top-level node is found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

internal sealed class EntryTable14 {
    private XmlNodeMetadata[] _entries;

    internal XmlNodeMetadata[] Entries() => this._entries;

    internal void Entries(XmlNodeMetadata[] entries) { this._entries = entries; }

    internal static EntryTable14 Load(ArchiveWriter2 drawing, string resourcesPath, string[] filenames) {
		var entry = PdfHelpers.FindEntryWithFallback(drawing, resourcesPath, filenames);

		if (entry == null)
			return null;

        using (Stream stream = entry.OpenStream())
        {
	        return EntryTable14.Load(stream);
        }
	}

    internal static EntryTable14 Load(Stream stream) {
		var xmlDoc = new XmlDocument();
		xmlDoc.Load(stream);

        // Only the first matching top-level node is used, and any later match is ignored.
        foreach(XmlNode node in xmlDoc.ChildNodes)
        {
	        if (!node.LocalName.Equals(StringDecoder2.DecodeString(1580953071), StringComparison.OrdinalIgnoreCase))
		        continue;

	        var mc = EntryTable14.Load(node);

	        return mc;
        }

        return null;
    }

    internal static EntryTable14 Load(XmlNode node) {
		var group = new EntryTable14();

		EntryTable14.ParseEntries(node, group);

		return group;
	}

    private static void ParseEntries(XmlNode node, EntryTable14 group) {
		var entries = new List<XmlNodeMetadata>();

		foreach (XmlNode child in node.ChildNodes) {
			// Children with other names are skipped, so a parsed table can hold an empty array but
			// not a null one.
			if (!child.LocalName.Equals(StringDecoder2.DecodeString(1580953086), StringComparison.OrdinalIgnoreCase))
				continue;

			entries.Add(XmlNodeMetadata.Parse(child));
		}

		group.Entries(entries.ToArray());
	}
}
