/*
 * Loads a packaged set of entries into memory, from a file path or from a stream, and writes them
 * back out. Loading copies every entry into its own buffer under a normalized path, then reads a
 * manifest entry through ResolveStream. The manifest yields a dictionary that assigns each entry a
 * name, found by its archive path or else by its extension, before ProcessItems runs. Save and
 * SaveAsync strip leading slashes and write the entries, rewound, through an archive writer.
 * ResolveStream finds an entry by exact path, or joins numbered part entries in order.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

internal sealed class StreamPackage : ResourceTree
{
    public StreamPackage(string path)
    {
        // The file is opened read-only and disposed after loading, because readFromSource has
        // already copied each entry into its own buffer.
        Stream source = new FileStream(path, FileMode.Open, FileAccess.Read);
        try
        {
            initFromStream(source);
        }
        finally
        {
            source.Dispose();
        }
    }

    public StreamPackage(Stream source)
    {
        initFromStream(source);
    }

    public override void Save(Stream outStream)
    {
        ZipWriter writer = new ZipWriter(outStream);
        foreach (ResourceEntry5 fileLink in GetItems())
        {
            // Each entry stream is rewound before it is written, so earlier reads do not cut
            // entries short.
            fileLink.OpenStream().Position = 0;
            writer.AddEntry(cutStart(fileLink.GetArchivePath()), fileLink.OpenStream());
        }

        writer.Finish();
    }

    public override Task SaveAsync(Stream outStream, CancellationToken cancellationToken)
    {
        // Cancellation is checked only once, up front. Entries are added synchronously, and only
        // the final write receives the token.
        cancellationToken.ThrowIfCancellationRequested();
        ZipWriter writer = new ZipWriter(outStream);
        foreach (ResourceEntry5 fileLink in GetItems())
        {
            fileLink.OpenStream().Position = 0;
            writer.AddEntry(cutStart(fileLink.GetArchivePath()), fileLink.OpenStream());
        }

        return writer.FinishAsync(cancellationToken);
    }

    public void CopyEntriesTo(Stream outStream)
    {
        byte[] buffer;
        foreach (ResourceEntry5 fileLink in GetItems())
        {
            fileLink.OpenStream().Position = 0;
            byte[] temp = new byte[fileLink.OpenStream().Length];
            buffer = temp;
            fileLink.OpenStream().Read(buffer, 0, buffer.Length);
            fileLink.OpenStream().Close();
            outStream.Write(buffer, 0, buffer.Length);
        }

        outStream.Flush();
    }

    void initFromStream(Stream source)
    {
        // Entries must be read first, because the manifest is itself looked up among them. Names
        // are then assigned before ProcessItems runs.
        readFromSource(source);
        IDictionary<string, string> classByType = readManifestObject();
        copyMetaDataToFileLinks(classByType);
        ProcessItems();
    }

    void readFromSource(Stream source)
    {
        StreamItemReader reader = new StreamItemReader(source);
        while (reader.MoveNext())
        {
            // Entry names are prefixed with a fixed string and their backslashes turned into
            // forward slashes.
            PackageWriter3 newStream = new PackageWriter3(createFileLink(reader.ReadText()));
            reader.WriteTo(newStream.GetBuffer());
            newStream.GetBuffer().Position = 0;
            GetItems().Add(newStream);
        }
    }

    public Stream ResolveStream(string erase, string replaced)
    {
        string li = erase;
        // When a base is given, each leading occurrence of the prefix drops three characters from
        // the name and cuts the base at the last occurrence of the separator string. The remainder
        // of the name is then appended to the base.
        if (replaced != null)
        {
            if (li.StartsWith(StringDecoder2.GetString(1580216991)))
            {
                var rep = replaced;
                if (rep.EndsWith(StringDecoder2.GetString(1580711127)))
                    rep = replaced.TrimEnd('/');
                while (li.StartsWith(StringDecoder2.GetString(1580216991)))
                {
                    li = li.Substring(3);
                    rep = rep.Substring(0, rep.LastIndexOf(StringDecoder2.GetString(1580711127)));
                }

                li = rep + li;
            }
        }

        // An exact match returns that entry's own stream without rewinding it.
        if (GetItems().Contains(li))
            return RequireItem(li).OpenStream();

        // Failing an exact match, the name, with three substrings replaced, is formatted into a
        // pattern. Entries whose path matches it, ignoring case, are collected as parts keyed by
        // the integer in a named group.
        var listKey =
            string.Format(
                StringDecoder2.GetString(1580466020),
                li.Replace(StringDecoder2.GetString(1580704052), StringDecoder2.GetString(1580465928))
                    .Replace(StringDecoder2.GetString(1580709942), StringDecoder2.GetString(1580465923))
                    .Replace(StringDecoder2.GetString(1580709332), StringDecoder2.GetString(1580465946)));
        // The sorted list joins parts in ascending number order, whatever the entry order. A
        // repeated number makes Add throw an ArgumentException.
        var parts = new SortedList<int, Stream>();

        foreach (ResourceEntry5 fileLink in GetItems())
        {
            Match partMatcher = Regex.Match(fileLink.GetArchivePath(), listKey,
                RegexOptions.IgnoreCase);
            if (partMatcher.Success)
                parts.Add(int.Parse(partMatcher.Groups[StringDecoder2.GetString(1580719122)].Captures[0].Value), fileLink.OpenStream());
        }

        // When nothing matches, the result is an empty stream at position 0.
        MemoryStream result = new MemoryStream();
        foreach (var source in parts.Values)
            UtilityHelpers.CopyStream(source, result);
        result.Seek(0, SeekOrigin.Begin);
        return result;
    }

    IDictionary<string, string> readManifestObject()
    {
        IDictionary<string, string> map = new Dictionary<string, string>();
        XmlCursor jp = new XmlCursor(ResolveStream(StringDecoder2.GetString(1580713638), null));
        // Only two element kinds feed the dictionary; every other element is skipped.
        while (jp.FindElement(StringDecoder2.GetString(1580712267)))
        {
            string tag = jp.GetLocalName();
            if (tag == StringDecoder2.GetString(1580712385))
                fillManifestMap(jp, map);
            else if (tag == StringDecoder2.GetString(1580712433))
                fillManifestLinkMap(jp, map);
            else
                jp.SkipElement();
        }

        return map;
    }

    static void fillManifestMap(XmlCursor jp, IDictionary<string, string> map)
    {
        string path = null;
        string name = null;
        // One attribute supplies the key and another the path. A pair is stored only when both are
        // non-empty, and a later duplicate key overwrites an earlier one.
        while (jp.HasNonNamespaceAttribute())
        {
            var tag = jp.GetLocalName();
            if (tag == StringDecoder2.GetString(1580712407))
                name = jp.GetValue();
            else if (tag == StringDecoder2.GetString(1580712423))
                path = jp.GetValue();
        }

        if (!string.IsNullOrEmpty(path) && !string.IsNullOrEmpty(name))
            map[name] = path;
    }

    static void fillManifestLinkMap(XmlCursor jp, IDictionary<string, string> map)
    {
        string id = null;
        string path = null;
        // This writes into the same dictionary as fillManifestMap, so an id equal to a name
        // overwrites that earlier entry.
        while (jp.HasNonNamespaceAttribute())
        {
            var tag = jp.GetLocalName();
            if (tag == StringDecoder2.GetString(1580712326))
                id = jp.GetValue();
            else if (tag == StringDecoder2.GetString(1580712423))
                path = jp.GetValue();
        }

        if (!string.IsNullOrEmpty(path) && !string.IsNullOrEmpty(id))
            map[id] = path;
    }

    void copyMetaDataToFileLinks(IDictionary<string, string> classByType)
    {
        foreach (ResourceEntry5 f in GetItems())
        {
            string meta;
            // The archive path is tried first, then the extension. When neither is present, meta
            // stays null and SetName receives null.
            if (!classByType.TryGetValue(f.GetArchivePath(), out meta))
                classByType.TryGetValue(f.GetExtension(), out meta);
            f.SetName(meta);
        }
    }

    static string cutStart(string path)
    {
        // Removes every leading '/', not just the first.
        return path.TrimStart('/');
    }

    static string createFileLink(string name)
    {
        return StringDecoder2.GetString(1580711127) + name.Replace('\\', '/');
    }
}
