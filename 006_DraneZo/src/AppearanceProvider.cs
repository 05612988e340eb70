/*
 * Keeps one current appearance collection per provider and links an archive entry to it through an
 * attribute. LoadResources finds the entry attribute whose value ends with a formatted suffix,
 * resolves it to a path, and either reuses a component the context already holds or parses the
 * pack's stream through the subclass. EnsureAppearance later saves the current collection into the
 * pack when its title is missing and points the entry's attribute at it. ApplyScaleFilters and
 * CopyResourcesFrom share the filters map, which Reset clears.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal abstract class AppearanceProvider {
    /// <summary>
    /// Set by the first Reset; every later Reset returns at once, so the store and filters are
    /// cleared only once per instance.
    /// </summary>
    private bool isReset;
    internal abstract XmlConfigCollection CreateAppearance(DocumentContext4 context, ArchiveEntry2 entry);

    internal abstract string GetAppearanceName(DocumentContext4 context, XmlConfigCollection appearance);

    internal abstract string GetExistingValue(DocumentContext4 context);

    internal abstract string GetFieldName(DocumentContext4 context);

    internal abstract XmlConfigCollection LoadAppearanceStream(string name, Stream stream);

    private ResourceStore2 appearanceStore = new ResourceStore2();

    /// <summary>
    /// A key present here makes ApplyScaleFilters skip the item it would otherwise compute for that
    /// key.
    /// </summary>
    internal Dictionary<string, ConfigItemBase> filters = new Dictionary<string, ConfigItemBase>();

    protected AppearanceProvider() {
    }

    internal void AssignAppearance(XmlConfigCollection appearance) {
        appearanceStore.SetCurrent(appearance);
    }

    internal void LoadResources(ResourcePack pack, ArchiveEntry2 entry, DocumentContext4 context) {
        ResourceKey3 key = FindByNameSuffix(entry, StringTable5.Lookup(-844204508));
        if (key == null) {
            return;
        }
        string path = PathResolver.Resolve(entry.GetPath(), key.GetPrefix());
        if (string.IsNullOrEmpty(path)) {
            return;
        }
        // A path the context already knows is reused rather than parsed again, and is still
        // registered for this provider.
        XmlConfigCollection existing = context.FindComponent(path);
        if (existing != null) {
            context.AddComponent(this, path, existing);
            appearanceStore.SetCurrent(existing);
            return;
        }
        Stream stream = pack.OpenResourceStream(XpsParsingHelpers.ResolvePartName(path), null);
        // A missing or zero-length stream throws with the path in the message, whereas a missing
        // attribute or empty path above just returns.
        if (stream == null || stream.Length == 0L) {
            throw new ArgumentException(string.Format(StringTable5.Lookup(-844204494), (object)path));
        }
        stream.Seek(0L, SeekOrigin.Begin);
        appearanceStore.SetCurrent(LoadAppearanceStream(path, stream));
        context.AddComponent(this, path, appearanceStore.GetCurrent());
    }

    /// <summary>
    /// Three cases in order: a current collection is titled (keeping an existing title) and saved
    /// as a new entry if the pack lacks that title; else a non-null GetExistingValue goes straight
    /// into the attribute; else a subclass-created collection is saved under GetFieldName. An entry
    /// whose saved stream is empty is never added, so the attribute is set only when the pack holds
    /// the name.
    /// </summary>
    internal void EnsureAppearance(DocumentContext4 context, ResourcePack pack, ArchiveEntry2 entry) {
        ArchiveEntry2 appearanceEntry;
        if (appearanceStore.GetCurrent() != null) {
            appearanceStore.GetCurrent().SetTitle(appearanceStore.GetCurrent().GetTitle() ?? GetAppearanceName(context, appearanceStore.GetCurrent()));
            if (!pack.GetEntries().Contains(appearanceStore.GetCurrent().GetTitle())) {
                appearanceEntry = new ArchiveEntry2(appearanceStore.GetCurrent().GetTitle(), StringTable5.Lookup(-845078974));
                // The second argument to Save is true only when this provider is a
                // PackageManifest2.
                appearanceStore.GetCurrent().Save(appearanceEntry.GetStream(), this is PackageManifest2);
                if (appearanceEntry.GetStream().Length > 0L) {
                    pack.GetEntries().Add(appearanceEntry);
                }
            }
            if (pack.GetEntries().Contains(appearanceStore.GetCurrent().GetTitle())) {
                entry.GetAttributes().SetAttribute(StringTable5.Lookup(-845078928), appearanceStore.GetCurrent().GetTitle(), false);
            }
            return;
        }
        string name = GetExistingValue(context);
        if (name != null) {
            entry.GetAttributes().SetAttribute(StringTable5.Lookup(-845078928), name, false);
            return;
        }
        name = GetFieldName(context);
        // When an entry with this name already exists, no collection is created and the current
        // one stays null.
        if (!pack.GetEntries().Contains(name)) {
            ArchiveEntry2 newEntry = new ArchiveEntry2(name, StringTable5.Lookup(-845078974));
            appearanceStore.SetCurrent(CreateAppearance(context, newEntry));
            appearanceStore.GetCurrent().Save(newEntry.GetStream(), this is PackageManifest2);
            if (newEntry.GetStream().Length > 0L) {
                pack.GetEntries().Add(newEntry);
            }
        }
        if (pack.GetEntries().Contains(name)) {
            entry.GetAttributes().SetAttribute(StringTable5.Lookup(-845078928), name, false);
        }
    }

    internal XmlConfigCollection ApplyScaleFilters(XmlConfigCollection appearance, System.Drawing.SizeF size) {
        if (size.IsEmpty) {
            return appearance;
        }
        bool landscape = size.Width > size.Height;
        // Example: a size of 800 x 600 becomes 600 x 450 before ToDeviceUnits, and each converted
        // value is truncated to int for FindClosest.
        int width = (int)UnitConverter2.ToDeviceUnits(size.Width * 0.75f);
        int height = (int)UnitConverter2.ToDeviceUnits(size.Height * 0.75f);
        PaperSizes.PaperSize2 paperSize = PaperSizes.PaperSize2.FindClosest(new System.Drawing.Size(width, height));
        // A filter key copied in through CopyResourcesFrom suppresses the computed paper-size
        // items, and another key suppresses orientation.
        if (!filters.ContainsKey(StringTable5.Lookup(-845075892))) {
            if (paperSize.GetDescription() == PaperSizes.PaperSize2.Custom.GetDescription()) {
                appearance.AddItems(new ConfigItemBase[] { new PageWidthItem(width) });
                appearance.AddItems(new ConfigItemBase[] { new PageHeightItem(height) });
            }
            appearance.AddItems(new ConfigItemBase[] { new PaperSizes(new PaperSizes.IPaperFormat[] { paperSize }) });
        }
        if (!filters.ContainsKey(StringTable5.Lookup(-845075921))) {
            appearance.AddItems(new ConfigItemBase[] { landscape ? new OrientationItem(new OrientationItem.Orientation[] { OrientationItem.Orientation.Landscape }) : new OrientationItem(new OrientationItem.Orientation[] { OrientationItem.Orientation.Portrait }) });
        }
        return appearance;
    }

    /// <summary>
    /// Copies the other provider's filters first, then each key of this provider's current
    /// collection, so on a duplicate key the current collection's item wins; a null other or null
    /// current skips its part.
    /// </summary>
    internal void CopyResourcesFrom(AppearanceProvider other) {
        XmlConfigCollection current;
        Dictionary<string, ConfigItemBase> otherFilters = other == null ? null : other.filters;
        current = appearanceStore == null ? null : appearanceStore.GetCurrent();
        if (otherFilters != null) {
            foreach (KeyValuePair<string, ConfigItemBase> pair in otherFilters) {
                filters[pair.Key] = pair.Value;
            }
        }
        if (current != null) {
            foreach (string key in current) {
                filters[key] = current.FindItem(key);
            }
        }
    }

    internal virtual void Reset() {
        if (isReset) {
            return;
        }
        appearanceStore.SetCurrent(null);
        filters.Clear();
        isReset = true;
    }

    internal static ResourceKey3 FindByNameSuffix(ArchiveEntry2 entry, string suffix) {
        ResourceKey3 result = null;
        foreach (ResourceKey3 attribute in entry.GetAttributes()) {
            if (!attribute.GetValueText().EndsWith(string.Format(StringTable5.Lookup(-845088962), (object)suffix))) {
                continue;
            }
            result = attribute;
            break;
        }
        return result;
    }
}
