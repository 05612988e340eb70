/// <summary>
/// Loads an XML document from the package stream at the resolved path, checks its root element, and
/// builds one ConfigEntry2 for each matching child of the root that carries a non-empty source
/// attribute. Names found under each such child are recorded in the registry against this document,
/// and the base LoadResource then runs on the package item for the same path. SaveEntries reverses
/// the process: it writes a new manifest item under a prefix with sequentially named elements,
/// renames each entry's source path to match, and SaveOutline adds a second item built from the
/// registry's pending list for this document. Reset empties everything.
/// </summary>
internal sealed class ConfigDocument : ResourceLoader10 {
    /// <summary>
    /// Set once from the resolved constructor path and then used as the key for the stream lookup,
    /// the manifest load and FindItem; SetSourcePath can overwrite it later.
    /// </summary>
    private string sourcePath;
    /// <summary>
    /// Filled in document order by the loading constructor, walked in that order by SaveEntries,
    /// and cleared by Reset.
    /// </summary>
    private System.Collections.Generic.IList<ConfigEntry2> entries = new System.Collections.Generic.List<ConfigEntry2>();

    /// <summary>
    /// Leaves sourcePath null and the entry list empty.
    /// </summary>
    internal ConfigDocument() {
    }

    internal ConfigDocument(string path, StreamPackage package, ResourceRegistry4 registry) {
        // The resolved form is reused for every later lookup, so the stream, the manifest and the
        // package item all share one key.
        sourcePath = SvgParser.ResolvePath(path);
        System.Xml.XmlDocument document;
        System.IO.Stream stream = package.ResolveStream(sourcePath, null);
        // A missing or zero-length stream throws ArgumentException with the path formatted into
        // the message, before the registry is touched.
        if (stream == null || stream.Length == 0L) {
            throw new System.ArgumentException(string.Format(StringDecoder2.DecodeString(1581240456), sourcePath));
        }

        // The manifest is loaded before parsing, so it stays registered even when the root check
        // below throws.
        registry.LoadManifest(this, sourcePath, package);
        document = new System.Xml.XmlDocument();
        // A null resolver keeps XmlDocument from fetching external resources, such as DTDs, that
        // the loaded XML refers to.
        document.XmlResolver = null;
        SvgParser.AppendXmlDeclaration(document);
        document.Load(stream);
        // A document with the wrong root element name throws ArgumentException naming the path.
        if (document.DocumentElement.Name != StringDecoder2.DecodeString(1580251868)) {
            throw new System.ArgumentException(string.Format(StringDecoder2.DecodeString(1581240480), sourcePath));
        }

        // Only direct children of the root are examined; deeper elements are reached only through
        // RegisterAttributeNames.
        foreach (System.Xml.XmlNode node in document.DocumentElement) {
            if (node.LocalName != StringDecoder2.DecodeString(1580252012)) {
                continue;
            }

            System.Xml.XmlAttribute source = node.Attributes[StringDecoder2.DecodeString(1580252030)];
            // Elements without the attribute, or with an empty value, are skipped and create no
            // entry.
            if (source == null || string.IsNullOrEmpty(source.Value)) {
                continue;
            }

            ConfigEntry2 entry = new ConfigEntry2(source.Value, package, sourcePath, registry);
            entries.Add(entry);
            RegisterAttributeNames(registry, node);
            // When the registry is locked, each added entry logs a timestamped line carrying the
            // running count, e.g. 3 after the third entry.
            if (registry.GetIsLocked()) {
                SvgParser.LogMessage(System.DateTime.Now.ToString() + StringDecoder2.DecodeString(1581241171) + entries.Count.ToString() + StringDecoder2.DecodeString(1581242032));
            }
        }

        // Runs after every entry exists, using the package item found under the same resolved
        // path.
        LoadResource(package, package.FindItem(sourcePath), registry);
    }

    /// <summary>
    /// Looks only at the node's first child; each child of that container with the expected local
    /// name and a non-empty attribute adds its value to the registry, mapped to this document. If
    /// the first child has no children of its own, nothing is registered, even when later siblings
    /// would match.
    /// </summary>
    private void RegisterAttributeNames(ResourceRegistry4 registry, System.Xml.XmlNode node) {
        if (!node.HasChildNodes) {
            return;
        }

        System.Xml.XmlNode container = node.FirstChild;
        if (!container.HasChildNodes) {
            return;
        }

        foreach (System.Xml.XmlNode child in container) {
            if (child.LocalName != StringDecoder2.DecodeString(1580251961)) {
                continue;
            }

            System.Xml.XmlAttribute name = child.Attributes[StringDecoder2.DecodeString(1580722739)];
            if (name == null || string.IsNullOrEmpty(name.Value)) {
                continue;
            }

            registry.AddAttributeName(name.Value, this);
        }
    }

    /// <summary>
    /// Returns the live list, so changes made by callers affect this document directly.
    /// </summary>
    internal System.Collections.Generic.IList<ConfigEntry2> GetEntries() {
        return entries;
    }

    internal string GetSourcePath() {
        return sourcePath;
    }

    internal void SetSourcePath(string path) {
        sourcePath = path;
    }

    internal void SaveEntries(ResourceRegistry4 registry, StreamPackage package, string prefix) {
        System.Xml.XmlDocument document;
        // The manifest item is named from the prefix plus a fixed suffix and is added to the
        // package before the base ResolveResource sees it.
        ResourceEntry5 manifest = new ResourceEntry5(prefix + StringDecoder2.DecodeString(1581241214), StringDecoder2.DecodeString(1580251671));
        package.GetItems().Add(manifest);
        ResolveResource(registry, package, manifest);
        document = new System.Xml.XmlDocument();
        SvgParser.AppendXmlDeclaration(document);
        document.AppendChild(document.CreateElement(StringDecoder2.DecodeString(1580251868), StringDecoder2.DecodeString(1580251880)));
        // Numbering starts at 1, so the first entry's generated name comes from formatting 1.
        int index = 1;
        foreach (ConfigEntry2 entry in entries) {
            // Each entry is given this loader's attributes value before it is written.
            entry.attributes = attributes;
            System.Xml.XmlElement element = (System.Xml.XmlElement)document.DocumentElement.AppendChild(document.CreateElement(StringDecoder2.DecodeString(1580252012), StringDecoder2.DecodeString(1580251880)));
            string name = string.Format(StringDecoder2.DecodeString(1580251917), index);
            element.SetAttribute(StringDecoder2.DecodeString(1580252030), name);
            // Only entries whose resources hold LinkTarget items get a targets element; each
            // target stores the registry's mapped value for the item name, or the item name itself
            // when the registry returns null.
            if (entry.GetResources().GetItemsByKind().ContainsKey(ElementKind5.LinkTarget)) {
                System.Xml.XmlElement targets = (System.Xml.XmlElement)element.AppendChild(document.CreateElement(StringDecoder2.DecodeString(1580251931), StringDecoder2.DecodeString(1580251880)));
                foreach (ItemContainer item in entry.GetResources().GetItemsByKind()[ElementKind5.LinkTarget]) {
                    System.Xml.XmlElement target = (System.Xml.XmlElement)targets.AppendChild(document.CreateElement(StringDecoder2.DecodeString(1580251961), StringDecoder2.DecodeString(1580251880)));
                    target.SetAttribute(StringDecoder2.DecodeString(1580722739), registry.GetAttributeValue(item.name) ?? item.name);
                }
            }

            // The entry's source path becomes prefix plus its generated name, e.g. with prefix P
            // the second entry gets P followed by the name formatted from 2.
            entry.SetSourcePath(prefix + name);
            index++;
            // The registry's nesting count rises once per written entry; when it is exceeded the
            // loop stops, later entries are neither written nor renamed, and the manifest is still
            // saved.
            registry.IncrementNesting();
            if (registry.IsNestingExceeded()) {
                break;
            }
        }

        // The manifest is saved before SaveOutline runs, and SaveOutline then adds its reference
        // to the manifest's entry index.
        document.Save(manifest.OpenStream());
        SaveOutline(registry, package, manifest, prefix);
    }

    private void SaveOutline(ResourceRegistry4 registry, StreamPackage package, ResourceEntry5 manifest, string prefix) {
        System.Xml.XmlDocument document;
        System.Xml.XmlElement parent;
        NamedExpression expression;
        System.Xml.XmlElement element;
        ResourceEntry5 outline;
        // With no pending list for this document, no outline item is created and the manifest gets
        // no outline reference.
        if (!registry.GetPendingLists().ContainsKey(this)) {
            return;
        }

        outline = new ResourceEntry5(string.Concat(prefix, StringDecoder2.DecodeString(1581241089)), StringDecoder2.DecodeString(1580237902));
        package.GetItems().Add(outline);
        document = new System.Xml.XmlDocument();
        SvgParser.AppendXmlDeclaration(document);
        document.AppendChild(document.CreateElement(StringDecoder2.DecodeString(1580237939), StringDecoder2.DecodeString(1580237851)));
        parent = (System.Xml.XmlElement)document.DocumentElement.AppendChild(document.CreateElement(StringDecoder2.DecodeString(1580238042), StringDecoder2.DecodeString(1580237851)));
        parent = (System.Xml.XmlElement)parent.AppendChild(document.CreateElement(StringDecoder2.DecodeString(1580238074), StringDecoder2.DecodeString(1580237851)));
        parent.SetAttribute(StringDecoder2.DecodeString(1580670569), StringDecoder2.DecodeString(1580696624));
        // Each pending node becomes one element carrying its priority, its label and its target
        // resolved against the registry.
        foreach (LabeledPriorityNode node in registry.GetPendingLists()[this]) {
            expression = node.GetTarget() as NamedExpression;
            // A NamedExpression target is skipped when its name is null or empty, taking the
            // expression's own name when it has one and otherwise the registry's value for its
            // name; other target types are always written.
            if (expression != null && string.IsNullOrEmpty(expression.GetExpression() != null ? expression.GetExpression().name : registry.GetAttributeValue(expression.GetName()))) {
                continue;
            }

            element = (System.Xml.XmlElement)parent.AppendChild(document.CreateElement(StringDecoder2.DecodeString(1580237952), StringDecoder2.DecodeString(1580237851)));
            element.SetAttribute(StringDecoder2.DecodeString(1580237997), node.GetPriority().ToString());
            element.SetAttribute(StringDecoder2.DecodeString(1580487018), node.GetLabel());
            element.SetAttribute(StringDecoder2.DecodeString(1580238014), node.GetTarget().Resolve(registry));
        }

        document.Save(outline.OpenStream());
        // The reference path is built from the same prefix and suffix as the outline item, so it
        // points at the item added above.
        manifest.GetEntryIndex().AddReference(StringDecoder2.DecodeString(1580237851), string.Concat(prefix, StringDecoder2.DecodeString(1581241089)), false);
    }

    /// <summary>
    /// Parses the stream into a RuleSet keyed by the given path.
    /// </summary>
    internal override EntryCollection2 ReadResource(string path, System.IO.Stream stream) {
        return new RuleSet(path, stream);
    }

    /// <summary>
    /// Uses the registry's extra value for the collection's path when the path is non-null and a
    /// value exists; otherwise formats a name from the key of the registry's current other stack.
    /// </summary>
    internal override string ComputeName(ResourceRegistry4 registry, EntryCollection2 collection) {
        string name = collection.GetPath() != null ? registry.GetExtraValue(collection.GetPath()) : null;
        if (name != null) {
            return name;
        }

        return string.Format(StringDecoder2.DecodeString(1581241149), registry.GetCurrentOtherStack().Key);
    }

    internal override string GetRegisteredName(ResourceRegistry4 registry) {
        return registry.GetExtraValue(StringDecoder2.DecodeString(1580251728));
    }

    /// <summary>
    /// Registers the fixed string as both key and value, so a later GetRegisteredName returns it.
    /// </summary>
    internal override string GenerateName(ResourceRegistry4 registry) {
        registry.AddExtraValue(StringDecoder2.DecodeString(1580251728), StringDecoder2.DecodeString(1580251728));
        return StringDecoder2.DecodeString(1580251728);
    }

    /// <summary>
    /// Creates a RuleSet with no states, ignoring the entry argument.
    /// </summary>
    internal override EntryCollection2 CreateResource(ResourceRegistry4 registry, ResourceEntry5 entry) {
        return new RuleSet(System.Array.Empty<ICloneableState>());
    }

    internal override void Reset() {
        // Each entry is reset before the list is cleared, and the base reset runs last.
        foreach (ConfigEntry2 entry in entries) {
            entry.Reset();
        }

        entries.Clear();
        base.Reset();
    }
}
