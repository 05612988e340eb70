/*
 * Holds a manifest read from XML. Load locates the root element, ReadChildren sorts its child
 * elements into five arrays by local name, and ReadAttributes takes the name attribute. Three
 * lookup tables keyed by uint are built from the groups, sections and blocks arrays the first time
 * they are requested, then cached in fields. The setters do not clear those caches, so an array
 * replaced after its table is built is not reflected in the table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

internal sealed class Manifest {
    private ElementList8[] classes;
    private XmlElementSet[] enums;
    private ChildNodeCollection[] groups;
    private ItemListReader[] blocks;
    private SectionInfo[] sections;

    private string name;

    private Dictionary<uint, XmlLoader> membersById;
    private Dictionary<uint, XmlElementReader> blocksById;
    private Dictionary<uint, XmlEntryMetadata> eventsById;

    internal ElementList8[] GetClasses() {
        return classes;
    }

    internal void SetClasses(ElementList8[] a) {
        classes = a;
    }

    internal XmlElementSet[] GetEnums() {
        return enums;
    }

    internal void SetEnums(XmlElementSet[] a) {
        enums = a;
    }

    internal ChildNodeCollection[] GetGroups() {
        return groups;
    }

    internal void SetGroups(ChildNodeCollection[] a) {
        groups = a;
    }

    internal ItemListReader[] GetBlocks() {
        return blocks;
    }

    internal void SetBlocks(ItemListReader[] a) {
        blocks = a;
    }

    internal SectionInfo[] GetSections() {
        return sections;
    }

    internal void SetSections(SectionInfo[] a) {
        sections = a;
    }

    internal string GetName() {
        return name;
    }

    internal void SetName(string a) {
        name = a;
    }

    internal Dictionary<uint, XmlLoader> GetMembersById() {

        if (membersById != null) {
            return membersById;
        }

        membersById = new Dictionary<uint, XmlLoader>();

        if (GetGroups() != null) {

            foreach (var a in GetGroups()) {
                foreach (var b in a.GetNodes()) {
                    // This uses indexer assignment rather than Add, so a repeated identifier keeps
                    // the node seen last instead of throwing; for two nodes with identifier 7, the
                    // second one wins.
                    membersById[b.GetIdentifier()] = b;
                }
            }
        }

        return membersById;
    }

    /// <summary>
    /// Returns null for an unknown identifier; the first call also builds the table.
    /// </summary>
    internal XmlLoader FindMember(uint a) {

        if (GetMembersById().TryGetValue(a, out XmlLoader b)) {
            return b;
        }

        return null;
    }

    internal Dictionary<uint, XmlElementReader> GetBlocksById() {

        if (blocksById != null) {
            return blocksById;
        }

        blocksById = new Dictionary<uint, XmlElementReader>();

        if (GetSections() != null) {

            foreach (var a in GetSections()) {
                foreach (var b in a.GetNodes()) {
                    blocksById[b.GetIndex()] = b;
                }
            }
        }

        return blocksById;
    }

    internal XmlElementReader FindBlock(uint a) {

        if (GetBlocksById().TryGetValue(a, out XmlElementReader b)) {
            return b;
        }

        return null;
    }

    internal Dictionary<uint, XmlEntryMetadata> GetEventsById() {

        if (eventsById != null) {
            return eventsById;
        }

        eventsById = new Dictionary<uint, XmlEntryMetadata>();

        if (GetBlocks() != null) {

            foreach (var a in GetBlocks()) {
                foreach (var b in a.GetItems()) {
                    // Events are keyed by each item's GetFlags value, so items that share a value
                    // collapse to the last one.
                    eventsById[b.GetFlags()] = b;
                }
            }
        }

        return eventsById;
    }

    internal static Manifest Load(ArchiveWriter2 a, string b, string[] c) {

        var entry = PdfHelpers.FindEntryWithFallback(a, b, c);

        // When no entry is found the result is null; otherwise the using block disposes the stream
        // once parsing ends, even if parsing throws.
        if (entry == null) {
            return null;
        }

        using (var d = entry.OpenStream()) {

            var e = Load(d);
            return e;
        }
    }

    internal static Manifest Load(Stream a) {

        var b = new XmlDocument();
        // The whole stream is parsed into memory before any node is examined; malformed XML makes
        // Load throw XmlException.
        b.Load(a);

        // Only top-level nodes are checked, case-insensitively, and the first match is parsed; a
        // document with no match returns null.
        foreach (XmlNode c in b.ChildNodes) {

            if (c.LocalName.Equals(StringDecoder2.GetString(1580951706), StringComparison.OrdinalIgnoreCase)) {

                var d = Load(c);
                return d;
            }
        }

        return null;
    }

    internal static Manifest Load(XmlNode a) {

        var b = new Manifest();

        ReadChildren(a, b);
        ReadAttributes(a, b);
        return b;
    }

    private static void ReadChildren(XmlNode a, Manifest b) {

        var c = new List<ElementList8>();
        var d = new List<XmlElementSet>();
        var e = new List<ChildNodeCollection>();
        var f = new List<ItemListReader>();
        var g = new List<SectionInfo>();

        // Each child is tested against the five names in order and the first match picks its list;
        // nodes that match none, including text and comments, are skipped.
        foreach (XmlNode h in a.ChildNodes) {

            if (h.LocalName.Equals(StringDecoder2.GetString(1580951724), StringComparison.OrdinalIgnoreCase)) {

                c.Add(ElementList8.FromXml(h));
                continue;
            }

            if (h.LocalName.Equals(StringDecoder2.GetString(1580951742), StringComparison.OrdinalIgnoreCase)) {

                d.Add(XmlElementSet.FromXml(h));
                continue;
            }

            if (h.LocalName.Equals(StringDecoder2.GetString(1580952386), StringComparison.OrdinalIgnoreCase)) {

                e.Add(ChildNodeCollection.FromXml(h));
                continue;
            }

            if (h.LocalName.Equals(StringDecoder2.GetString(1580464254), StringComparison.OrdinalIgnoreCase)) {

                f.Add(ItemListReader.Parse(h));
                continue;
            }

            if (h.LocalName.Equals(StringDecoder2.GetString(1580952429), StringComparison.OrdinalIgnoreCase)) {

                g.Add(SectionInfo.Parse(h));
                continue;
            }
        }

        // All five arrays are set even when empty, so after Load the getters return empty arrays
        // rather than null; the null checks in the lookup builders matter only for instances
        // filled through the setters.
        b.SetClasses(c.ToArray());
        b.SetEnums(d.ToArray());
        b.SetGroups(e.ToArray());
        b.SetBlocks(f.ToArray());
        b.SetSections(g.ToArray());
    }

    private static void ReadAttributes(XmlNode a, Manifest b) {

        // If matching attributes appear more than once with differing case, the last one read sets
        // the name; if there is none, name stays null.
        foreach (XmlAttribute c in a.Attributes) {

            if (c.LocalName.Equals(StringDecoder2.GetString(1580952626), StringComparison.OrdinalIgnoreCase)) {

                b.SetName(c.Value);
            }
        }
    }
}
