/*
 * Lazily parses a stream into a node tree and writes its element and attribute layout as an XML
 * script. GetRoot parses once and derives a name prefix from a root attribute. CollectEntries
 * walks the tree once, grouping text and unqualified attribute values by element path into
 * keyedEntries and numbering each newly registered path in indexedEntries. BuildScript must
 * collect before it writes, because WriteNode reads keyedEntries to decide which elements carry
 * values. Both walks build paths the same way, so their lookups match.
 */
using System;
using System.Collections;
using System.IO;

internal sealed class ScriptBuilder : BaseSource {
    private Stream source;
    private NamedValueNode root;
    /// <summary>
    /// Set on the first GetRoot call even when source is null, so parsing is tried at most once.
    /// </summary>
    private bool rootLoaded;
    /// <summary>
    /// Shared by GetKeyedEntries and GetIndexedEntries, so whichever runs first fills both tables.
    /// </summary>
    private bool entriesBuilt;
    private int maxDepth;
    /// <summary>
    /// Next index for indexedEntries; it grows by one per newly registered path.
    /// </summary>
    private int entryCount;
    private Hashtable prefixes;
    /// <summary>
    /// Maps an element path to an ArrayList of TextOutputState, one per attribute name or text slot
    /// at that path.
    /// </summary>
    private Hashtable keyedEntries = new Hashtable();
    private Hashtable indexedEntries = new Hashtable();
    /// <summary>
    /// Used as Content for entries that hold element text or an empty-element placeholder, keeping
    /// them apart from entries named after attributes; it is a new GUID on each run.
    /// </summary>
    internal static readonly string rootKey = Guid.NewGuid()
                                                .ToString();
    /// <summary>
    /// Stays empty unless the root carries the looked-up attribute; it is prepended to every path
    /// segment.
    /// </summary>
    private string prefix = string.Empty;

    internal ScriptBuilder(Stream stream, Hashtable prefixMap) {
        source = stream;
        prefixes = prefixMap;
    }

    internal bool HasRoot() {
        return GetRoot() != null;
    }

    internal NamedValueNode GetRoot() {
        if (rootLoaded) {
            return root;
        }

        rootLoaded = true;
        if (source == null) {
            return null;
        }

        ChartSheetTree tree = DocumentHelpers.LoadStream(source);
        root = tree.bumx();
        string name = root.GetAttributeValue(StringTable.xjd(-301380479));
        if (!string.IsNullOrEmpty(name)) {
            // A mapped value replaces the attribute value, an unmapped one is used as it stands,
            // and both get the same table suffix.
            string mapped = (string)prefixes[name];
            prefix = ((mapped == null) ? (name + StringTable.xjd(-301351153)) : (mapped + StringTable.xjd(-301351153)));
        }

        return root;
    }

    public string GetName() {
        // Needs a root: with a null source GetRoot returns null, so callers check HasRoot first.
        return GetRoot()
                .bcpg;
    }

    public string GetPrefixedName() {
        return (prefix + GetRoot().bcpg);
    }

    public bool SupportsWrite() {
        return false;
    }

    public string BuildScript(string name) {
        // Fills keyedEntries before writing, since WriteNode only reads it.
        GetKeyedEntries();
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        XmlStreamWriter writer = new XmlStreamWriter(builder);
        writer.SetOoxmlMode(true);
        writer.WriteSimpleElement(StringTable.xjd(-301191697));
        writer.WriteEscapedAttribute(StringTable.xjd(-301405704), name);
        writer.WriteSimpleElement(StringTable.xjd(-301135403));
        writer.WriteEscapedAttribute(StringTable.xjd(-301274784), StringTable.xjd(-301274800));
        writer.WriteEscapedAttribute(StringTable.xjd(-301380479), string.Empty);
        if (HasRoot()) {
            // Depth 0 marks the root, so WriteNode leaves out the child-only attributes and the
            // repeat check for it.
            WriteNode(GetRoot(), writer, 0, string.Empty);
        }

        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        // Pushes buffered output into builder before it is read.
        writer.Flush();
        return builder.ToString();
    }

    internal Hashtable GetKeyedEntries() {
        if (!entriesBuilt && HasRoot()) {
            entriesBuilt = true;
            CollectEntries(GetRoot(), string.Empty, 0);
        }

        return keyedEntries;
    }

    internal Hashtable GetIndexedEntries() {
        if (!entriesBuilt && HasRoot()) {
            entriesBuilt = true;
            CollectEntries(GetRoot(), string.Empty, 0);
        }

        return indexedEntries;
    }

    /// <summary>
    /// Paths built here carry the prefix on each segment, as CollectEntries does, so the
    /// keyedEntries lookup below matches the collected paths.
    /// </summary>
    private void WriteNode(NamedValueNode node, XmlStreamWriter writer, int depth, string path) {
        path = path + StringTable.xjd(-301357307) + prefix + node.bcpg;
        writer.WriteSimpleElement(StringTable.xjd(-301134176));
        if (depth != 0) {
            writer.WriteEscapedAttribute(StringTable.xjd(-301281907), StringTable.xjd(-301355666));
            bool repeated = false;
            Node sibling;
            // A node counts as repeated when a later sibling element has the same name, so the
            // first of several same-named children gets the marker.
            for (sibling = node.bcps(); sibling != null; sibling = sibling.bcps()) {
                if ((sibling.bcpe == NodeKind2.Element) && node.bcpg.Equals(sibling.bcpg)) {
                    repeated = true;
                    break;
                }
            }

            if (repeated) {
                writer.WriteEscapedAttribute(StringTable.xjd(-301281875), StringTable.xjd(-301281891));
            }
        }

        writer.WriteEscapedAttribute(StringTable.xjd(-301134272), StringTable.xjd(-301353507));
        bool hasChildElements = false;
        Node child;
        for (child = node.bcpq(); child != null; child = child.bcps()) {
            if (child.bcpe == NodeKind2.Element) {
                hasChildElements = true;
                break;
            }
        }

        bool hasValues = false;
        // Only entries that are not IsRoot, which are attribute values, count as values. An
        // element with only text and no child elements is therefore written as a leaf.
        ArrayList item = (ArrayList)keyedEntries[path];
        if (item != null) {
            foreach (object entry in item) {
                if (!((TextOutputState)entry).IsRoot) {
                    hasValues = true;
                    break;
                }
            }
        }

        if (!(hasValues | hasChildElements)) {
            writer.WriteEscapedAttribute(StringTable.xjd(-301357884), StringTable.xjd(-301282218));
        }

        writer.WriteEscapedAttribute(StringTable.xjd(-301357850), node.bcpg);
        if (depth != 0) {
            writer.WriteEscapedAttribute(StringTable.xjd(-301241845), StringTable.xjd(-301134022));
        }

        if (hasValues | hasChildElements) {
            writer.WriteSimpleElement(StringTable.xjd(-301134186));
            if (hasChildElements) {
                writer.WriteSimpleElement(StringTable.xjd(-301134088));
                writer.WriteEscapedAttribute(StringTable.xjd(-301281907), StringTable.xjd(-301355666));
                // Each child name is written once, from its first occurrence. For children a, a, b
                // this gives one a, marked as repeated, and one b.
                Hashtable written = new Hashtable();
                Node element;
                for (element = node.bcpq(); element != null; element = element.bcps()) {
                    if ((element.bcpe == NodeKind2.Element) && (written[element.bcpg] == null)) {
                        WriteNode((NamedValueNode)element, writer, depth + 1, path);
                        written.Add(element.bcpg, element.bcpg);
                    }
                }

                writer.WriteFullEndElement();
            }

            if (hasValues) {
                // An element whose only child is a label record wraps its attribute values in two
                // extra elements, which are closed after the loop.
                bool hasLabel = ((node.bcpp()
                                .aiop() == 1) && (node.bcpq() is NamedLabelRecord));
                if (hasLabel) {
                    writer.WriteSimpleElement(StringTable.xjd(-301926654));
                    writer.WriteSimpleElement(StringTable.xjd(-301926550));
                    writer.WriteEscapedAttribute(StringTable.xjd(-301133938), StringTable.xjd(-301282218));
                }

                // Uses the same IsRoot filter as above, so text entries never become attribute
                // elements.
                foreach (TextOutputState current in (ArrayList)keyedEntries[path]) {
                    if (!current.IsRoot) {
                        writer.WriteSimpleElement(StringTable.xjd(-301926562));
                        writer.WriteEscapedAttribute(StringTable.xjd(-301357850), current.Content);
                        writer.WriteEscapedAttribute(StringTable.xjd(-301241845), StringTable.xjd(-301134022));
                        writer.WriteEscapedAttribute(StringTable.xjd(-301357884), StringTable.xjd(-301282218));
                        writer.WriteFullEndElement();
                    }
                }

                if (hasLabel) {
                    writer.WriteFullEndElement();
                    writer.WriteFullEndElement();
                }
            }

            writer.WriteFullEndElement();
        }

        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Same-named siblings produce the same path. The first visit builds entries in the local list;
    /// later visits merge into the list already stored for that path.
    /// </summary>
    private void CollectEntries(NamedValueNode node, string path, int depth) {
        ArrayList entries = new ArrayList();
        path = path + StringTable.xjd(-301357307) + prefix + node.bcpg;
        PropertyCollection attributes = node.Attributes();
        int childCount = node.bcpp()
                .aiop();
        bool hasContent = false;
        if (childCount > 0) {
            hasContent = true;
            // Only a lone label child counts as element text; other children just set hasContent.
            if (childCount == 1) {
                Node firstChild = node.bcpq();
                if (firstChild is NamedLabelRecord) {
                    string text = ((NamedLabelRecord)firstChild).bcph;
                    ArrayList item;
                    if (!this.keyedEntries.Contains(path)) {
                        TextOutputState state;
                        state = new TextOutputState();
                        // On a first visit the text is stored even when it is empty or spans
                        // several lines.
                        InitEntry(rootKey, text, depth, path, state, true);
                        entries.Add(state);
                    }
                    else {
                        bool found = false;
                        item = (ArrayList)this.keyedEntries[path];
                        int i = 0;
                        while (i < item.Count) {
                            TextOutputState existing;
                            existing = (TextOutputState)item[i];
                            // Text from repeated elements accumulates in the Children of the
                            // single rootKey entry.
                            if (existing.Content == rootKey) {
                                existing.Children.Add(text);
                                found = true;
                                break;
                            }
                            i++;
                        }

                        // A new text entry on an already-seen path needs text that is non-empty
                        // and on one line.
                        if ((!found && (text.Length > 0)) && (text.IndexOf('\n') == -1)) {
                            TextOutputState added;
                            added = new TextOutputState();
                            InitEntry(rootKey, text, depth, path, added, true);
                            item.Add(added);
                        }
                    }
                }
            }
        }

        if (attributes.Count > 0) {
            for (int j = 0; j < attributes.Count; j++) {
                TextAttribute attribute;
                attribute = attributes[j];
                // Names containing ':' are skipped and do not set hasContent.
                if (attribute.bcpo()
                       .IndexOf(':') < 0) {
                    hasContent = true;
                    if (!this.keyedEntries.Contains(path)) {
                        TextOutputState state;
                        state = new TextOutputState();
                        InitEntry(attribute.bcpo(), attribute.bcph, depth, path, state, false);
                        entries.Add(state);
                    }
                    else {
                        bool found = false;
                        ArrayList item = (ArrayList)this.keyedEntries[path];
                        int k = 0;
                        while (k < item.Count) {
                            TextOutputState existing;
                            existing = (TextOutputState)item[k];
                            // Values of an attribute name already seen at this path are appended
                            // to that entry's Children.
                            if (existing.Content == attribute.bcpo()) {
                                existing.Children.Add(attribute.bcph);
                                found = true;
                                break;
                            }
                            k++;
                        }

                        if (!found) {
                            string value;
                            value = attribute.bcph;
                            if ((value.Length > 0) && (value.IndexOf('\n') == -1)) {
                                TextOutputState added;
                                added = new TextOutputState();
                                InitEntry(attribute.bcpo(), value, depth, path, added, false);
                                item.Add(added);
                            }
                        }
                    }
                }
            }
        }

        // entries is filled only on a path's first visit, so this Add never meets a duplicate key.
        if (entries.Count > 0) {
            this.keyedEntries.Add(path, entries);
            this.indexedEntries.Add(path, this.entryCount);
            this.entryCount++;
        }
        else if (!hasContent) {
            if (!this.keyedEntries.Contains(path)) {
                this.keyedEntries.Add(path, entries);
                this.indexedEntries.Add(path, this.entryCount);
                this.entryCount++;
            }

            bool found = false;
            ArrayList arrayList = (ArrayList)this.keyedEntries[path];
            int index = 0;
            while (index < arrayList.Count) {
                TextOutputState existing;
                existing = (TextOutputState)arrayList[index];
                if (existing.Content == rootKey) {
                    // Each further empty occurrence on the same path adds one more null.
                    existing.Children.Add(null);
                    found = true;
                    break;
                }

                index++;
            }

            if (!found) {
                TextOutputState added;
                added = new TextOutputState();
                InitEntry(rootKey, null, depth, path, added, true);
                arrayList.Add(added);
            }
        }

        // Recursion comes after registration, so a registered parent always has a lower index than
        // the paths first registered below it.
        if (childCount > 0) {
            Node child;
            for (child = node.bcpq(); child != null; child = child.bcps()) {
                // Only NamedValueNode children are walked; label records and other nodes are
                // skipped.
                if (!(child is NamedValueNode)) {
                    continue;
                }

                NamedValueNode childNode;
                childNode = (NamedValueNode)child;
                this.CollectEntries(childNode, path, depth + 1);
            }
        }
    }

    /// <summary>
    /// The value becomes the first item in Children, and later merges append to it. Suffix is the
    /// path up to its last '/', so "/x/y" gives "/x". maxDepth keeps the deepest depth seen.
    /// </summary>
    private void InitEntry(string content, object value, int depth, string path, TextOutputState state, bool isRoot) {
        state.IsRoot = isRoot;
        state.Content = content;
        state.Children.Add(value);
        state.Depth = depth;
        state.Prefix = path;
        int num = path.LastIndexOf('/');
        state.Suffix = path.Substring(0, num);
        if (depth > maxDepth) {
            maxDepth = depth;
        }
    }
}
