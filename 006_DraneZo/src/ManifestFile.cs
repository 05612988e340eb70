/*
 * Reads and writes a package's list of manifest sections, which is kept as an XML catalog part.
 * The loading constructor takes the catalog name from a resource key or from the first archive
 * entry that matches a pattern. It then parses the catalog and adds one PackageManifest2 for each
 * root child that has a non-empty attribute, and finally loads appearance resources. WriteManifest
 * adds a new base entry, writes a catalog with one child per manifest and saves each manifest
 * under its own directory name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

internal sealed class ManifestFile : AppearanceProvider
{
    private string catalogName;
    private IList<PackageManifest2> manifests = new List<PackageManifest2>();

    internal ManifestFile(DocumentContext4 context)
    {
        // A new catalog starts with one empty section, so writing it produces one catalog item.
        manifests.Add(new PackageManifest2());
    }

    internal ManifestFile(ResourcePack pack, DocumentContext4 context)
    {
        if (pack == null)
            throw new ArgumentException(StringTable5.Lookup(-844204720));

        Stream input;
        ResourceKey3 key = pack.ektv().cntf(StringTable5.Lookup(-845078621));
        // A resource key, when present, supplies the name; otherwise the first regex group of the
        // first matching archive entry does.
        catalogName = key?.GetPrefix();
        ArchiveEntry2 baseEntry = null;

        foreach (ArchiveEntry2 entry in pack.ektu())
        {
            var match = Regex.Match(entry.bjoj(), StringTable5.Lookup(-844204679), RegexOptions.IgnoreCase);
            if (match.Success)
            {
                // The first matching entry still becomes baseEntry when the name came from the
                // key, and the search stops there.
                if (catalogName == null)
                    catalogName = match.Groups[1].Value;

                baseEntry = entry;
                break;
            }
        }

        // The package is rejected when neither the key nor any archive entry yields a name.
        if (catalogName == null)
        {
            throw new ArgumentException(StringTable5.Lookup(-844204782));
        }

        context.SetLabel(catalogName = XpsParsingHelpers.ResolvePartName(catalogName));
        XmlDocument xmlDom;

        input = pack.OpenResourceStream(catalogName, null);
        // A missing or zero-length catalog stream is rejected before parsing.
        if (input == null || input.Length == 0)
        {
            throw new ArgumentException(String.Format(StringTable5.Lookup(-844204577), catalogName));
        }
        xmlDom = new XmlDocument();
        XpsParsingHelpers.AppendXmlDeclaration(xmlDom);
        // A null XmlResolver stops XmlDocument from resolving external resources such as DTDs
        // during Load.
        xmlDom.XmlResolver = null;
        xmlDom.Load(input);
        // The root element name must match exactly, so a catalog with another root is rejected.
        if (xmlDom.DocumentElement.Name != StringTable5.Lookup(-845078580))
        {
            throw new ArgumentException(StringTable5.Lookup(-844204657));
        }

        foreach (XmlNode dictNode in xmlDom.DocumentElement)
        {
            // Only direct children of the root are checked; children with another name, or with a
            // missing or empty attribute, are skipped.
            if ((dictNode.LocalName == StringTable5.Lookup(-845078560)) && (dictNode.Attributes[StringTable5.Lookup(-845079089)] != null)
                && !string.IsNullOrEmpty(dictNode.Attributes[StringTable5.Lookup(-845079089)].Value))
                manifests.Add(new PackageManifest2(dictNode.Attributes[StringTable5.Lookup(-845079089)].Value, pack,
                    context));
        }
        
        // baseEntry is still null here when the name came from the key and no entry matched the
        // pattern.
        LoadResources(pack, baseEntry, context);
    }
    
    internal IList<PackageManifest2> GetSections() => manifests;
    
    internal void WriteManifest(DocumentContext4 context, ResourcePack pack)
    {
        context.SetLabel(StringTable5.Lookup(-845078674));
        ArchiveEntry2 baseEntry = new ArchiveEntry2(StringTable5.Lookup(-845078674), StringTable5.Lookup(-845078773));
        pack.ektu().fyme(baseEntry);
        CopyResourcesFrom(null);
        EnsureAppearance(context, pack, baseEntry);

        XmlDocument xmlDom = new XmlDocument();
        XpsParsingHelpers.AppendXmlDeclaration(xmlDom);
        xmlDom.AppendChild(xmlDom.CreateElement(StringTable5.Lookup(-845078580), StringTable5.Lookup(-845078851)));
        // Depth is reset before the loop, so IsTooDeep judges only this write.
        context.ResetDepth();

        var i = 1;
        foreach (PackageManifest2 manifest in manifests)
        {
            manifest.CopyResourcesFrom(this);
            string dirName;
            XmlElement item = xmlDom.CreateElement(StringTable5.Lookup(-845078560), StringTable5.Lookup(-845078851));
            // A manifest with no path gets a numbered directory name from i, so the third pathless
            // manifest uses 3. A manifest with a path uses its directory, with backslashes turned
            // into slashes, plus a suffix.
            dirName = string.IsNullOrEmpty(manifest.GetManifestPath()) ? string.Format(StringTable5.Lookup(-844204613), i) : Path.GetDirectoryName(manifest.GetManifestPath()).Replace('\\','/') + StringTable5.Lookup(-844751364);
            // A pathless manifest also gets its path set to the numbered name plus the file
            // suffix, which matches the attribute written next.
            if (string.IsNullOrEmpty(manifest.GetManifestPath()))
                manifest.SetManifestPath((dirName = string.Format(StringTable5.Lookup(-844204613), i)) + StringTable5.Lookup(-844204816));
            item.SetAttribute(StringTable5.Lookup(-845079089), dirName + StringTable5.Lookup(-844204816));
            xmlDom.DocumentElement.AppendChild(item);
            manifest.Save(context, pack, dirName);

            i++;
            // The loop stops after the current manifest once the context is too deep, so later
            // manifests are neither listed nor saved.
            if (context.IsTooDeep())
                break;
        }

        // The catalog is saved only after every included manifest has been saved.
        xmlDom.Save(baseEntry.bjon());
    }


    internal override XmlConfigCollection LoadAppearanceStream(string path, Stream stream) => new yw(path, stream);
    

    internal override string GetAppearanceName(DocumentContext4 context, XmlConfigCollection collection) => StringTable5.Lookup(-845078829);

    internal override string GetExistingValue(DocumentContext4 context) => context.GetOverride(StringTable5.Lookup(-845078829));

    internal override string GetFieldName(DocumentContext4 context)
    {
        context.SetOverride(StringTable5.Lookup(-845078829), StringTable5.Lookup(-845078829));
        return StringTable5.Lookup(-845078829);
    }

    internal override XmlConfigCollection CreateAppearance(DocumentContext4 context, ArchiveEntry2 entry)
    {
        XmlConfigCollection collection = ApplyScaleFilters(new yw(new IColorScheme[0]), SizeF.Empty);
        collection.AddItems(new ConfigItemBase[] { new klu(new ubp.ucb[] { ubp.ubr.fgcm }) });
        return collection;
    }
    

    /// <summary>
    /// Adds up the entry counts of all sections, giving zero when the list is empty.
    /// </summary>
    internal int CountEntries()
    {
        int count = 0;
        foreach (PackageManifest2 manifest in manifests)
        {
            count += manifest.GetEntries().Count;
        }

        return count;
    }


    /// <summary>
    /// Resets each manifest before the list is cleared, then resets base state.
    /// </summary>
    internal override void Reset()
    {
        foreach (PackageManifest2 manifest in manifests)
        {
            manifest.Reset();
        }

        manifests.Clear();
        base.Reset();
    }
}
