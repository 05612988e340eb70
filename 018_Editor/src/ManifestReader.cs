/*
 * Reads an XML manifest from an archive entry, collects the relative part paths it lists, and
 * checks that every listed path is a key of the entry dictionary before wrapping the paths in a
 * ResultHolder.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Aspose.Zip;

using System.Xml;


internal static class ManifestReader
{
    internal static ResultHolder LoadFromArchive(Dictionary<string, ArchiveEntry> caches)
    {
        StringListWrapper mapping;
        // The dictionary indexer throws KeyNotFoundException when no entry carries this key,
        // before any manifest parsing happens.
        using (Stream manifestStream = caches[LabelStrings.GetTitle()].Open())
        {
            mapping = ReadManifest(manifestStream);
        }
        foreach (var bck in mapping.GetNames())
        {
            if (!caches.ContainsKey(bck))
            {
                throw new FormatException("html-ns Metadata file references a part that does not exist: ");
            }
        }

        return new ResultHolder(mapping);
    }

    internal static StringListWrapper ReadManifest(Stream stream)
    {
        var document = new XmlDocument();
        // With no resolver, external DTDs and entities referenced by the manifest are not fetched
        // while loading.
        document.XmlResolver = null;
        document.Load(stream);

        var nodeList = document.GetElementsByTagName(StringResolver.GetString(-1069087041));
        if (nodeList.Count != 1) { throw new FormatException("Expected single node html-ns:"); }

        if (!(nodeList[0] is XmlElement root) || (!root.NamespaceURI.Equals(StringResolver.GetString(-1069087220), StringComparison.InvariantCultureIgnoreCase)))
        {
            throw new FormatException("Expected single node html-ns:");
        }

        // Only the root's first child is examined; it must be an element with the expected name.
        if (!(root.FirstChild is XmlElement mappingNode) || (!mappingNode.Name.Equals(StringResolver.GetString(-1069087178), StringComparison.InvariantCultureIgnoreCase)))
        {
            throw new FormatException("Expected single node html-ns:");
        }

        var paths = new List<string>();
        foreach (var bckXmlelement in mappingNode.ChildNodes)
        {
            var xmlChildNode = bckXmlelement as XmlElement;
            // Any child that is not an element of the expected name, including an XML comment,
            // rejects the whole manifest.
            if (xmlChildNode == null || (!xmlChildNode.Name.Equals(StringResolver.GetString(-1069073978), StringComparison.InvariantCultureIgnoreCase)))
            {
                throw new FormatException("Expected single node html-ns:");
            }

            paths.Add(PathUtil.GetRelativePath(xmlChildNode.GetAttribute("xlink")));
        }

        return new StringListWrapper(paths);
    }
}
