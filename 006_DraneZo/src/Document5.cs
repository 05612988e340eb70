/*
 * Builds a resource package. BeginEntry adds a new entry for a config and makes it the current
 * entry. The overridden ComputeGuidName and Resolve*Module methods call the base resolver first
 * and then record the resulting name in that current entry's index. CollectElements and
 * RegisterName record which elements and names the config on top of the registry's current stack
 * uses, keeping two mirrored maps from config to names and from name to configs.
 * WriteReferencedEntries hands the name-to-configs map to AddReferencedEntries, which writes only
 * resources whose names appear in it. The overrides dereference currentEntry, so BeginEntry or
 * SetCurrentEntry must run before any of them.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Collects the resources referenced by the current configuration and writes them into a package.
/// </summary>
internal sealed class Document5 : PackageBuilderBase
{
    /// <summary>
    /// Supplies the current config stack, the item-to-name map and attribute values; every
    /// collection and lookup here goes through it.
    /// </summary>
    private readonly ResourceRegistry4 registry;
    private readonly StreamPackage package;
    /// <summary>
    /// Entry that name registrations go to; it stays null until BeginEntry or SetCurrentEntry
    /// assigns it.
    /// </summary>
    private ResourceEntry5 currentEntry;
    private TrackState trackState;
    /// <summary>
    /// Union of items per element kind across every config passed through CollectElements; no item
    /// appears twice within one kind.
    /// </summary>
    private readonly IDictionary<ElementKind5, IList<ItemContainer>> elementsByKind;
    /// <summary>
    /// Names registered for each config; configsByName below is its inverse, so a name used by two
    /// configs maps to both of them.
    /// </summary>
    private readonly IDictionary<ConfigEntry2, IList<string>> namesByConfig = new Dictionary<ConfigEntry2, IList<string>>();
    private readonly IDictionary<string, IList<ConfigEntry2>> configsByName = new Dictionary<string, IList<ConfigEntry2>>();

    internal Document5(ResourceRegistry4 registry, StreamPackage package)
        : base(StringDecoder2.GetString(1580293026))
    {
        this.registry = registry;
        this.package = package;
        elementsByKind = new Dictionary<ElementKind5, IList<ItemContainer>>();
    }

    /// <summary>
    /// Returns the base result unchanged; the only added step records the name in the current
    /// entry's index with the final argument false.
    /// </summary>
    internal override string ComputeGuidName(ItemSettings settings, string name = null)
    {
        string result = base.ComputeGuidName(settings, name);
        currentEntry.GetEntryIndex().ResolveName(StringDecoder2.GetString(1580251437), result, false);
        return result;
    }

    internal override FontResource2 ResolveStreamModule(ResourceFile file, string name = null)
    {
        FontResource2 result = base.ResolveStreamModule(file, name);
        currentEntry.GetEntryIndex().ResolveName(StringDecoder2.GetString(1580251437), result.GetName(), false);
        return result;
    }

    /// <summary>
    /// Same pattern as ResolveStreamModule: the name of the blob the base method resolves is
    /// recorded in the current entry's index.
    /// </summary>
    internal override NamedBlob2 ResolveBlobModule(BinaryLoader loader, string name = null)
    {
        NamedBlob2 result = base.ResolveBlobModule(loader, name);
        currentEntry.GetEntryIndex().ResolveName(StringDecoder2.GetString(1580251437), result.GetName(), false);
        return result;
    }

    internal override KeyedBlob ResolveByteModule(ResourceDocument document)
    {
        KeyedBlob result = base.ResolveByteModule(document);
        currentEntry.GetEntryIndex().ResolveName(StringDecoder2.GetString(1580251437), result.GetName(), false);
        return result;
    }

    /// <summary>
    /// Runs four passes, one per resource table, and appends to the package in that order. An item
    /// is written only if its key is present in names; fonts, blobs and modules must also have a
    /// recorded source.
    /// </summary>
    internal override void AddReferencedEntries(IDictionary<string, IList<ConfigEntry2>> names)
    {
        foreach (KeyValuePair<string, CharMapBuilder> pair in GetNameTable())
        {
            // The key tested is the file path of the item's source, not pair.Key; pair.Key is only
            // the name handed to the packager.
            if (names.ContainsKey(entrySourceMap[pair.Value].GetFilePath()))
            {
                package.GetItems().Add(EnvelopeBuilder.Package(pair.Value, pair.Key, false));
            }
        }

        foreach (FontResource2 font in GetStreamModules().Values)
        {
            if (names.ContainsKey(font.GetName()) && fontSources.ContainsKey(font))
            {
                package.GetItems().Add(CreateFontEntry(font));
            }
        }

        foreach (NamedBlob2 blob in GetHashedBlobs().Values)
        {
            if (names.ContainsKey(blob.GetName()) && blobSources.ContainsKey(blob))
            {
                package.GetItems().Add(CreateBlobEntry(blob));
            }
        }

        foreach (KeyedBlob module in GetHashedModules().Values)
        {
            if (names.ContainsKey(module.GetName()) && sourceMap.ContainsKey(module))
            {
                package.GetItems().Add(CreateModuleEntry(module));
            }
        }
    }

    /// <summary>
    /// The new entry is named by the config's source path and is added to the package before it
    /// becomes current.
    /// </summary>
    internal void BeginEntry(ConfigEntry2 config)
    {
        ResourceEntry5 entry = new ResourceEntry5(config.GetSourcePath(), StringDecoder2.GetString(1580251529));
        package.GetItems().Add(entry);
        currentEntry = entry;
    }

    private static ResourceEntry5 CreateFontEntry(FontResource2 font)
    {
        // GetContentType throws for any detected format other than Jpeg, Png, Gif or Svg, so such
        // font data aborts the whole write.
        ImageKind2 kind = ImageUtilities.DetectFormat(font.GetData());
        ResourceEntry5 entry = new ResourceEntry5(font.GetName(), GetContentType(kind));
        entry.OpenStream().Write(font.GetData(), 0, font.GetData().Length);
        return entry;
    }

    private static ResourceEntry5 CreateBlobEntry(NamedBlob2 blob)
    {
        ResourceEntry5 entry = new ResourceEntry5(blob.GetName(), StringDecoder2.GetString(1581227143));
        entry.OpenStream().Write(blob.GetBytes(), 0, blob.GetBytes().Length);
        return entry;
    }

    private static ResourceEntry5 CreateModuleEntry(KeyedBlob module)
    {
        ResourceEntry5 entry = new ResourceEntry5(module.GetName(), StringDecoder2.GetString(1581227193));
        entry.OpenStream().Write(module.GetBytes(), 0, module.GetBytes().Length);
        return entry;
    }

    /// <summary>
    /// Bmp and Tiff are listed but fall through to default and throw InvalidOperationException,
    /// like any kind not handled above.
    /// </summary>
    internal static string GetContentType(ImageKind2 kind)
    {
        switch (kind)
        {
            case ImageKind2.Jpeg:
                return StringDecoder2.GetString(1580723857);
            case ImageKind2.Png:
                return StringDecoder2.GetString(1580723841);
            case ImageKind2.Gif:
                return StringDecoder2.GetString(1580722496);
            case ImageKind2.Svg:
                return StringDecoder2.GetString(1581227901);
            case ImageKind2.Bmp:
            case ImageKind2.Tiff:
            default:
                throw new InvalidOperationException(StringDecoder2.GetString(1580251578));
        }
    }

    /// <summary>
    /// Merges the current config's per-kind element lists into elementsByKind, creating a kind's
    /// list the first time that kind is seen. The Contains check makes a repeated call for the same
    /// config add nothing.
    /// </summary>
    internal void CollectElements()
    {
        KeyValuePair<int, ConfigEntry2> current = registry.GetCurrentOtherStack();
        foreach (ElementKind5 kind in current.Value.GetResources().GetElementsByKind().Keys)
        {
            IList<ItemContainer> items = null;
            if (!elementsByKind.TryGetValue(kind, out items))
            {
                List<ItemContainer> created = new List<ItemContainer>();
                items = created;
                elementsByKind.Add(kind, created);
            }

            foreach (ItemContainer item in registry.GetCurrentOtherStack().Value.GetResources().GetElementsByKind()[kind])
            {
                if (!items.Contains(item))
                {
                    items.Add(item);
                }
            }
        }
    }

    /// <summary>
    /// Records the name against the current config in both maps and skips duplicates in each list.
    /// Example: config A registers "x", then config B registers "x", giving A→[x], B→[x] and x→[A,
    /// B].
    /// </summary>
    internal void RegisterName(string name)
    {
        IList<string> names = null;
        if (!namesByConfig.TryGetValue(registry.GetCurrentOtherStack().Value, out names))
        {
            names = new List<string>();
            namesByConfig.Add(registry.GetCurrentOtherStack().Value, names);
        }

        if (!names.Contains(name))
        {
            names.Add(name);
        }

        IList<ConfigEntry2> configs = null;
        if (!configsByName.TryGetValue(name, out configs))
        {
            configs = new List<ConfigEntry2>();
            configsByName.Add(name, configs);
        }

        if (!configs.Contains(registry.GetCurrentOtherStack().Value))
        {
            configs.Add(registry.GetCurrentOtherStack().Value);
        }
    }

    /// <summary>
    /// Keeps only those index entries of the current entry whose path, resolved against the entry's
    /// archive path, was registered for config. A config that never registered a name leaves names
    /// null, so no entries are kept.
    /// </summary>
    internal void FilterEntryIndex(ConfigEntry2 config)
    {
        IList<string> names = null;
        namesByConfig.TryGetValue(config, out names);
        SymbolTable filtered = new SymbolTable(GetCurrentEntry().GetArchivePath());
        foreach (ResourceEntry3 entry in GetCurrentEntry().GetEntryIndex())
        {
            if (names != null && names.Contains(ResourceTree.ResolvePath(GetCurrentEntry().GetArchivePath(), entry.GetPath())))
            {
                filtered.AddSymbol(entry);
            }
        }
        // The filtered table is copied into the current entry's index.
        GetCurrentEntry().GetEntryIndex().CopyFrom(filtered);
    }

    /// <summary>
    /// Only collected font items are considered, and the method returns at once when none were
    /// collected. A PositionedItem whose config has no registry name gets a new name from
    /// CleanString.
    /// </summary>
    internal void RenameUnresolvedItems()
    {
        IList<ItemContainer> items;
        if (!elementsByKind.TryGetValue(ElementKind5.Font, out items))
        {
            return;
        }

        foreach (ItemContainer item in items)
        {
            PositionedItem positioned = item as PositionedItem;
            if (positioned != null && !registry.GetNamesByItem().ContainsKey(positioned.GetConfig()))
            {
                positioned.SetName4(CleanString(positioned.GetConfig(), positioned.GetName(), null));
            }
        }
    }

    /// <summary>
    /// A null file is ignored. Otherwise its path becomes the name returned by the overridden
    /// ResolveStreamModule, which has also recorded that name in the current entry.
    /// </summary>
    internal void ResolveStreamModule(ResourceFile file)
    {
        if (file == null)
        {
            return;
        }
        file.SetFilePath(ResolveStreamModule(file, file.GetFilePath()).GetName());
    }

    /// <summary>
    /// A font with no registry name gets its file path from ComputeGuidName. An already named font
    /// keeps its path, and that path is registered directly in the current entry's index;
    /// CleanString's return value is discarded here.
    /// </summary>
    internal void ComputeGuidName(EmbeddedFontSource2 font)
    {
        if (font == null)
        {
            return;
        }

        if (!registry.GetNamesByItem().ContainsKey(font))
        {
            font.SetFilePath(ComputeGuidName(font.GetFontFile(), font.GetFilePath()));
        }
        else
        {
            CleanString(font, string.Empty, font.GetFilePath());
            GetCurrentEntry().GetEntryIndex().ResolveName(StringDecoder2.GetString(1580251437), font.GetFilePath(), false);
        }
    }

    /// <summary>
    /// Same pattern as the file overload, applied to binary loaders.
    /// </summary>
    internal void ResolveBlobModule(BinaryLoader loader)
    {
        if (loader == null)
        {
            return;
        }
        loader.SetFilePath(ResolveBlobModule(loader, loader.GetFilePath()).GetName());
    }

    /// <summary>
    /// Passes configsByName, so only names registered through RegisterName reach the package.
    /// </summary>
    internal void WriteReferencedEntries()
    {
        AddReferencedEntries(configsByName);
    }

    internal StreamPackage GetPackage()
    {
        return package;
    }

    internal ResourceEntry5 GetCurrentEntry()
    {
        return currentEntry;
    }

    internal void SetCurrentEntry(ResourceEntry5 entry)
    {
        currentEntry = entry;
    }

    internal TrackState GetTrackState()
    {
        return trackState;
    }

    internal void SetTrackState(TrackState state)
    {
        trackState = state;
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||. The method is true when the expression is among the
    /// collected Expression elements, or when the registry holds a non-null attribute value for its
    /// name.
    /// </summary>
    internal bool IsKnown(NamedExpression expression)
    {
        return elementsByKind.ContainsKey(ElementKind5.Expression) && elementsByKind[ElementKind5.Expression].Contains(expression.GetExpression())
            || registry.GetAttributeValue(expression.GetName()) != null;
    }

    internal string ResolveReference(ReferenceBase reference)
    {
        return reference.Resolve(registry);
    }

    internal string LookupAttribute(string name)
    {
        return registry.GetAttributeValue(name);
    }
}
