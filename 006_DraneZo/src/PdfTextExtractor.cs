/*
 * Extracts the text of PDF pages in one of two ways. The first is a byte-level route:
 * OpenFileForIndexing indexes every object's byte range, walks the page tree from the trailer, and
 * builds one PdfTextStreamParser per page, which TrimPageTexts later runs. The second is a
 * Document route: the LoadFrom* methods open a Document and build a shared font map once, then
 * ExtractAllText or ExtractPageText decode page content streams with it. The Document route falls
 * back to a TextAbsorber whenever decoding throws or its output fails LooksLikeUtf8Text. The
 * fallback reopens the source from the remembered path or stream and password, so one of the
 * Open/Load methods must run before any extraction call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using DraneZo.GroupProcessor;
using Document = DraneZo.Document;
using Page = DraneZo.Page;
using TextAbsorber = DraneZo.Text.TextAbsorber;
using TextExtractionOptions = DraneZo.Text.TextExtractionOptions;

/// <summary>
/// Besides extraction, the class acts as an IContextStore: the ContextEntry it holds is handed to
/// every Document it creates.
/// </summary>
internal sealed class PdfTextExtractor : IPdfTypeExtractor, IDocumentTextExtractor, IDocumentPageTextExtractor, IDisposable, IContextStore
{
    /// <summary>
    /// Byte range from object start to object end for each indirect object found by IndexObjects.
    /// When a reference appears twice, the first range is kept. 2014 is only the initial capacity.
    /// </summary>
    private readonly Dictionary<ObjectReference, Pair5<long>> objectOffsets = new Dictionary<ObjectReference, Pair5<long>>(2014);
    /// <summary>
    /// Keyed by 1-based page number in page-tree order. Each value carries the page's byte range
    /// (Template), a snapshot of inherited resources (Options), a Completed flag, the parser
    /// (Completion), and the extracted text (ErrorMessage) once TrimPageTexts has run.
    /// </summary>
    public readonly Dictionary<int, ValueRequest<long>> PageContents = new Dictionary<int, ValueRequest<long>>(256);
    /// <summary>
    /// Cached page count so PageCount still answers after ExtractAllText has disposed the document.
    /// </summary>
    private int pageCount;
    private ByteReader2 reader;
    private string filePath;
    /// <summary>
    /// Password and stream are remembered so the absorber fallback can reopen exactly the same
    /// source.
    /// </summary>
    private string password;
    private Stream inputStream;
    private string version;
    private ObjectReference rootReference;
    /// <summary>
    /// Set by FindPagesRoot. ReadInfo only searches the trailer for /Info when this has a value.
    /// </summary>
    private long? trailerOffset;
    private string headerVersion;
    /// <summary>
    /// Chooses how FindPagesRoot locates the trailer: a forward search from offset 0 when true,
    /// otherwise a search through cplu.
    /// </summary>
    private bool trailerAtStart;

    /// <summary>
    /// True after any Open/Load call. Any PrepareTextExtraction* method sets it false, and from
    /// then on the extract methods go straight to the absorber.
    /// </summary>
    private bool fastExtraction;
    private Document document;
    private TextAbsorber textAbsorber;            // not used for fast‑extract path
    private NamedItemMap fontMappings;            // cached font dictionary
    /// <summary>
    /// Null until set through IContextStore.SetContext. Whatever value it has at load time is
    /// passed to the new Document.
    /// </summary>
    private ContextEntry contextEntry;

    internal PdfTextExtractor()
    {
    }

    /// <summary>
    /// Byte-level route that never creates a Document. The call order matters: ReadTrailerInfo
    /// supplies the header version, file length and trailer position; IndexObjects must fill
    /// objectOffsets before FindPagesRoot and CollectPages, because every reference is resolved
    /// through that dictionary; only then is each page given its parser.
    /// </summary>
    internal void OpenFileForIndexing(string path, int bufferSize, bool warmUp)
    {
        filePath = path;
        if (warmUp)
        {
            // The delegate is cached in a static field by ??=, so later calls reuse it. Reading
            // Count on the thread pool forces CharTables to initialize away from the calling
            // thread.
            ThreadPool.QueueUserWorkItem(WorkItemCallbacks.OpenFileCallback ??= delegate(object state)
            {
                _ = CharTables.dkil.Count;
            });
        }
        // Sets the calling thread's culture to invariant, so number and text handling does not
        // depend on the user's locale. The setting outlives this call.
        Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        ByteTextHelpers.ReadTrailerInfo(path, out this.headerVersion, out long fileLength, out this.trailerAtStart);
        // The file is opened read-only with FileShare.Read, so other readers can still open it.
        // Dispose releases the reader.
        this.reader = new ByteReader2(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read, bufferSize), bufferSize, this.objectOffsets, fileLength);
        this.IndexObjects();
        // Passed by ref into CollectPages, which post-increments it per leaf page, so pages are
        // numbered 1, 2, 3 in the order they are visited.
        int pageNumber = 1;
        // Working map of resources inherited from ancestor page-tree nodes. CollectPages adds to
        // and removes from it while it recurses.
        NamedItemMap resources = new NamedItemMap();
        this.CollectPages(this.FindPagesRoot(out this.rootReference, out this.trailerOffset), ref pageNumber, ref resources);
        this.pageCount = this.PageContents.Count;
        // Relies on PageContents keys being exactly 1..Count, which the single post-incremented
        // counter in CollectPages guarantees.
        for (int pageIndex = 1; pageIndex <= this.PageContents.Count; pageIndex++)
        {
            this.CreatePageParser(this.PageContents[pageIndex]);
        }
        this.fastExtraction = true;
    }

    /// <summary>
    /// Document route from a file path. The font map is built once here for all pages, so a font
    /// resource problem surfaces as an exception from this call.
    /// </summary>
    internal void LoadFromPath(string path, int bufferSize, bool warmUp)
    {
        filePath = path;

        if (warmUp)
        {
            ThreadPool.QueueUserWorkItem(WorkItemCallbacks.LoadPathCallback ??= new WaitCallback(WorkItemCallbacks.Instance.WarmUpWorkerOne));
        }

        // Like the other load methods, forces the invariant culture on the current thread before
        // parsing.
        Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        document = new Document(filePath);
        ((IContextStore)document).SetContext(contextEntry);
        // Any exception thrown while building the map propagates out of this method; it is not
        // caught here.
        fontMappings = BuildResourceMap(document);
        fastExtraction = true;
    }

    /// <summary>
    /// Same as LoadFromPath but reads from a caller-supplied stream. The stream is remembered for
    /// the fallback and is not disposed by this class.
    /// </summary>
    internal void LoadFromStream(Stream stream, int bufferSize, bool warmUp)
    {
        inputStream = stream;
        if (warmUp)
            ThreadPool.QueueUserWorkItem(WorkItemCallbacks.LoadStreamCallback ??= new WaitCallback(WorkItemCallbacks.Instance.WarmUpWorkerTwo));

        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        document = new Document(inputStream);
        ((IContextStore)document).SetContext(contextEntry);
        fontMappings = BuildResourceMap(document);
        fastExtraction = true;
    }

    /// <summary>
    /// Password variant of LoadFromPath. The password is stored so a fallback reopen can decrypt
    /// again.
    /// </summary>
    internal void LoadFromPathWithPassword(string path, string documentPassword, int bufferSize, bool warmUp)
    {
        filePath = path;
        password = documentPassword;
        if (warmUp)
            ThreadPool.QueueUserWorkItem(WorkItemCallbacks.LoadPathPasswordCallback ??= new WaitCallback(WorkItemCallbacks.Instance.WarmUpWorkerThree));

        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        document = new Document(filePath, documentPassword);
        ((IContextStore)document).SetContext(contextEntry);
        fontMappings = BuildResourceMap(document);
        fastExtraction = true;
    }

    /// <summary>
    /// Stream-plus-password variant. Both are stored for the fallback path.
    /// </summary>
    internal void LoadFromStreamWithPassword(Stream stream, string documentPassword, int bufferSize, bool warmUp)
    {
        inputStream = stream;
        password = documentPassword;
        if (warmUp)
            ThreadPool.QueueUserWorkItem(WorkItemCallbacks.LoadStreamPasswordCallback ??= new WaitCallback(WorkItemCallbacks.Instance.WarmUpWorkerFour));

        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        document = new Document(inputStream, documentPassword);
        ((IContextStore)document).SetContext(contextEntry);
        fontMappings = BuildResourceMap(document);
        fastExtraction = true;
    }

    // ------------------------------------------------------------------
    //  Open fallback – fast extraction not possible (use TextAbsorber)
    // ------------------------------------------------------------------
    internal void PrepareTextExtractionFromPath(string path)
    {
        fastExtraction = false;
        if (document == null)
            document = new Document(path);
        ((IContextStore)document).SetContext(contextEntry);
        // A new absorber on every call discards text accumulated by an earlier one, which
        // ExtractPageText relies on to read only the visited page.
        textAbsorber = new TextAbsorber(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Raw));
    }

    /// <summary>
    /// Stream counterpart of PrepareTextExtractionFromPath with the same reuse rule for an open
    /// document.
    /// </summary>
    internal void PrepareTextExtractionFromStream(Stream stream)
    {
        fastExtraction = false;
        if (document == null)
            document = new Document(stream);
        ((IContextStore)document).SetContext(contextEntry);
        textAbsorber = new TextAbsorber(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Raw));
    }

    /// <summary>
    /// Password counterpart for a path. The password only matters when a new Document has to be
    /// opened.
    /// </summary>
    internal void PrepareTextExtractionFromPathWithPassword(string path, string documentPassword)
    {
        fastExtraction = false;
        if (document == null)
            document = new Document(path, documentPassword);
        ((IContextStore)document).SetContext(contextEntry);
        textAbsorber = new TextAbsorber(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Raw));
    }

    /// <summary>
    /// Password counterpart for a stream, with the same reuse rule.
    /// </summary>
    internal void PrepareTextExtractionFromStreamWithPassword(Stream stream, string documentPassword)
    {
        fastExtraction = false;
        if (document == null)
            document = new Document(stream, documentPassword);
        ((IContextStore)document).SetContext(contextEntry);
        textAbsorber = new TextAbsorber(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Raw));
    }

    /// <summary>
    /// Scans the whole file once, from the start, pairing each object start found by cplv with the
    /// next end found by cplw. A -1 from either stops the scan, so a trailing object with no end is
    /// not indexed.
    /// </summary>
    private void IndexObjects()
    {
        long searchFrom = 0L;
        while (true)
        {
            long objectStart = this.reader.cplv(searchFrom, out var reference);
            if (objectStart == -1L)
                break;

            // Jumps a fixed CodeTables3 length past the match, so the next search does not find
            // the same start again.
            searchFrom = objectStart + CodeTables3.Table0Length;
            long objectEnd = this.reader.cplw(searchFrom);
            if (objectEnd == -1L)
                break;

            searchFrom = objectEnd + CodeTables3.ebch;
            Pair5<long> range = new Pair5<long>(objectStart, objectEnd);
            // Dictionary.Add throws ArgumentException on a repeated reference. Catching it keeps
            // the first occurrence's range and lets the scan continue.
            try
            {
                this.objectOffsets.Add(reference, range);
            }
            catch (ArgumentException)
            {
                // duplicate reference – ignore
            }
        }
    }

    /// <summary>
    /// Follows trailer → /Root → catalog object → /Pages, returning the byte range of the page-tree
    /// root. Each step resolves a reference through objectOffsets, so an object IndexObjects did
    /// not find causes a KeyNotFoundException.
    /// </summary>
    private Pair5<long> FindPagesRoot(out ObjectReference root, out long? trailer)
    {
        if (this.trailerAtStart)
        {
            trailer = this.reader.cplq(0L, Keyword.Trailer);
        }
        else
        {
            trailer = this.reader.cplu(Keyword.Trailer);
        }

        // The /Root key is searched from just past the trailer keyword. cplx then reads the
        // reference that follows it into root, which is kept for ReadVersion, ReadMetadata and
        // ReadInfo.
        long rootKey = this.reader.cplq(trailer.Value + CodeTables3.Table2Length, Keyword.Root);
        this.reader.cplx(rootKey + CodeTables3.Table3Length, out root);
        Pair5<long> rootRange = this.objectOffsets[root];
        // This overload bounds the search to the catalog's own byte range, so a /Pages key in
        // another object is not matched.
        long pagesKey = this.reader.cplq(rootRange.First, rootRange.Second, Keyword.Pages);
        this.reader.cplx(pagesKey + CodeTables3.Table5Length, out ObjectReference pagesReference);
        return this.objectOffsets[pagesReference];
    }

    /// <summary>
    /// Recursive page-tree walk. A node with /Kids is an intermediate node: its /Resources are
    /// pushed into inheritedResources, its kids are visited, and the resources are popped at the
    /// closing ']'. A node without /Kids is a leaf and becomes one PageContents entry.
    /// </summary>
    private void CollectPages(Pair5<long> node, ref int pageNumber, ref NamedItemMap inheritedResources)
    {
        // Throws InsufficientExecutionStackException instead of overflowing the stack on a very
        // deep page tree.
        RuntimeHelpers.EnsureSufficientExecutionStack();
        long kidsPosition = this.reader.cplq(node.First, node.Second, Keyword.Kids);
        if (kidsPosition != -1L)
        {
            string[] resourceKeys = null;
            FontMapping[] resourceValues = null;
            NamedItemMap resources = new NamedItemMap();
            long resourcesPosition = this.reader.cplq(node.First, node.Second, Keyword.Resources);
            if (resourcesPosition != -1L)
            {
                Pair5<long> resourcesRange = new Pair5<long>(resourcesPosition, node.Second);
                TagNode2 resourcesNode = new TagNode2();
                this.ParseSyntaxObject(resourcesRange, resourcesNode, false);
                resources = resourcesNode.BuildTree(this.objectOffsets);
                resourceKeys = resources.GetKeys();
                resourceValues = resources.GetValues();
                // Added before the kids are visited, so every leaf below this node sees these
                // entries in its snapshot.
                for (int index = 0; index < resources.Count; index++)
                {
                    inheritedResources.Add(resourceKeys[index], resourceValues[index]);
                }
            }

            kidsPosition += CodeTables3.Table4Length;
            while (true)
            {
                // Inside the /Kids array, a digit starts an object reference, ']' (byte 93) ends
                // the array, and any other byte, such as a space, is stepped over by
                // kidsPosition++.
                if (!ByteTextHelpers.IsAsciiDigit(this.reader[kidsPosition]))
                {
                    if (this.reader[kidsPosition] == 93)
                    {
                        // Removes this node's entries so sibling subtrees do not inherit them.
                        // When the node had no /Resources, resources.Count is 0, so the null
                        // resourceKeys is never read.
                        for (int index = 0; index < resources.Count; index++)
                        {
                            inheritedResources.Remove(resourceKeys[index]);
                        }
                        return;
                    }
                }
                else
                {
                    // cplx returns the position after the reference. The continue skips the ++ so
                    // no byte is lost.
                    kidsPosition = this.reader.cplx(kidsPosition, out var kidReference);
                    Pair5<long> kid = this.objectOffsets[kidReference];
                    this.CollectPages(kid, ref pageNumber, ref inheritedResources);
                    continue;
                }
                kidsPosition++;
            }
        }

        // Snapshot taken per leaf. For example, a /Pages node with font /F1 and two kids gives
        // both pages /F1, and later removal of /F1 from the working map does not change these
        // copies.
        ValueRequest<long> pageContent = new ValueRequest<long>(node, inheritedResources.CloneWithCopies());
        this.PageContents.Add(pageNumber++, pageContent);
    }

    /// <summary>
    /// Prepares one page for the byte-level route. It reads the /Contents reference, merges the
    /// page's own /Resources over the inherited snapshot, and builds a parser over the raw bytes of
    /// the contents object. Completed becomes true only when the page had its own /Resources, which
    /// keeps a later call from merging again.
    /// </summary>
    private void CreatePageParser(ValueRequest<long> page)
    {
        Pair5<long> pageRange = page.Template;
        long contentsPosition = this.reader.cplq(pageRange.First, pageRange.Second, Keyword.Contents);
        // Expects /Contents to be followed by a single indirect reference, which is resolved to
        // one object range.
        this.reader.cplx(contentsPosition + CodeTables3.ebcr, out ObjectReference contentsReference);
        if (!page.Completed)
        {
            long resourcesPosition = this.reader.cplq(pageRange.First, pageRange.Second, Keyword.Resources);
            if (resourcesPosition != -1L)
            {
                Pair5<long> resourcesRange = new Pair5<long>(resourcesPosition, pageRange.Second);
                TagNode2 resourcesNode = new TagNode2();
                this.ParseSyntaxObject(resourcesRange, resourcesNode, false);
                NamedItemMap resources = resourcesNode.BuildTree(this.objectOffsets);
                string[] resourceKeys = resources.GetKeys();
                FontMapping[] resourceValues = resources.GetValues();
                for (int index = 0; index < resources.Count; index++)
                {
                    // Remove-then-add lets a page-level resource replace an inherited entry of the
                    // same name instead of raising a duplicate-key error.
                    if (page.Options.ContainsKey(resourceKeys[index]))
                    {
                        page.Options.Remove(resourceKeys[index]);
                    }
                    page.Options.Add(resourceKeys[index], resourceValues[index]);
                }
                page.Completed = true;
            }
        }
        Pair5<long> contentsRange = this.objectOffsets[contentsReference];
        byte[] contentBytes = this.reader.cpma(contentsRange.First, contentsRange.Second);
        // The parser gets the page's merged resource map and false as its flag, unlike the
        // Document route, which passes the shared fontMappings and true.
        page.Completion = new PdfTextStreamParser(contentBytes, page.Options, false);
    }

    /// <summary>
    /// Recursive-descent parse of dictionary syntax within range, building a TagNode2 tree. Each
    /// /Key becomes a child whose tag is the key's bytes, including the slash, and whose data is
    /// the value's bytes. An indirect value also gets the referenced object's raw bytes in payload
    /// and is parsed in valueOnly mode. In valueOnly mode the first name found is stored in
    /// node.data and parsing stops. The return value is where parsing stopped: the second '&gt;' of
    /// a closing '&gt;&gt;', or the range end.
    /// </summary>
    public long ParseSyntaxObject(Pair5<long> range, TagNode2 node, bool valueOnly)
    {
        RuntimeHelpers.EnsureSufficientExecutionStack();
        long position = range.First;
        byte current = 0;

        for (; position < range.Second; position++)
        {
            current = this.reader[position];

            // Two '<' bytes open a dictionary. Parsing continues inside it on the same node and
            // its result ends this call, so '<<' at the top of a range simply skips the opener.
            if (current == 60 && this.reader[position + 1] == 60)
            {
                Pair5<long> nested = new Pair5<long>(position + 2, range.Second);
                return this.ParseSyntaxObject(nested, node, false);
            }

            // Returning the second '>' lets a caller's for-loop ++ resume just after the
            // dictionary.
            if (current == 62 && this.reader[position + 1] == 62)
                return position + 1;

            // A '/' starts a name. nameStart captures the slash position before the increment, so
            // the copied bytes include the slash.
            if (current == 47)
            {
                long nameStart = position++;
                this.reader.cpmc(ref position);
                byte[] name = this.reader.cpma(nameStart, position);
                if (valueOnly)
                {
                    node.data = name;
                    return position;
                }
                TagNode2 child = new TagNode2 { tag = name };
                node.AddChild(child);
                // cpme moves position to where the key's value begins, so current now holds the
                // value's first byte.
                this.reader.cpme(ref position);
                current = this.reader[position];
                if (ByteTextHelpers.IsAsciiDigit(current))
                {
                    // cpmd succeeds only when the digits form an object reference. Otherwise the
                    // digits are copied as a plain number below.
                    if (this.reader.cpmd(position, out ObjectReference reference, out long next))
                    {
                        position = next;
                        Pair5<long> target = this.objectOffsets[reference];
                        child.payload = this.reader.cpma(target.First, target.Second);
                        // Parsing the target in valueOnly mode stores the first name found in that
                        // object as child.data.
                        this.ParseSyntaxObject(target, child, true);
                        continue;
                    }
                    long valueStart = position;
                    this.reader.cpmc(ref position);
                    child.data = this.reader.cpma(valueStart, position);
                    // Steps back one byte because the for-loop's ++ would otherwise skip the byte
                    // right after the value.
                    position--;
                    continue;
                }

                if (current == 60 && this.reader[position + 1] == 60)
                {
                    Pair5<long> nested = new Pair5<long>(position + 2, range.Second);
                    // A nested dictionary value gets its own children. The returned position is
                    // the second '>', which the loop's ++ then passes.
                    position = this.ParseSyntaxObject(nested, child, false);
                }
                else if (current == 47)
                {
                    long valueNameStart = position++;
                    this.reader.cpmc(ref position);
                    child.data = this.reader.cpma(valueNameStart, position);
                    position--;
                }
                else if (current == 91)
                {
                    // Arrays are copied raw up to and including the first ']'. For example, "[0 0
                    // 612 792]" is stored as all 13 bytes.
                    long start = position++;
                    while (position < range.Second && this.reader[position] != 93)
                        position++;
                    child.data = this.reader.cpma(start, position + 1);
                }
                else if (current == 45 || current == 43 || current == 46)
                {
                    long numberStart = position;
                    this.reader.cpmc(ref position);
                    child.data = this.reader.cpma(numberStart, position);
                    position--;
                }
                else if (current == 102 && this.reader[position + 1] == 97 && this.reader[position + 2] == 108
                    && this.reader[position + 3] == 115 && this.reader[position + 4] == 101)
                {
                    child.data = CodeTables3.Table18Bytes;
                }
                else if (current == 116 && this.reader[position + 1] == 114 && this.reader[position + 2] == 117 && this.reader[position + 3] == 101)
                {
                    child.data = CodeTables3.Table17Bytes;
                }
                else if (current == 40)
                {
                    long textStart = position + 1;
                    position = textStart;
                    int depth = 1;
                    while (position < range.Second)
                    {
                        if (this.reader[position] == 41 && !this.IsEscaped(position, textStart))   // escape \)
                        {
                            if (--depth == 0)
                                break;
                        }
                        else if (this.reader[position] == 40 && !this.IsEscaped(position, textStart))
                        {
                            depth++;
                        }
                        position++;
                    }
                    child.data = this.reader.cpma(textStart, position);
                }
                else if (current == 110 && this.reader[position + 1] == 117 && this.reader[position + 2] == 108 && this.reader[position + 3] == 108)
                {
                    child.data = CodeTables3.Table19Bytes;
                }
            }
            else if (current == 91)
            {
                long arrayStart = position++;
                while (position < range.Second && this.reader[position] != 93)
                    position++;
                node.data = this.reader.cpma(arrayStart, position + 1);
            }
            else if (current == 45 || current == 43 || current == 46)
            {
                long numberStart = position;
                this.reader.cpmc(ref position);
                node.data = this.reader.cpma(numberStart, position);
                position--;
            }
            else if (current == 102 && this.reader[position + 1] == 97 && this.reader[position + 2] == 108 && this.reader[position + 3] == 115 && this.reader[position + 4] == 101)
            {
                node.data = CodeTables3.Table18Bytes;
            }
            else if (current == 116 && this.reader[position + 1] == 114 && this.reader[position + 2] == 117 && this.reader[position + 3] == 101)
            {
                node.data = CodeTables3.Table17Bytes;
            }
            else if (current == 40)
            {
                long textStart = position + 1;
                position = textStart;
                int depth = 1;
                while (position < range.Second)
                {
                    if (this.reader[position] == 41 && !this.IsEscaped(position, textStart))   // escape \)
                    {
                        if (--depth == 0)
                            break;
                    }
                    else if (this.reader[position] == 40 && !this.IsEscaped(position, textStart))
                    {
                        depth++;
                    }
                    position++;
                }
                node.data = this.reader.cpma(textStart, position);
            }
            else if (current == 110 && this.reader[position + 1] == 117 && this.reader[position + 2] == 108 && this.reader[position + 3] == 108)
            {
                node.data = CodeTables3.Table19Bytes;
            }
        }
        return position;
    }

    /// <summary>
    /// Counts the consecutive backslashes immediately before position, not going back past start.
    /// An odd count means the byte is escaped. For example, one backslash before ')' is escaped,
    /// while two backslashes leave it unescaped.
    /// </summary>
    private bool IsEscaped(long position, long start)
    {
        int count = 0;
        while (position - 1 - count >= start && this.reader[position - 1 - count] == 92)
            count++;
        return (count & 1) == 1;
    }

    /// <summary>
    /// The catalog's /Version entry takes precedence over the header version. The value is read
    /// from just after the next '/' up to the first delimiter, so the slash is excluded. This needs
    /// rootReference, which only the indexing route sets.
    /// </summary>
    private string ReadVersion()
    {
        Pair5<long> rootRange = this.objectOffsets[this.rootReference];
        long position = this.reader.cplq(rootRange.First, rootRange.Second, Keyword.Version);
        string text;
        if (position != -1L)
        {
            position += CodeTables3.Table21Length;
            while (this.reader[position] != 47)
            {
                position++;
            }
            long valueStart = position + 1;
            position = valueStart;
            while (!ByteTextHelpers.IsDelimiter(this.reader[position]))
            {
                position++;
            }
            text = this.reader.cpmb(valueStart, position);
        }
        else
        {
            text = this.headerVersion;
        }
        return text;
    }

    /// <summary>
    /// Returns the raw bytes between the stream keyword and endstream of the catalog's /Metadata
    /// object, or null when the catalog has no /Metadata key.
    /// </summary>
    private byte[] ReadMetadata()
    {
        Pair5<long> rootRange = this.objectOffsets[this.rootReference];
        long position = this.reader.cplq(rootRange.First, rootRange.Second, Keyword.Metadata);
        if (position != -1L)
        {
            position += CodeTables3.Table24Length;
            this.reader.cplx(position, out ObjectReference metadataReference);
            Pair5<long> metadataRange = this.objectOffsets[metadataReference];
            // The stream data is taken to start a fixed CodeTables3 length after the stream
            // keyword found inside the metadata object's range.
            long dataStart = this.reader.cplq(metadataRange.First, metadataRange.Second, Keyword.Stream) + CodeTables3.ebct;
            long dataEnd = this.reader.cplu(metadataRange.Second, Keyword.EndStream);
            return this.reader.cpma(dataStart, dataEnd);
        }
        return null;
    }

    /// <summary>
    /// Looks for /Info after the trailer first, then inside the catalog, and returns null when
    /// neither has it or when its value is neither a reference nor an inline dictionary.
    /// </summary>
    private Dictionary<string, string> ReadInfo()
    {
        if (this.trailerOffset != null)
        {
            long position = this.reader.cplq(this.trailerOffset.Value, Keyword.Info);
            if (position != -1L)
            {
                position += CodeTables3.Table23Length;
                return this.ParseInfoDictionary(position);
            }
        }
        Pair5<long> rootRange = this.objectOffsets[this.rootReference];
        long rootPosition = this.reader.cplq(rootRange.First, rootRange.Second, Keyword.Info);
        if (rootPosition != -1L)
        {
            rootPosition += CodeTables3.Table23Length;
            return this.ParseInfoDictionary(rootPosition);
        }
        return null;
    }

    /// <summary>
    /// Accepts either an object reference or an inline dictionary after leading whitespace, then
    /// flattens the parsed entries into ASCII key/value strings. Keys keep their leading slash. A
    /// repeated key throws from Dictionary.Add.
    /// </summary>
    private Dictionary<string, string> ParseInfoDictionary(long position)
    {
        Pair5<long> range = null;
        while (ByteTextHelpers.IsWhitespace(this.reader[position]))
        {
            position += 1L;
        }
        if (ByteTextHelpers.IsAsciiDigit(this.reader[position]))
        {
            if (this.reader.cpmd(position, out ObjectReference reference, out long next))
            {
                range = this.objectOffsets[reference];
            }
        }
        else if (this.reader[position] == 60 && this.reader[position + 1L] == 60)
        {
            long start = position;
            position += 2L;
            int depth = 1;
            while (true)
            {
                if (this.reader[position] == 60 && this.reader[position + 1L] == 60)
                {
                    depth++;
                    // Together with the shared += 1 at the bottom of the loop, this skips both
                    // bytes of the pair so they are not counted twice.
                    position += 1L;
                }
                else if (this.reader[position] == 62 && this.reader[position + 1L] == 62)
                {
                    if (--depth == 0)
                    {
                        break;
                    }
                    position += 1L;
                }
                position += 1L;
            }
            // The range starts at "<<", so ParseSyntaxObject immediately recurses into the
            // dictionary body.
            range = new Pair5<long>(start, position);
        }
        if (range == null)
        {
            return null;
        }
        TagNode2 infoNode = new TagNode2();
        this.ParseSyntaxObject(range, infoNode, false);
        Dictionary<string, string> info = new Dictionary<string, string>();

        foreach (TagNode2 entry in infoNode.children)
            info.Add(Encoding.ASCII.GetString(entry.tag), Encoding.ASCII.GetString(entry.data));

        return info;
    }

    /// <summary>
    /// The absorber's Text grows with every page visited. After each visit, the page's text is
    /// taken as the last length characters of Text, where length is read from hloe() at the page's
    /// 0-based index. For example, a total of 120 characters with length 30 gives Substring(90,
    /// 30).
    /// </summary>
    private string[] ExtractPageTextsWithAbsorber()
    {
        string[] texts = new string[document.Pages.Count];
        int index = 0;
        for (int pageNumber = 1; pageNumber <= document.Pages.Count; pageNumber++)
        {
            Page page = document.Pages[pageNumber];
            textAbsorber.Visit(page);
            int length = textAbsorber.hloe()[pageNumber - 1];
            texts[index++] = textAbsorber.Text.Substring(textAbsorber.Text.Length - length, length);
        }
        return texts;
    }

    /// <summary>
    /// Builds one FontMapping per font resource name across all pages. A name seen on an earlier
    /// page is skipped later, so the same name on two pages maps to the first one found. Each
    /// mapping records the font kind from the subtype string, an optional encoding name or
    /// differences list, and an optional ToUnicode map.
    /// </summary>
    internal NamedItemMap BuildResourceMap(Document source)
    {
        NamedItemMap mappings = new NamedItemMap();
        foreach (Page page in source.Pages)
        {
            // Pages whose font dictionary comes back null are skipped and contribute no mappings.
            INamedValueMap fonts = page.hjxy.__n0016d7b6058b564ddf4268cb().__n0b152bd8813a0cfc16cef856().__nbb4e4400fd47125570dfa427();
            if (fonts == null)
                continue;

            foreach (KeyValuePair<string, IStreamObject> entry in fonts)
            {
                if (mappings.ContainsKey(entry.Key))
                    continue;

                FontMapping mapping = new FontMapping();
                INamedValueMap font = (INamedValueMap)(entry.Value as LazyPdfObject).Resolve();
                // The subtype key and the strings it is compared against come from StringDecoder2.
                // Any subtype not matched below throws, and nothing in this method catches it.
                string subtype = font[StringDecoder2.GetString(1580230355)].ToString();
                if (subtype == StringDecoder2.GetString(1580228608))
                {
                    mapping.Encoding = CMapKind.Type0;
                }
                else if (subtype == StringDecoder2.GetString(1580665695) || subtype == StringDecoder2.GetString(1581149819))
                {
                    mapping.Encoding = CMapKind.Type1;
                }
                else if (subtype == StringDecoder2.GetString(1580665675))
                {
                    mapping.Encoding = CMapKind.TrueType;
                }
                else if (subtype == StringDecoder2.GetString(1580665631))
                {
                    mapping.Encoding = CMapKind.Type3;
                }
                else
                {
                    throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580933565), subtype));
                }

                // The encoding entry is either a name value (HasYuv), stored directly, or a
                // dictionary (HasWav), whose name entry and differences stream are read. Any other
                // form throws.
                IStreamObject encodingEntry = font[StringDecoder2.GetString(1580571784)];
                if (encodingEntry != null)
                {
                    if (encodingEntry.HasYuv())
                    {
                        mapping.SecondaryName = encodingEntry.ToString();
                    }
                    else if (encodingEntry.HasWav())
                    {
                        INamedValueMap encoding = (INamedValueMap)encodingEntry.GetWav().Resolve();
                        if (encoding.ContainsKey(StringDecoder2.GetString(1581129906)))
                        {
                            mapping.SecondaryName = encoding[StringDecoder2.GetString(1581129906)].ToString();
                        }
                        if (encoding.ContainsKey(StringDecoder2.GetString(1580212074)))
                        {
                            Stream differences = encoding[StringDecoder2.GetString(1580212074)].GetStream();
                            byte[] differenceBytes = new byte[differences.Length];
                            differences.Read(differenceBytes, 0, (int)differences.Length);
                            // The differences bytes are read by a ContentStreamReader created
                            // without an object-offset table.
                            mapping.ParseEntries(new ContentStreamReader(differenceBytes, (Dictionary<ObjectReference, Pair5<long>>)null));
                        }
                    }
                    else
                    {
                        throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580933565), encodingEntry.GetType()));
                    }
                }

                IStreamObject toUnicodeEntry = font[StringDecoder2.GetString(1580228946)];
                if (toUnicodeEntry != null)
                {
                    // The ToUnicode entry is resolved as a stream object, and all of its bytes are
                    // handed to ToUnicodeMap.
                    Stream toUnicode = (toUnicodeEntry.GetWav().Resolve() as LayeredContent).Source().GetReadStream();
                    byte[] toUnicodeBytes = new byte[toUnicode.Length];
                    toUnicode.Read(toUnicodeBytes, 0, (int)toUnicode.Length);
                    mapping.Metrics = new ToUnicodeMap(toUnicodeBytes, true);
                }

                mappings.Add(entry.Key, mapping);
            }
        }
        return mappings;
    }

    /// <summary>
    /// Whole-document extraction. The fast route concatenates all page texts only to run the
    /// LooksLikeUtf8Text check. Any exception, including the two thrown on purpose, switches to the
    /// absorber route over a reopened document. Either way the document is disposed afterwards, and
    /// only the page count is kept.
    /// </summary>
    public string[] ExtractAllText()
    {
        string[] texts = null;
        try
        {
            if (!fastExtraction)
                throw new InvalidOperationException(); // force fallback

            texts = ExtractPageTexts();
            StringBuilder builder = new StringBuilder();
            foreach (string pageText in texts)
            {
                builder.Append(pageText);
            }
            if (!ByteTextHelpers.LooksLikeUtf8Text(builder.ToString()))
                throw new InvalidOperationException();
        }
        catch (Exception)
        {
            // fallback to TextAbsorber
            if (inputStream != null)
            {
                if (password != null)
                    PrepareTextExtractionFromStreamWithPassword(inputStream, password);
                else
                    PrepareTextExtractionFromStream(inputStream);
            }
            else if (password != null)
                PrepareTextExtractionFromPathWithPassword(filePath, password);
            else
                PrepareTextExtractionFromPath(filePath);

            texts = ExtractPageTextsWithAbsorber();
        }
        // Saved before Dispose so PageCount keeps answering once document is null.
        pageCount = document.Pages.Count;
        document.Dispose();
        document = null;
        return texts;
    }

    /// <summary>
    ///  Fast path: decodes the page content streams with the cached font mappings
    /// </summary>
    internal string[] ExtractPageTexts()
    {
        string[] text = new string[document.Pages.Count];
        for (int pageNumber = 1; pageNumber <= document.Pages.Count; pageNumber++)
        {
            IStreamObject contents = document.Pages[pageNumber].hjxy.__n0016d7b6058b564ddf4268cb().__ncab206ffab239cdc4b4144c2();
            byte[] contentBytes;
            if (contents.HasAbma())
            {
                // single stream
                var s = contents.GetAbma().Source().GetReadStream();
                contentBytes = new byte[s.Length];
                s.Read(contentBytes, 0, (int)s.Length);
            }
            else if (contents.HasSdl())
            {
                // array of streams
                var ms = new MemoryStream(16384);
                foreach (IStreamObject t in contents as IMutableNodeList)
                {
                    var str = ((t as LazyPdfObject).Resolve() as LayeredContent);
                    byte[] tmp = new byte[str.Source().GetReadStream().Length];
                    str.Source().GetReadStream().Read(tmp, 0, tmp.Length);
                    ms.Write(tmp, 0, tmp.Length);
                }
                contentBytes = new byte[ms.Length];
                ms.Seek(0, SeekOrigin.Begin);
                ms.Read(contentBytes, 0, (int)ms.Length);
            }
            else
            {
                throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580933565), contents.GetType()));
            }

            PdfTextStreamParser parser = new PdfTextStreamParser(contentBytes, this.fontMappings, true);
            text[pageNumber - 1] = parser.ExtractText();
        }
        return text;
    }

    /// <summary>
    /// Byte-level counterpart of ExtractAllText. Each page's parser runs at most once, because its
    /// text is cached in ErrorMessage and a non-null value is reused. Newline, carriage return,
    /// space, form feed and tab are trimmed from both ends. For example, "\n Hello \f" becomes
    /// "Hello".
    /// </summary>
    internal string[] TrimPageTexts()
    {
        for (int index = 0; index < this.PageContents.Count; index++)
        {
            ValueRequest<long> value = this.PageContents[index + 1];
            if (value.ErrorMessage == null)
            {
                value.ErrorMessage = value.Completion.ExtractText();
            }
        }
        string[] texts = new string[this.PageContents.Count];
        for (int index = 0; index < this.PageContents.Count; index++)
        {
            texts[index] = this.PageContents[index + 1].ErrorMessage.Trim('\n', '\r', ' ', '\f', '\t');
        }
        return texts;
    }

    /// <summary>
    ///  Text extraction for a single page (fast path)
    /// </summary>
    internal string ReadPageText(int pageNumber)
    {
        IStreamObject contents = document.Pages[pageNumber].hjxy.__n0016d7b6058b564ddf4268cb().__ncab206ffab239cdc4b4144c2();
        byte[] contentBytes;
        if (contents.HasAbma())
        {
            var s = contents.GetAbma().Source().GetReadStream();
            contentBytes = new byte[s.Length];
            s.Read(contentBytes, 0, (int)s.Length);
        }
        else if (contents.HasSdl())
        {
            var ms = new MemoryStream(16384);
            foreach (IStreamObject t in contents as IMutableNodeList)
            {
                var str = ((t as LazyPdfObject).Resolve() as LayeredContent);
                byte[] tmp = new byte[str.Source().GetReadStream().Length];
                str.Source().GetReadStream().Read(tmp, 0, tmp.Length);
                ms.Write(tmp, 0, tmp.Length);
            }
            contentBytes = new byte[ms.Length];
            ms.Seek(0, SeekOrigin.Begin);
            ms.Read(contentBytes, 0, (int)ms.Length);
        }
        else
        {
            throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580933565), contents.GetType()));
        }

        PdfTextStreamParser parser = new PdfTextStreamParser(contentBytes, fontMappings, true);
        return parser.ExtractText();
    }

    /// <summary>
    /// Single-page extraction with the same fallback rules as ExtractAllText. Because each Prepare
    /// call creates a fresh absorber, Text after one Visit holds only this page. Unlike
    /// ExtractAllText, the document stays open.
    /// </summary>
    public string ExtractPageText(int pageNumber)
    {
        string ret = string.Empty;
        try
        {
            if (!fastExtraction)
                throw new InvalidOperationException(); // force fallback

            string s = ReadPageText(pageNumber);
            ret = s;
            if (!ByteTextHelpers.LooksLikeUtf8Text(ret))
                throw new InvalidOperationException();
        }
        catch (Exception)
        {
            // fallback to TextAbsorber
            if (inputStream != null)
            {
                if (password != null)
                    PrepareTextExtractionFromStreamWithPassword(inputStream, password);
                else
                    PrepareTextExtractionFromStream(inputStream);
            }
            else if (password != null)
                PrepareTextExtractionFromPathWithPassword(filePath, password);
            else
                PrepareTextExtractionFromPath(filePath);

            textAbsorber.Visit(document.Pages[pageNumber]);
            ret = textAbsorber.Text;
        }

        return ret;
    }

    /// <summary>
    /// Reports the live page count while a document is open, and the count saved by ExtractAllText
    /// or OpenFileForIndexing otherwise.
    /// </summary>
    public int PageCount => (document == null) ? pageCount : document.Pages.Count;

    /// <summary>
    /// Releases the byte reader and the document. inputStream is left open; it is not disposed
    /// here.
    /// </summary>
    public void Dispose()
    {
        reader?.Dispose();

        if (document != null)
        {
            document.Dispose();
            document = null;
            textAbsorber = null;
        }
    }

    /// <summary>
    /// Computed once by ReadVersion and cached, so later catalog changes are not re-read.
    /// </summary>
    public string Version
    {
        get
        {
            if (version == null)
            {
                version = ReadVersion();
            }
            return version;
        }
    }

    /// <summary>
    /// Number of distinct indexed objects, which stays 0 unless OpenFileForIndexing has run.
    /// </summary>
    internal int GetObjectCount() => objectOffsets.Count;
    public bool IsFastExtractionUsed => fastExtraction;

    /// <summary>
    /// Stores the context that the load and prepare methods pass to each Document they open.
    /// </summary>
    void IContextStore.SetContext(ContextEntry context) => contextEntry = context;

    ContextEntry IContextStore.GetContext() => contextEntry;

    // Cached thread-pool callbacks that warm up the character tables
    [Serializable]
    private sealed class WorkItemCallbacks
    {
        public static readonly WorkItemCallbacks Instance = new WorkItemCallbacks();
        public static WaitCallback OpenFileCallback, LoadPathCallback, LoadStreamCallback, LoadPathPasswordCallback, LoadStreamPasswordCallback;

        internal void WarmUpWorkerOne(object state) { _ = CharTables.dkil.Count; }
        internal void WarmUpWorkerTwo(object state) { _ = CharTables.dkil.Count; }
        internal void WarmUpWorkerThree(object state) { _ = CharTables.dkil.Count; }
        internal void WarmUpWorkerFour(object state) { _ = CharTables.dkil.Count; }
    }
}
