/// <summary>
/// Holds ContentFile entries read from a file or stream and writes them back out. Loading copies
/// each entry into its own content stream and reads a content-type document through GetStream. It
/// maps that document's entries into a dictionary, then titles each entry by its path or, failing
/// that, by its extension. GetStream returns an entry by exact path, concatenates numbered entries
/// that match a pattern, or falls back to the first entry whose path ends with the request.
/// </summary>
internal sealed class PackageArchive : FileTree {
    private readonly ResourceProvider3 provider;
    public PackageArchive(ResourceProvider3 doc) => this.provider = doc;
    public PackageArchive(ResourceProvider3 doc, string basePath) : this(doc) {
        // The file is needed only while Load runs, because ReadEntries writes every entry into its
        // ContentFile's own stream.
        using (var zipFile = new System.IO.FileStream(basePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
        {
            this.Load(zipFile);
        }
    }
    /// <summary>
    /// The caller keeps ownership of stream; it is not disposed here.
    /// </summary>
    public PackageArchive(ResourceProvider3 doc, System.IO.Stream stream) : this(doc) => this.Load(stream);
    public override void OnReadStream(System.IO.Stream os) {

        // Each entry is passed to the DiagnosticSink under its path with every leading '/'
        // trimmed, and AttachStream runs once after all entries.
        var glider = new DiagnosticSink(this.provider, os);

        foreach (ContentFile file in this.GetEntries())
        {
            // Rewinding is needed because an earlier read, for example through GetStream, can
            // leave the position at the end.
            file.GetContentStream().Position = 0;

            glider.WriteNamedStream(TrimLeadingSlash(file.GetSourcePath()), file.GetContentStream());
        }
        glider.AttachStream();
    }
    public void WriteEntries(System.IO.Stream os) {
        byte[] content;
        foreach (ContentFile file in this.GetEntries())
        {
            file.GetContentStream().Position = 0;
            // Entries are written back to back with no separator, and each content stream is
            // closed after its bytes are copied.
            content = new byte[file.GetContentStream().Length];
            file.GetContentStream().Read(content, 0, content.Length);
            file.GetContentStream().Close();
            os.Write(content, 0, content.Length);
        }
        os.Flush();
    }
    /// <summary>
    /// Order matters. Entries must exist before ReadContentTypes can find its document through
    /// GetStream, and the type map must be built before AssignContentTypes. ResolveEntries runs
    /// last.
    /// </summary>
    private void Load(System.IO.Stream zipFile) {

        ReadEntries(zipFile);
        System.Collections.Generic.IDictionary<string, string> url2Uri = this.ReadContentTypes();
        this.AssignContentTypes(url2Uri);
        this.ResolveEntries();
    }
    private void ReadEntries(System.IO.Stream zipFile) {

        var z = new StreamEntryReader(this.provider, zipFile);
        while (z.Advance())
        {
            // Each path gets ToEntryPath's decoded prefix and forward slashes. The content is
            // written into the new entry's stream, which is then rewound so the first reader
            // starts at 0.
            var fileFromZip = new ContentFile(ToEntryPath(z.ReadString()), string.Empty);
            this.GetEntries().ctmv(fileFromZip);
            z.WriteTo(fileFromZip.GetContentStream());
            fileFromZip.GetContentStream().Position = 0;
        }
    }
    public System.IO.Stream GetStream(string filePath) {
        // An exact match returns the entry's own stream without rewinding or copying; every other
        // request returns a new MemoryStream positioned at 0.
        if (this.GetEntries().ctmw(filePath)){
            return this.GetEntry(filePath).GetContentStream();
        }

        System.IO.MemoryStream result;
        System.Collections.Generic.IDictionary<int, System.IO.Stream> numberedAndSortedFiles;
        string fileName;
        int i;
        // The requested path goes through three decoded replacements and is placed into a decoded
        // format string. This forms a case-insensitive regular expression, and a named group of
        // each match supplies an integer.
        string fileNamePattern = string.Format(StringDecoder2.GetString(1580466020), filePath.Replace(StringDecoder2.GetString(1580704052), StringDecoder2.GetString(1580465928)).Replace(StringDecoder2.GetString(1580709942), StringDecoder2.GetString(1580465923)).Replace(StringDecoder2.GetString(1580709332), StringDecoder2.GetString(1580465946)));
        // SortedList keeps the streams in numeric order for concatenation. Two matches with the
        // same number make Add throw ArgumentException.
        numberedAndSortedFiles = new System.Collections.Generic.SortedList<int, System.IO.Stream>();
        foreach (ContentFile file in this.GetEntries())
        {

            var match = System.Text.RegularExpressions.Regex.Match(file.GetSourcePath(), fileNamePattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            if (!match.Success){
                continue;
            }
            numberedAndSortedFiles.Add(int.Parse(match.Groups[StringDecoder2.GetString(1580719122)].Captures[0].Value), file.GetContentStream());
        }
        result = new System.IO.MemoryStream();
        if (numberedAndSortedFiles.Values.Count == 0){
            // Skips leading '.', '/' and '\' characters, so "../a\b.xml" becomes "a\b.xml" and
            // then "a/b.xml". If every character is skipped, i equals the length and the whole
            // path is used.
            for (i = 0; i < filePath.Length; i++)
            {
                char currCh = filePath[i];
                if ((currCh != '.') && (currCh != '/')){
                    if (currCh != '\\'){
                        break;
                    }
                    continue;
                }
                continue;
            }

            if ((i > 0) && (i < filePath.Length)){
                fileName = filePath.Substring(i);
            }
            else{
                fileName = filePath;
            }

            fileName = fileName.Replace('\\', '/');
            if (!string.IsNullOrEmpty(fileName)){
                foreach (ContentFile file in this.GetEntries())
                {
                    // Only the first entry whose path ends with the name, ignoring case, is
                    // copied; with no match or an empty name the result stays empty.
                    if (file.GetSourcePath().EndsWith(fileName, System.StringComparison.InvariantCultureIgnoreCase)){
                        DataHelpers.CopyStream(file.GetContentStream(), result);
                        break;
                    }
                }
            }
        }
        else{
            foreach (System.IO.Stream sortedFile in numberedAndSortedFiles.Values)
            {
                DataHelpers.CopyStream(sortedFile, result);
            }
        }
        result.Seek(0, System.IO.SeekOrigin.Begin);
        return result;
    }
    private System.Collections.Generic.IDictionary<string, string> ReadContentTypes() {

        System.Collections.Generic.IDictionary<string, string> result = new System.Collections.Generic.Dictionary<string, string>();

        var x = new XmlReaderWrapper(this.GetStream(StringDecoder2.GetString(1580713638)));

        // Elements that go to ReadDefaultEntry or ReadOverrideEntry continue at once; any other
        // element is passed over with SkipUntilEnd.
        while (x.SeekElement(StringDecoder2.GetString(1580712267)))
        {
            string elementName = x.GetLocalName();
            if (!(elementName == StringDecoder2.GetString(1580712385))){
                if (elementName == StringDecoder2.GetString(1580712433)){
                    ReadOverrideEntry(x, result);
                    continue;
                }
            }
            else {
                ReadDefaultEntry(x, result);
                continue;
            }

            x.SkipUntilEnd();
        }
        return result;
    }
    private static void ReadDefaultEntry(XmlReaderWrapper x, System.Collections.Generic.IDictionary<string, string> result) {

        string address = null;
        string nds = null;
        // Reads the value attribute and a key attribute by decoded names; any other attribute is
        // ignored.
        while (x.HasNamespacedAttribute())
        {

            string attributeName = x.GetLocalName();

            if (attributeName == StringDecoder2.GetString(1580712423)){
                address = x.GetValue();
                continue;
            }
            if (attributeName == StringDecoder2.GetString(1580712407)){
                nds = x.GetValue();
            }
        }
        // An entry is dropped unless both values have text. A repeated key keeps the last value,
        // so a later entry replaces an earlier one with the same key.
        if (DataHelpers.HasText(address) && DataHelpers.HasText(nds)){

            if (result.ContainsKey(nds)){
                result[nds] = address;
                return;
            }
            result.Add(nds, address);
        }
    }
    /// <summary>
    /// Shares the result dictionary and the value attribute name with ReadDefaultEntry but takes
    /// its key from a different attribute, so both kinds of entry are looked up in one map.
    /// </summary>
    private static void ReadOverrideEntry(XmlReaderWrapper x, System.Collections.Generic.IDictionary<string, string> result) {

        string address = null;
        string nds = null;
        while (x.HasNamespacedAttribute())
        {

            string attributeName = x.GetLocalName();
            if (attributeName == StringDecoder2.GetString(1580712326)){
                nds = x.GetValue();
                continue;
            }

            if (attributeName == StringDecoder2.GetString(1580712423)){
                address = x.GetValue();
            }
        }

        if (DataHelpers.HasText(address) && DataHelpers.HasText(nds)){

            if (result.ContainsKey(nds)){
                result[nds] = address;
                return;
            }
            result.Add(nds, address);
        }
    }
    private void AssignContentTypes(System.Collections.Generic.IDictionary<string, string> url2Uri) {
        string byPath;
        string docType;

        foreach (ContentFile file in this.GetEntries())
        {

            // A value keyed by the entry's full path wins. Otherwise the value keyed by
            // GetExtension is used, and the title is null when neither exists.
            if (!url2Uri.ContainsKey(file.GetSourcePath())){
                byPath = null;
            }
            else{
                byPath = url2Uri[file.GetSourcePath()];
            }
            docType = byPath;

            if (!DataHelpers.HasText(docType)){
                docType = url2Uri.ContainsKey(file.GetExtension()) ? url2Uri[file.GetExtension()] : null;
            }

            file.SetTitle(docType);
        }
    }
    private static string TrimLeadingSlash(string fileName) {

        // Removes every leading '/', not just one.
        return fileName.TrimStart(new char[]{'/'});
    }
    private static string ToEntryPath(string file) {

        return StringDecoder2.GetString(1580711127) + file.Replace('\\', '/');
    }
}
