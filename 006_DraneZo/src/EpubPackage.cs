/*
 * Holds a package archive as a tree of entries under an empty-named root, plus an index from link
 * to entry. ReadStream copies each archive record into an in-memory entry, then parses the
 * container entry found at a fixed link to collect root files. AddMimetype and AddContainerXml
 * create fixed entries for a new package, and WriteTo sends the root's collected file entries to
 * an archive writer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

internal sealed class EpubPackage
{
    private readonly ICompressionFactory compressionFactory;
    private readonly PackageEntry root = new PackageEntry(string.Empty, null);
    private readonly List<EpubRootFile> rootFiles = new List<EpubRootFile>();
    /// <summary>
    /// Keys are entry paths with leading backslashes, then slashes, removed; only ReadStream adds
    /// to it, and FindEntry reads it.
    /// </summary>
    private Dictionary<Hyperlink2, PackageEntry> entriesByLink = new Dictionary<Hyperlink2, PackageEntry>();

    internal EpubPackage(ICompressionFactory compressionFactory)
    {
        this.compressionFactory = compressionFactory;
    }

    internal PackageEntry GetRootEntry()
    {
        return root;
    }

    internal List<EpubRootFile> GetRootFiles()
    {
        return rootFiles;
    }

    public void ReadFile(string path, CreationContext context)
    {
        using (Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
        {
            ReadStream(stream, context);
        }
    }

    public void ReadStream(Stream stream, CreationContext context)
    {
        RecordSequence reader = new RecordSequence(compressionFactory, stream);
        PackageEntry entry;
        Hyperlink2 link;
        while (reader.MoveNext())
        {
            // A null entry skips the record, so it is neither indexed nor filled.
            entry = GetRootEntry().GetOrAddChild(reader.GetCurrentName());
            if (entry != null)
            {
                // Example: path "/dir/a.xml" gives the key "dir/a.xml"; since backslashes are
                // trimmed first, a path opening with a slash then a backslash keeps that
                // backslash.
                link = new Hyperlink2(entry.GetPath().TrimStart('\\').TrimStart('/'), LinkTarget.Kind.Href);
                // The indexer overwrites, so when two records map to one key the later record
                // wins.
                entriesByLink[link] = entry;
                // Names ending in the table suffix, after trailing spaces are trimmed, get no
                // stream; all others get their bytes in a new MemoryStream.
                if (!reader.GetCurrentName().TrimEnd(' ').EndsWith(StringTable5.Lookup(-844751364)))
                {
                    entry.SetStream(new MemoryStream());
                    reader.ExtractTo(entry.GetStream());
                }
            }
        }
        link = new Hyperlink2(StringTable5.Lookup(-844710836), LinkTarget.Kind.Href);
        PackageEntry container = FindEntry(link);
        // Without a record at the fixed container link, reading ends in an exception.
        if (container == null)
        {
            throw new Exception(StringTable5.Lookup(-844710801));
        }
        using (Subscriptions.StreamBindings.BindStreamWithFlag(context.ActiveDocument, context, container.GetStream(), true))
        {
            ParseContainer(container, context);
        }
    }

    public PackageEntry FindEntry(Hyperlink2 link)
    {
        PackageEntry entry;
        if (entriesByLink.TryGetValue(link, out entry))
        {
            return entry;
        }
        return null;
    }

    public void WriteTo(Stream stream)
    {
        ArchiveWriter writer = new ArchiveWriter(compressionFactory, stream);
        List<PackageEntry> entries = new List<PackageEntry>();
        root.CollectFiles(entries);
        foreach (PackageEntry entry in entries)
        {
            // Rewinds so each stream is read from its first byte; AddContainerXml, for one, leaves
            // its stream positioned at the end.
            entry.GetStream().Seek(0L, SeekOrigin.Begin);
            writer.AddEntry(entry.GetPath(), entry.GetStream());
        }
        writer.Finish();
    }

    internal void AddMimetype()
    {
        GetRootEntry().GetOrAddChild(StringTable5.Lookup(-844710881)).SetStream(new MemoryStream(Encoding.ASCII.GetBytes(StringTable5.Lookup(-844710880))));
    }

    internal void AddContainerXml()
    {
        PackageEntry entry = GetRootEntry().GetOrAddChild(StringTable5.Lookup(-844710715));
        entry.SetStream(new MemoryStream());
        // The writer is flushed but not closed, so the MemoryStream stays open for WriteTo.
        XmlTextWriter writer = new XmlTextWriter(entry.GetStream(), Encoding.UTF8) { Formatting = Formatting.Indented };
        writer.WriteStartDocument();
        // A namespaced root with one attribute holds a child element, which holds one element with
        // two attributes; ParseContainer walks this same shape.
        writer.WriteStartElement(StringTable5.Lookup(-844710696), StringTable5.Lookup(-844710680));
        writer.WriteAttributeString(StringTable5.Lookup(-844710750), StringTable5.Lookup(-844710732));
        writer.WriteStartElement(StringTable5.Lookup(-844710726));
        writer.WriteStartElement(StringTable5.Lookup(-844710582));
        writer.WriteAttributeString(StringTable5.Lookup(-844710565), StringTable5.Lookup(-844710549));
        writer.WriteAttributeString(StringTable5.Lookup(-844710652), StringTable5.Lookup(-844710637));
        writer.WriteEndElement();
        writer.WriteEndElement();
        writer.WriteEndElement();
        writer.WriteEndDocument();
        writer.Flush();
    }

    private void ParseContainer(PackageEntry container, CreationContext context)
    {
        XmlAttributeReader reader = new XmlAttributeReader(container.GetStream());
        // Each level skips elements it does not expect, so unknown siblings are ignored rather
        // than failing the parse.
        while (reader.MoveToNamedElement(StringTable5.Lookup(-844710696)))
        {
            if (reader.GetLocalName() == StringTable5.Lookup(-844710726))
            {
                while (reader.MoveToNamedElement(StringTable5.Lookup(-844710726)))
                {
                    if (reader.GetLocalName() == StringTable5.Lookup(-844710582))
                    {
                        while (reader.MoveToNextNonNamespaceAttribute())
                        {
                            if (reader.GetLocalName() == StringTable5.Lookup(-844710565))
                            {
                                // Values matching no indexed entry are dropped; each match adds a
                                // root file, so repeated references add duplicates.
                                PackageEntry entry = FindEntry(new Hyperlink2(reader.GetValue(), LinkTarget.Kind.Href));
                                if (entry != null)
                                {
                                    rootFiles.Add(new EpubRootFile(entry, context));
                                }
                            }
                        }
                    }
                    else
                    {
                        reader.SkipElement();
                    }
                }
            }
            else
            {
                reader.SkipElement();
            }
        }
    }
}
