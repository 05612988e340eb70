/*
 * Holds a paged document of shapes and routes edits, saves and exports through a ResourceRegistry4
 * that tracks the current page and the current shape as 1-based key/value pairs. The parameterless
 * constructor builds a document in memory and adds a selected shape to page 1. The loading
 * constructors read a package from a stream, directly or after converting XPS pages, and then
 * select page 1, shape 1. Navigation, insert and remove methods keep that selection on the same
 * object or a valid neighbour, and the many Add and Create methods draw into whichever shape is
 * current. Save and export paths notify the registry, may refresh shape caches, render, and then
 * report documentSize, which is recomputed only for documents created in memory.
 */
using System;
using System.IO;

internal sealed partial class PresentationDocument : ActionBase, IDisposable
{
    /// <summary>
    /// Creates a document without reading any input; state stays Loading until the first shape
    /// exists.
    /// </summary>
    public PresentationDocument()
    {
        state = DocumentState2.Loading;
        positions = new System.Collections.Generic.Dictionary<SizedElement, PositionedItem>();
        isRemoved = false;
        package = new StreamPackage();
        // The registry wraps the package, and the builder and manifest wrap the registry, so these
        // objects must be created in this order after the package.
        registry = new ResourceRegistry4(package);
        builder = new ShapeBuilder4(registry);
        CreateManifest();
        // Page 1 (the manifest's first item) becomes current before any shape is current;
        // AddSizedShape on the next line supplies the current shape through goTo.
        registry.SetCurrentStack(new System.Collections.Generic.KeyValuePair<int, ConfigDocument>(1, manifest.GetItems()[0]));
        // AddSizedShape appends to the current page, so it depends on the page selection above,
        // and goTo true makes the new entry the current shape.
        AddSizedShape(793.7f, 1122.52f, true);
        // Created marks a document built in memory: SaveToStream, ExportToStream, RenderPages,
        // SaveAsPdf and SaveDocument overwrite documentSize from their output only while state has
        // this value.
        state = DocumentState2.Created;
    }

    /// <summary>
    /// Opens the file read-only and loads it, keeping the path in sourcePath, which
    /// ExportPagesAsImages later uses for the output folder and file name prefix. The file stream
    /// is disposed as soon as LoadFrom returns.
    /// </summary>
    public PresentationDocument(string path, IResourceResolver resolver)
    {
        state = DocumentState2.Loading;
        positions = new System.Collections.Generic.Dictionary<SizedElement, PositionedItem>();
        isRemoved = false;
        sourcePath = path;

        using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
        {
            LoadFrom(stream, resolver);
        }
    }

    /// <summary>
    /// Loads from a stream the caller owns, which is not disposed here. sourcePath takes the file
    /// name for a FileStream and the empty string otherwise, so ExportPagesAsImages falls back to
    /// its default name for other stream kinds.
    /// </summary>
    public PresentationDocument(Stream stream, IResourceResolver resolver)
    {
        state = DocumentState2.Loading;
        positions = new System.Collections.Generic.Dictionary<SizedElement, PositionedItem>();
        isRemoved = false;

        bool isFile = stream is FileStream;
        if (isFile)
        {
            sourcePath = ((FileStream)stream).Name;
        }
        else
        {
            sourcePath = string.Empty;
        }

        LoadFrom(stream, resolver);
    }

    /// <summary>
    /// Builds the package according to the resolver's load mode, then wires registry, builder and
    /// manifest to it and selects page 1 and its first entry. Any mode other than Default and Xps
    /// throws ArgumentException before that wiring happens. The first page and its first entry are
    /// taken without a check, so the loaded manifest must hold at least one page with at least one
    /// entry.
    /// </summary>
    private void LoadFrom(Stream stream, IResourceResolver resolver)
    {
        StateToken mode = resolver.GetLoadMode();
        switch (mode)
        {
            case StateToken.Default:
                // Default mode rewinds first, so a stream the caller has already read is still
                // loaded from its start; Seek needs a seekable stream. documentSize becomes the
                // full stream length, not the bytes after the old position.
                stream.Seek(0, SeekOrigin.Begin);
                package = new StreamPackage(stream);
                documentSize = stream.Length;
                break;
            case StateToken.Xps:
                // XPS input is marked Converted rather than Created, so later saves keep the
                // documentSize measured here instead of replacing it.
                state = DocumentState2.Converted;
                ElementNode6 root = new StreamSerializer().Read(stream) as ElementNode6;
                // A root that is missing or is not an ElementNode6 is reported as a document
                // without pages.
                if (root == null)
                {
                    throw new ArgumentException("Loaded XPS doesn't have any pages");
                }
                ContentWriter6 writer = new ContentWriter6(new RecordMetadata(), new TrackState(), false);
                for (int i = 0; i < root.GetChildCount(); i++)
                {
                    // Each child of the root must be a SizedItem; the error message receives i +
                    // 1, so a bad first child is reported as 1.
                    SizedItem page = root[i] as SizedItem;
                    if (page == null)
                    {
                        throw new ArgumentException(string.Format(StringDecoder2.GetString(1581227742), i + 1));
                    }
                    writer.Dispatch(page);
                }
                // Flush completes the writer before its context is saved. The saved bytes form the
                // package, and their length, not the XPS input length, becomes documentSize.
                writer.Flush();
                using (Stream buffer = new MemoryStream())
                {
                    writer.GetContext().Save(buffer);
                    documentSize = buffer.Length;
                    // Save leaves the buffer positioned at its end, so it is rewound for
                    // StreamPackage to read from the first byte.
                    buffer.Seek(0, SeekOrigin.Begin);
                    package = new StreamPackage(buffer);
                }
                break;
            default:
                throw new ArgumentException(StringDecoder2.GetString(1581227760));
        }
        registry = new ResourceRegistry4(package);
        builder = new ShapeBuilder4(registry);
        CreateManifestFromPackage();
        // Every successful load ends with page 1 and its first entry current; ActivateCurrentPage
        // then loads that entry so the drawing methods can use its page context at once.
        registry.SetCurrentStack(new System.Collections.Generic.KeyValuePair<int, ConfigDocument>(1, manifest.GetItems()[0]));
        registry.SetCurrentOtherStack(new System.Collections.Generic.KeyValuePair<int, ConfigEntry2>(1, registry.GetCurrentStack().Value.GetEntries()[0]));
        ActivateCurrentPage();
    }

    /// <summary>
    /// Manifest built only from the registry; the parameterless constructor uses it.
    /// </summary>
    private void CreateManifest() { manifest = new ManifestDocument2(registry); }

    /// <summary>
    /// Manifest read from the loaded package; LoadFrom uses it.
    /// </summary>
    private void CreateManifestFromPackage() { manifest = new ManifestDocument2(package, registry); }

    /// <summary>
    /// Passes this document and the entry in a two-element array to the invoker that
    /// ResourceLoader7 returns, under a fixed key; no result is read.
    /// </summary>
    internal override void Attach(ScopeEntry entry)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = entry;
        ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetResourceStream(), "X_DNcCi+'[", args);
    }

    /// <summary>
    /// Works like Attach but passes only this document, and casts the invoker's returned object to
    /// ScopeEntry, so a result of another type throws InvalidCastException.
    /// </summary>
    internal override ScopeEntry Resolve()
    {
        object[] args = new object[1];
        args[0] = this;
        return (ScopeEntry)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.GetResourceStream(), ":2+HYCi+'Z", args);
    }

    /// <summary>
    /// Returns the builder that was created together with the current registry.
    /// </summary>
    public ShapeBuilder4 GetCursorHandle() { return builder; }

    /// <summary>
    /// Loads the current entry and returns the current page; LoadFrom calls it at the end of
    /// loading.
    /// </summary>
    private ConfigDocument ActivateCurrentPage()
    {
        ActivateCurrentShape();
        return registry.GetCurrentStack().Value;
    }

    /// <summary>
    /// Calls Load(false) on the current entry before asking for its page context, so the returned
    /// SizedElement reflects loaded content. SelectPage, SelectShape and the remove paths call this
    /// after changing the selection; appends and inserts with goTo select their new entries without
    /// it.
    /// </summary>
    private SizedElement ActivateCurrentShape()
    {
        registry.GetCurrentOtherStack().Value.Load(false);
        return registry.GetCurrentOtherStack().Value.GetPageContext();
    }

    /// <summary>
    /// Validates the 1-based number against the page list, then switches only when needed. The
    /// shape selection goes back to shape 1 and is loaded whenever the page changes or a later
    /// shape is current: SelectPage(2) while on page 2, shape 3 returns to shape 1, and while
    /// already on page 2, shape 1 nothing is reloaded.
    /// </summary>
    public void SelectPage(int pageNumber)
    {
        EnsureNotRemoved();
        if (pageNumber < 1 || pageNumber > manifest.GetItems().Count)
        {
            throw new ArgumentException(string.Format("Invalid pageNumber: {0}", pageNumber));
        }
        // The registry's CheckIndex applies its own rule to the number after the range test has
        // passed.
        registry.CheckIndex(pageNumber);

        if (registry.GetCurrentStack().Key != pageNumber || registry.GetCurrentOtherStack().Key != 1)
        {
            registry.SetCurrentStack(new System.Collections.Generic.KeyValuePair<int, ConfigDocument>(pageNumber, manifest.GetItems()[pageNumber - 1]));
            registry.SetCurrentOtherStack(new System.Collections.Generic.KeyValuePair<int, ConfigEntry2>(1, registry.GetCurrentStack().Value.GetEntries()[0]));
            ActivateCurrentShape();
        }
    }

    /// <summary>
    /// Selects an entry of the current page by its 1-based number and returns its page context. If
    /// that number is already current, the context is returned without calling Load again.
    /// Otherwise the entry at shapeNumber - 1 becomes current and is loaded through
    /// ActivateCurrentShape.
    /// </summary>
    public SizedElement SelectShape(int shapeNumber)
    {
        EnsureNotRemoved();
        if (shapeNumber < 1 || shapeNumber > registry.GetCurrentStack().Value.GetEntries().Count)
        {
            throw new ArgumentException(string.Format("Invalid layerNumber: {0}", shapeNumber));
        }

        registry.CheckIndex(shapeNumber);

        SizedElement shape;
        if (registry.GetCurrentOtherStack().Key == shapeNumber)
        {
            shape = registry.GetCurrentOtherStack().Value.GetPageContext();
        }
        else
        {
            registry.SetCurrentOtherStack(new System.Collections.Generic.KeyValuePair<int, ConfigEntry2>(shapeNumber, registry.GetCurrentStack().Value.GetEntries()[shapeNumber - 1]));
            shape = ActivateCurrentShape();
        }

        return shape;
    }

    /// <summary>
    /// Unlike the public getters, this one does not call EnsureNotRemoved.
    /// </summary>
    internal ConfigDocument GetCurrentPage()
    {
        return registry.GetCurrentStack().Value;
    }

    /// <summary>
    /// The page and shape indices returned here are the 1-based keys held by the registry, matching
    /// the numbers SelectPage and SelectShape take.
    /// </summary>
    public int GetCurrentPageIndex()
    {
        EnsureNotRemoved();
        return registry.GetCurrentStack().Key;
    }

    public int GetCurrentShapeIndex()
    {
        EnsureNotRemoved();
        return registry.GetCurrentOtherStack().Key;
    }

    public SizedElement GetCurrentShape()
    {
        EnsureNotRemoved();
        return registry.GetCurrentOtherStack().Value.GetPageContext();
    }

    /// <summary>
    /// Moves an existing file to backupPath, first replacing an older backup, and returns true only
    /// when the move succeeded. A missing file, or any exception from Delete or Move, yields false,
    /// so SaveToFile then writes without a backup and restores nothing on failure.
    /// </summary>
    private bool TryBackupFile(string path, string backupPath)
    {
        try
        {
            if (File.Exists(path))
            {
                if (File.Exists(backupPath))
                    File.Delete(backupPath);

                File.Move(path, backupPath);
                return true;
            }
        }
        catch (Exception)
        {
            return false;
        }

        return false;
    }

    /// <summary>
    /// Puts the backup back under the original name. The partial file left by the failed save is
    /// deleted first, because File.Move throws when the target already exists.
    /// </summary>
    private void RestoreFile(string backupPath, string path)
    {
        if (File.Exists(path))
        {
            File.Delete(path);
        }
        File.Move(backupPath, path);
    }

    public void SaveToFile(string path)
    {
        EnsureNotRemoved();
        // The backup sits next to the target with _bk before the extension: for out/deck.xps the
        // backup is out/deck_bk.xps.
        string backupPath = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + "_bk" + Path.GetExtension(path));
        bool backedUp = TryBackupFile(path, backupPath);
        try
        {
            // FileMode.Create creates or truncates the target. On failure the half-written file is
            // replaced by the backup when one exists; without a backup the partial output stays.
            using (Stream output = File.Open(path, FileMode.Create))
            {
                SaveToStream(output);
            }
        }
        catch (Exception exception)
        {
            if (backedUp)
            {
                RestoreFile(backupPath, path);
            }
            // The stack trace goes to standard error before the exception is thrown again to the
            // caller.
            Console.Error.WriteLine(exception.StackTrace);
            throw exception;
        }
        // Reached only after a successful save. File.Delete does nothing when no backup was made.
        File.Delete(backupPath);
    }

    /// <summary>
    /// Writes the document in its own format. The invoker receives the registry and fresh
    /// CompileOptions under a fixed key, and a false answer runs RefreshCache before
    /// StatisticsVisitor walks the document and saves its context into output.
    /// </summary>
    public void SaveToStream(Stream output)
    {
        EnsureNotRemoved();
        CompileOptions options = new CompileOptions();

        object[] args = new object[2];
        args[0] = registry;
        args[1] = options;
        if (!(bool)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.GetResourceStream(), "H>.,0Ci+'T", args))
        {
            RefreshCache();
        }

        StatisticsVisitor visitor = new StatisticsVisitor(this, options);
        visitor.Run();

        visitor.GetContext().Save(output);

        // output.Length is read after writing, so the stream must support Length, and the value
        // includes any bytes the stream held before the save.
        if (state == DocumentState2.Created)
        {
            documentSize = output.Length;
        }
        // The size is reported on every save, whether or not it was just recomputed. For loaded
        // documents it is the size measured in LoadFrom plus any sources merged through
        // AppendDocuments.
        SizeReporter.ReportSize(documentSize);
    }

    /// <summary>
    /// Creates or truncates the file and closes it after ExportToStream, also when the export
    /// throws.
    /// </summary>
    public void ExportToFile(string path, ExportOptions2 options)
    {
        using (FileStream output = new FileStream(path, FileMode.Create, FileAccess.Write))
        {
            ExportToStream(output, options);
        }
    }

    /// <summary>
    /// Same size rule as SaveToStream: only a document in state Created takes output.Length as its
    /// new size.
    /// </summary>
    public void ExportToStream(Stream output, ExportOptions2 options)
    {
        ExportCore(output, options);
        if (state == DocumentState2.Created)
        {
            documentSize = output.Length;
        }
        SizeReporter.ReportSize(documentSize);
    }

    /// <summary>
    /// Renders the selected pages through ShapeRenderer3 and writes them with BatchItemWriter,
    /// choosing between a staged pipeline and a single pass. With Quality() at 4 and ten selected
    /// pages the pipeline runs, and each stage receives 1 and 4. With three selected pages, or with
    /// Quality() at 0 or below, all pages are rendered first and then written in one call.
    /// </summary>
    private void ExportCore(Stream output, ExportOptions2 options)
    {
        EnsureNotRemoved();
        // The registry is told the save mode before any rendering starts.
        registry.NotifyWithMode(saveMode);

        if (options.Quality() > 0 && CountSelectedPages(options.GetValues()) > options.Quality())
        {
            using (var pipeline = new PipelineRunner<SizedItem>())
            {
                BatchItemWriter writer = new BatchItemWriter(output, options);
                pipeline.SetFirstStage(new ShapeRenderer3(this, options.CreateResult()), 1, options.Quality());
                pipeline.AddStage(writer, 1, options.Quality());
                pipeline.Execute();
            }
        }
        else
        {
            ShapeRenderer3 renderer = new ShapeRenderer3(this, options.CreateResult());
            renderer.Run();
            // Counting first lets the flat array be sized exactly: groups of 2 and 3 items give an
            // array of 5.
            int total = 0;
            foreach (System.Collections.Generic.List<SizedItem> group in renderer.GetElementGroups())
            {
                total += group.Count;
            }
            int index = 0;
            SizedItem[] items = new SizedItem[total];
            // Each group is drained from the front, so the array keeps group order and then item
            // order, and the renderer's groups are empty afterwards.
            foreach (System.Collections.Generic.List<SizedItem> group in renderer.GetElementGroups())
            {
                while (group.Count > 0)
                {
                    items[index++] = group[0];
                    group.RemoveAt(0);
                }
            }
            BatchItemWriter.Write(items, output, options);
        }
    }

    /// <summary>
    /// Renders the pages and writes each image next to the source file, named after it. When
    /// sourcePath is null or empty, the directory is empty and the prefix is splitted; Path.Combine
    /// with an empty directory leaves the bare file name, so the files land in the working
    /// directory.
    /// </summary>
    public void ExportPagesAsImages(DashedRenderBase options)
    {
        byte[][][] pages = RenderPages(options);

        string directory = null;
        string name = null;
        if (sourcePath == null || sourcePath.Length == 0)
        {
            directory = string.Empty;
            name = "splitted";
        }
        else
        {
            directory = Path.GetDirectoryName(sourcePath);
            name = Path.GetFileNameWithoutExtension(sourcePath);
        }
        WritePageImages(pages, directory, name, options);
    }

    /// <summary>
    /// Same as ExportPagesAsImages but with a folder and prefix from the caller. The prefix passes
    /// through Path.GetFileNameWithoutExtension, so report.pdf yields report_1, report_2 and so on.
    /// </summary>
    public void ExportPagesAsImagesTo(DashedRenderBase options, string directory, string name)
    {
        byte[][][] pages = RenderPages(options);

        WritePageImages(pages, directory, name, options);
    }

    /// <summary>
    /// Writes one file per image, numbered across all pages from 1: pages holding 2 and 1 images
    /// give name_1, name_2 and name_3. The extension comes from the options type through
    /// GetImageExtension.
    /// </summary>
    private void WritePageImages(byte[][][] pages, string directory, string name, DashedRenderBase options)
    {
        string suffix = GetImageExtension(options);

        int count = 0;
        foreach (byte[][] page in pages)
        {
            foreach (byte[] image in page)
            {
                // FileMode.Create overwrites files left by an earlier export with the same name.
                // The finally block disposes the stream even if Write throws.
                var output = File.Open(Path.Combine(directory, string.Format(@"{0}_{1}.{2}", Path.GetFileNameWithoutExtension(name), (count + 1), suffix)), FileMode.Create);
                try
                {
                    output.Write(image, 0, image.Length);
                }
                finally
                {
                    if (output != null)
                        ((IDisposable)output).Dispose();
                }

                count++;
            }
        }
    }

    /// <summary>
    /// Renders each selected page into an array of encoded images. The byte total from rendering
    /// replaces documentSize only for a document in state Created, and the size is reported either
    /// way.
    /// </summary>
    public byte[][][] RenderPages(DashedRenderBase options)
    {
        long size;
        byte[][][] pages = RenderPagesCore(options, out size);
        if (state == DocumentState2.Created)
        {
            documentSize = size;
        }
        SizeReporter.ReportSize(documentSize);
        return pages;
    }

    /// <summary>
    /// Uses the same pipeline-or-single-pass rule as ExportCore. The pipeline path takes its
    /// buffers and byte count from PageRenderer9. The single pass encodes the renderer's groups
    /// with TiffPageRecorder at the options' PageSize and copies the results into jagged arrays.
    /// </summary>
    private byte[][][] RenderPagesCore(DashedRenderBase options, out long size)
    {
        // Assigned first so that every return path has a value for the out parameter.
        size = 0;
        EnsureNotRemoved();
        registry.NotifyWithMode(saveMode);

        if (options.Quality() > 0 && CountSelectedPages(options.GetValues()) > options.Quality())
        {
            using (var pipeline = new PipelineRunner<SizedItem>())
            {
                PageRenderer9 pageRenderer = new PageRenderer9(options);
                pipeline.SetFirstStage(new ShapeRenderer3(this, options.ToRecord()), 1, options.Quality());
                pipeline.AddStage(pageRenderer, 1, options.Quality());
                pipeline.Execute();
                size = pageRenderer.GetByteCount();
                return pageRenderer.GetPageBuffers();
            }
        }

        ShapeRenderer3 renderer = new ShapeRenderer3(this, options.ToRecord());
        renderer.Run();

        System.Collections.Generic.List<System.Collections.Generic.List<byte[]>> encoded = new System.Collections.Generic.List<System.Collections.Generic.List<byte[]>>();
        TiffPageRecorder.EncodePages(renderer.GetElementGroups(), encoded, options, options.PageSize());
        byte[][][] result = new byte[encoded.Count][][];
        // Each inner list is drained from the front into result[i], and its byte lengths are added
        // to size: a page with images of 100 and 50 bytes and a page with one of 80 bytes give
        // 230. The lists in encoded end up empty.
        for (int i = 0; i < encoded.Count; i++)
        {
            result[i] = new byte[encoded[i].Count][];
            for (int j = 0; j < result[i].Length; j++)
            {
                size += encoded[i][0].Length;
                result[i][j] = encoded[i][0];
                encoded[i].RemoveAt(0);
            }
        }

        return result;
    }

    /// <summary>
    /// Counts the page numbers that the options select. A null array means all, and returns
    /// manifest.TotalEntryCount(). Otherwise each number from 1 up to that total counts once per
    /// occurrence, so [1, 1, 9] against a total of 5 gives 2. The result is only compared with
    /// Quality() to choose the rendering path.
    /// </summary>
    private int CountSelectedPages(int[] pageNumbers)
    {
        int count, result;
        if (pageNumbers == null)
        {
            result = manifest.TotalEntryCount();
        }
        else
        {
            count = 0;
            foreach (int pageNumber in pageNumbers)
            {
                if (pageNumber > 0 && pageNumber <= manifest.TotalEntryCount())
                {
                    count++;
                }
            }
            result = count;
        }
        return result;
    }

    /// <summary>
    /// Creates or truncates the file, writes it through SaveAsPdf and closes it afterwards.
    /// </summary>
    public void SaveAsPdfFile(string path, IStreamEncoder encoder)
    {
        using (FileStream output = new FileStream(path, FileMode.Create, FileAccess.Write))
        {
            SaveAsPdf(output, encoder);
        }
    }

    /// <summary>
    /// Wraps output in a StreamGraphicsCanvas and passes the encoder as the conversion settings.
    /// The length written to the canvas becomes documentSize only for a document in state Created.
    /// </summary>
    public void SaveAsPdf(Stream output, IStreamEncoder encoder)
    {
        EnsureNotRemoved();

        long size = SaveAsDorroNix(new StreamGraphicsCanvas(output), encoder);
        if (state == DocumentState2.Created)
        {
            documentSize = size;
        }
        SizeReporter.ReportSize(documentSize);
    }

    /// <summary>
    /// Prepares the canvas and registry, renders all pages through GraphicsPageRenderer, and
    /// returns the canvas's written length for SaveAsPdf to use as the size.
    /// </summary>
    private long SaveAsDorroNix(GraphicsElement canvas, ConversionSettings settings)
    {
        PrepareSave(canvas, settings);

        new GraphicsPageRenderer(this, canvas, settings).Run();
        long savedSize = canvas.GetWrittenLength();
        return savedSize;
    }

    /// <summary>
    /// Runs the same steps as SaveAsDorroNix, but checks isRemoved itself and stores the canvas
    /// length directly under the Created rule.
    /// </summary>
    [Obsolete("Save is deprecated beginning from 24.3, please use SaveAsPdf or SaveAsImage instead. In 24.6 this method will be hidden", false)]
    internal override void SaveDocument(GraphicsElement canvas, ConversionSettings settings)
    {
        EnsureNotRemoved();

        PrepareSave(canvas, settings);

        new GraphicsPageRenderer(this, canvas, settings).Run();
        if (state == DocumentState2.Created)
        {
            documentSize = canvas.GetWrittenLength();
        }
        SizeReporter.ReportSize(documentSize);
    }

    /// <summary>
    /// Saves several documents and the current document to the specified file.
    /// </summary>
    /// <param name="paths">The file paths of the merged ones.</param>
    /// <param name="outputPath">The file path the current file and the merged files would be saved to.</param>
    /// <param name="options">Save options.</param>
    public void MergeAndSaveFile(string[] paths, string outputPath, ExportOptions2 options)
    {
        // The output file is created before any source is read, so a failing source still leaves
        // an empty or partial output file.
        using (FileStream output = new FileStream(outputPath, FileMode.Create, FileAccess.Write))
        {
            MergeAndSave(paths, output, options);
        }
    }

    /// <summary>
    /// Saves several documents and the current document.
    /// </summary>
    /// <param name="paths">The file paths of the merged ones.</param>
    /// <param name="output">The stream the current file and the merged files would be saved to.</param>
    /// <param name="options">Save options.</param>
    public void MergeAndSave(string[] paths, Stream output, ExportOptions2 options)
    {
        // The sources' pages are appended to this document itself, so it keeps the merged pages
        // after the call. The export and a size report covering paths.Length + 1 documents follow.
        EnsureNotRemoved();
        AppendDocuments(paths);

        ExportCore(output, options);
        // By now documentSize has grown by each source's size inside AppendDocuments.
        SizeReporter.ReportSizeAtLeast(documentSize, paths.Length + 1);
    }

    /// <summary>
    /// Saves several documents and the current document to the specified file.
    /// </summary>
    /// <param name="paths">The file paths of the merged ones.</param>
    /// <param name="outputPath">The file path the current file and the merged files would be saved to.</param>
    public void MergeToFile(string[] paths, string outputPath)
    {
        using (var output = new FileStream(outputPath, FileMode.Create, FileAccess.Write)) {
            MergeToStream(paths, output);
        }
    }

    /// <summary>
    /// Saves several documents and the current document.
    /// </summary>
    /// <param name="paths">The file paths of the merged ones.</param>
    /// <param name="output">The stream the current file and the merged files would be saved to.</param>
    public void MergeToStream(string[] paths, Stream output)
    {
        // Same merge as MergeAndSave, but saved in the native format through SaveToStream, which
        // also applies that method's size rule.
        EnsureNotRemoved();
        AppendDocuments(paths);

        SaveToStream(output);
    }

    /// <summary>
    /// Copies each source file page by page onto the end of this document. For every source page,
    /// AddBlankPage(true) adds a page holding one default entry and makes it current. The source
    /// shapes are then appended without moving the selection, and RemoveShapeAt(1) drops the
    /// default entry, leaving only the copies. Each source is disposed once its pages are copied.
    /// </summary>
    private void AppendDocuments(string[] paths)
    {
        foreach (var path in paths) {
            using (var source = new PresentationDocument(path))
            {
                // Source sizes add up here: merging sources of 1000 and 500 into a document of
                // size 2000 leaves documentSize at 3500.
                documentSize += source.documentSize;
                for (int i = 1; i <= source.GetPageCount(); ++i)
                {
                    // Open a new page
                    AddBlankPage(true);
                    // The source must select the page before GetShapeCount, because that count
                    // reads the source's current page.
                    source.SelectPage(i);
                    for (int j = 1; j <= source.GetShapeCount(); ++j)
                    {
                        // Selecting each source shape makes sure it has been loaded before it is
                        // copied.
                        source.SelectShape(j);
                        // Copy the shape into the new page
                        AddExistingShape(source.GetCurrentShape(), false);
                    }
                    // Drop the default shape of the new page
                    RemoveShapeAt(1);
                }
            }
        }
    }

    /// <summary>
    /// Notifies the canvas with saveScope and the registry with saveMode. It then asks the invoker,
    /// under the key SaveToStream uses, with the given settings; a false answer runs RefreshCache
    /// before the caller renders.
    /// </summary>
    internal void PrepareSave(GraphicsElement canvas, ConversionSettings settings)
    {
        canvas.Notify(saveScope);
        registry.NotifyWithMode(saveMode);

        object[] args = new object[2];
        args[0] = registry;
        args[1] = settings;
        if (!(bool)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.GetResourceStream(), "H>.,0Ci+'T", args))
        {
            RefreshCache();
        }
    }

    /// <summary>
    /// Reads one property from the content package's store with the flag false, then lets the
    /// manifest save itself into that package through the registry.
    /// </summary>
    internal void ApplyContentBuffer(StreamPackage content)
    {
        content.GetStore().ReadProperty(StringDecoder2.GetString(1580238274), StringDecoder2.GetString(1580251801), false);
        manifest.Save(registry, content);
    }

    /// <summary>
    /// Walks pages and entries through SelectPage and SelectShape, so it loads each visited entry
    /// and leaves the last visited one selected. processed starts at 1 and the inner loop breaks
    /// once it exceeds 4. The first four entries in page order are refreshed, and after that each
    /// later page refreshes only its first entry, because processed is never reset.
    /// </summary>
    private void RefreshShapes()
    {
        int processed = 1;
        for (int page = 0; page < manifest.GetItems().Count; page++)
        {
            SelectPage(page + 1);
            for (int shape = 0; shape < registry.GetCurrentStack().Value.GetEntries().Count; shape++)
            {
                SelectShape(shape + 1);
                RefreshCurrentShape();
                processed++;
                if (processed > 4)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// NotifyStart and NotifyEnd bracket the refresh, and the finally block sends NotifyEnd even
    /// when a refresh throws.
    /// </summary>
    private void RefreshCache()
    {
        registry.NotifyStart();
        try
        {
            RefreshShapes();
        }
        finally
        {
            registry.NotifyEnd();
        }
    }

    /// <summary>
    /// Gives other members the registry without the isRemoved check.
    /// </summary>
    internal ResourceRegistry4 GetCursor()
    {
        return registry;
    }

    #region Category Page methods

    /// <summary>
    /// Gets the number of pages.
    /// </summary>
    public int GetPageCount()
    {
        EnsureNotRemoved();
        return manifest.GetItems().Count;
    }

    /// <summary>
    /// Counts entries over all pages through the manifest, not only on the current page. The same
    /// total bounds the valid numbers in CountSelectedPages.
    /// </summary>
    public int GetTotalShapeCount()
    {
        EnsureNotRemoved();
        return manifest.TotalEntryCount();
    }

    /// <summary>
    /// Gets the shape count of the current page.
    /// </summary>
    public int GetShapeCount()
    {
        EnsureNotRemoved();
        return registry.GetCurrentStack().Value.GetEntries().Count;
    }

    /// <summary>
    /// Returns null when the registry holds no component for the manifest, without creating one. A
    /// component stored as a plain EntryCollection2 is wrapped in a SourceProcessor and stored back
    /// through SetTextBox, so later calls return that same wrapper.
    /// </summary>
    public SourceProcessor GetOrCreateTextBox()
    {
        EntryCollection2 entries = GetTextBoxRaw();
        if (entries == null)
            return null;
        SourceProcessor textBox = entries as SourceProcessor;
        if (textBox == null)
        {
            textBox = new SourceProcessor(entries);
            SetTextBox(textBox);
        }
        return textBox;
    }

    /// <summary>
    /// Registers the component in the registry under the manifest key, which GetTextBoxRaw reads
    /// back, and adds it to the manifest's own cache.
    /// </summary>
    public void SetTextBox(SourceProcessor textBox)
    {
        EnsureNotRemoved();
        registry.SetComponent(manifest, textBox);
        manifest.AddToCache(textBox);
    }

    internal EntryCollection2 GetTextBoxRaw()
    {
        EnsureNotRemoved();
        EntryCollection2 entries = registry.GetComponentByKey(manifest);
        return entries;
    }

    /// <param name="pageNumber">Page number, start from 1.</param>
    public RuleSet GetOrCreateChart(int pageNumber)
    {
        // Same lookup-or-wrap pattern as GetOrCreateTextBox, keyed by the page object; a page
        // without a component yields null.
        EntryCollection2 entries = GetChartRaw(pageNumber);
        if (entries == null)
            return null;
        RuleSet chart = entries as RuleSet;
        if (chart == null)
        {
            chart = new RuleSet(entries);
            SetChart(pageNumber, chart);
        }
        return chart;
    }

    /// <summary>
    /// The page number becomes an index through pageNumber - 1 and is not range-checked here.
    /// </summary>
    internal EntryCollection2 GetChartRaw(int pageNumber)
    {
        EnsureNotRemoved();
        EntryCollection2 entries = registry.GetComponentByKey(manifest.GetItems()[pageNumber - 1]);
        return entries;
    }

    /// <param name="pageNumber">Page number, start from 1.</param>
    public void SetChart(int pageNumber, RuleSet chart)
    {
        // Stores the chart both in the registry and in the page's own cache, with the same 1-based
        // conversion.
        EnsureNotRemoved();
        registry.SetComponent(manifest.GetItems()[pageNumber - 1], chart);
        manifest.GetItems()[pageNumber - 1].AddToCache(chart);
    }

    /// <param name="pageNumber">Page number, start from 1.</param>
    /// <param name="shapeNumber">Shape number, start from 1.</param>
    public ComponentCollection GetOrCreatePicture(int pageNumber, int shapeNumber)
    {
        // Wraps the component of the entry at the given 1-based page and shape in a
        // ComponentCollection on first access, as the text box and chart accessors do, and returns
        // null when none exists.
        EntryCollection2 entries = GetPictureRaw(pageNumber, shapeNumber);
        if (entries == null)
            return null;
        ComponentCollection picture = entries as ComponentCollection;
        if (picture == null)
        {
            picture = new ComponentCollection(entries);
            SetPicture(pageNumber, shapeNumber, picture);
        }
        return picture;
    }

    internal EntryCollection2 GetPictureRaw(int pageNumber, int shapeNumber)
    {
        EnsureNotRemoved();
        EntryCollection2 entries = registry.GetComponentByKey(manifest.GetItems()[pageNumber - 1].GetEntries()[shapeNumber - 1]);
        return entries;
    }

    /// <param name="pageNumber">Page number, start from 1.</param>
    /// <param name="shapeNumber">Shape number, start from 1.</param>
    public void SetPicture(int pageNumber, int shapeNumber, ComponentCollection picture)
    {
        EnsureNotRemoved();
        // The entry object is the key, so the picture follows that entry if its number later
        // changes through inserts or removals.
        registry.SetComponent(manifest.GetItems()[pageNumber - 1].GetEntries()[shapeNumber - 1], picture);
        manifest.GetItems()[pageNumber - 1].GetEntries()[shapeNumber - 1].AddToCache(picture);
    }

    /// <summary>
    /// Takes the child at index from the current entry's page context; the index is passed on
    /// unchanged.
    /// </summary>
    public ScaledElement GetShapeAt(int index)
    {
        EnsureNotRemoved();
        ScaledElement element = registry.GetCurrentOtherStack().Value.GetPageContext().TakeChildAt(index);
        return element;
    }
    #endregion

    #region Category Page operations

    /// <summary>
    /// Appends a page after the last one, and CheckIndex sees the new page's number (count + 1).
    /// With goTo the page becomes current, but the current shape is left as it was, so
    /// AddPageWithSize selects a shape on the new page itself.
    /// </summary>
    private ConfigDocument AppendPage(ConfigDocument page, bool goTo)
    {
        EnsureNotRemoved();

        registry.CheckIndex(manifest.GetItems().Count + 1);
        manifest.GetItems().Add(page);

        if (goTo)
        {
            registry.SetCurrentStack(new System.Collections.Generic.KeyValuePair<int, ConfigDocument>(manifest.GetItems().Count, page));
        }
        return page;
    }

    /// <summary>
    /// Adds a new page to the end of the document with width 816 and height 1056.
    /// </summary>
    /// <param name="goTo">Sign whether it's needed to go to.</param>
    public void AddBlankPage(bool goTo)
    {
        AddPageWithSize(816f, 1056f, goTo);
    }

    /// <summary>
    /// Adds a new page to the end of the document with specific width and height.
    /// </summary>
    /// <param name="width">Specific width.</param>
    /// <param name="height">Specific height.</param>
    /// <param name="goTo">Sign whether it's needed to go to.</param>
    public void AddPageWithSize(float width, float height, bool goTo)
    {
        // The new page starts empty and receives one ConfigEntry2 carrying the size. Only with
        // goTo does that entry become the current shape, matching the page that AppendPage
        // selected; without goTo both selections stay where they were.
        ConfigDocument page = AppendPage(new ConfigDocument(), goTo);
        ConfigEntry2 entry = new ConfigEntry2(registry);
        entry.GetPageContext().SetHeight(width);
        entry.GetPageContext().SetWidth(height);

        page.GetEntries().Add(entry);

        if (goTo)
            registry.SetCurrentOtherStack(new System.Collections.Generic.KeyValuePair<int, ConfigEntry2>(1, entry));
    }

    /// <summary>
    /// Inserts before an existing page, so pageNumber cannot be count + 1. The current key keeps
    /// naming the same page object: with page 3 current, inserting at 2 moves the key to 4, while
    /// inserting at 4 leaves it at 3. goTo instead selects the new page, again without changing the
    /// current shape.
    /// </summary>
    private ConfigDocument InsertPage(int pageNumber, ConfigDocument page, bool goTo)
    {
        EnsureNotRemoved();
        if (pageNumber < 1 || pageNumber > manifest.GetItems().Count)
            throw new ArgumentException(string.Format("Invalid pageNumber: {0}", pageNumber));

        registry.CheckIndex(manifest.GetItems().Count + 1);
        int current = registry.GetCurrentStack().Key;

        int newCurrent = current;
        if (registry.GetCurrentStack().Key >= pageNumber)
            newCurrent++;

        manifest.GetItems().Insert(pageNumber - 1, page);

        if (goTo)
            registry.SetCurrentStack(new System.Collections.Generic.KeyValuePair<int, ConfigDocument>(pageNumber, page));
        else if (newCurrent != current) {
            registry.SetCurrentStack(new System.Collections.Generic.KeyValuePair<int, ConfigDocument>(newCurrent, manifest.GetItems()[newCurrent - 1]));
        }

        return page;
    }

    /// <summary>
    /// Inserts a new page with width 816 and height 1056 at the specified position.
    /// </summary>
    /// <param name="pageNumber">Which page would the new page to be inserted before.</param>
    /// <param name="goTo">Sign whether it's needed to go to.</param>
    public void InsertBlankPage(int pageNumber, bool goTo)
    {
        InsertPageWithSize(pageNumber, 816f, 1056f, goTo);
    }

    /// <summary>
    /// Inserts a new page at the specified position.
    /// </summary>
    /// <param name="pageNumber">The page number to be inserted.</param>
    /// <param name="width">Specify width.</param>
    /// <param name="height">Specify height.</param>
    /// <param name="goTo">Sign whether it's needed to go to.</param>
    public void InsertPageWithSize(int pageNumber, float width, float height, bool goTo)
    {
        // Rejects numbers outside 1 to count before any page object is created; with goTo, the
        // default entry added after insertion becomes the current shape.
        if (pageNumber < 1 || pageNumber > manifest.GetItems().Count)
            throw new ArgumentException(string.Format("Invalid pageNumber: {0}", pageNumber));

        ConfigDocument page = InsertPage(pageNumber, new ConfigDocument(), goTo);
        ConfigEntry2 entry = new ConfigEntry2(registry);
        entry.GetPageContext().SetHeight(width);
        entry.GetPageContext().SetWidth(height);
        page.GetEntries().Add(entry);

        if (goTo)
            registry.SetCurrentOtherStack(new System.Collections.Generic.KeyValuePair<int, ConfigEntry2>(1, entry));
    }

    /// <summary>
    /// Removes a page and repairs the selection. The current number drops by one when an earlier
    /// page goes, or when the current page is the last and is removed: on page 5 of 5, removing 5
    /// selects 4, and removing 2 while on 3 selects 2. If the removed page was current but not
    /// last, the key stays and now names the next page. In those cases shape 1 of that page is
    /// selected and loaded; otherwise nothing changes.
    /// </summary>
    private ConfigDocument RemovePage(int pageNumber, ConfigDocument page)
    {
        EnsureNotRemoved();
        registry.CheckIndex(pageNumber);

        int current = registry.GetCurrentStack().Key;

        int newCurrent = current;
        if (current > pageNumber || (current == pageNumber && pageNumber == manifest.GetItems().Count))
        {
            newCurrent--;
        }

        manifest.GetItems().Remove(page);
        if (newCurrent != current || pageNumber == current)
        {
            registry.SetCurrentStack(new System.Collections.Generic.KeyValuePair<int, ConfigDocument>(newCurrent, manifest.GetItems()[newCurrent - 1]));
            registry.SetCurrentOtherStack(new System.Collections.Generic.KeyValuePair<int, ConfigEntry2>(1, registry.GetCurrentStack().Value.GetEntries()[0]));
            ActivateCurrentShape();
        }

        return page;
    }

    /// <summary>
    /// Deletes a page.
    /// </summary>
    /// <param name="pageNumber">Which page to be deleted. Start from 1.</param>
    public void DeletePage(int pageNumber)
    {
        // At least one page must remain, and this check runs before the range check.
        if (manifest.GetItems().Count == 1)
            throw new ArgumentException("Cannot delete the only page");

        if (pageNumber < 1 || pageNumber > manifest.GetItems().Count)
            throw new ArgumentException(string.Format("Invalid pageNumber: {0}", pageNumber));

        RemovePage(pageNumber, manifest.GetItems()[pageNumber - 1]);
    }
    #endregion

    #region Category Shape operations

    /// <summary>
    /// Adds an entry after the last one on the current page. With goTo it becomes current under its
    /// new number, without being loaded.
    /// </summary>
    private ConfigEntry2 AppendShape(ConfigEntry2 entry, bool goTo)
    {
        EnsureNotRemoved();
        registry.CheckIndex(registry.GetCurrentStack().Value.GetEntries().Count + 1);

        registry.GetCurrentStack().Value.GetEntries().Add(entry);

        if (goTo)
            registry.SetCurrentOtherStack(new System.Collections.Generic.KeyValuePair<int, ConfigEntry2>(registry.GetCurrentStack().Value.GetEntries().Count, entry));

        return entry;
    }

    /// <summary>
    /// Add shape to page
    /// </summary>
    /// <param name="goTo">go to new created shape</param>
    public SizedElement AddDefaultShape(bool goTo)
    {
        SizedElement shape = AddSizedShape(816f, 1056f, goTo);
        return shape;
    }

    /// <summary>
    /// Add shape to page
    /// </summary>
    /// <param name="width">specify width</param>
    /// <param name="height">specify height</param>
    /// <param name="goTo">go to new created shape</param>
    public SizedElement AddSizedShape(float width, float height, bool goTo)
    {
        // The entry is created against this registry and appended to the current page, and the two
        // size arguments are then applied to its page context.
        SizedElement shape = AppendShape(new ConfigEntry2(registry), goTo).GetPageContext();
        shape.SetHeight(width);
        shape.SetWidth(height);
        SizedElement result = shape;
        return result;
    }

    /// <summary>
    /// Add shape from another doc
    /// </summary>
    /// <param name="source">shape from another doc</param>
    /// <param name="goTo">go to added shape</param>
    public SizedElement AddExistingShape(SizedElement source, bool goTo)
    {
        // An element that belongs to this registry is wrapped in a new ConfigEntry2 built from it.
        // An element from another document is cloned for this registry through its owner.
        SizedElement shape = AppendShape(source.context3 == registry ? new ConfigEntry2(registry, source) : source.GetOwner().CloneFor(registry), goTo).GetPageContext();
        return shape;
    }

    /// <summary>
    /// Removes the given shape from the current page, which must hold more than one entry. The
    /// shape is deactivated first. Its owner's position in the entry list plus one gives the
    /// 1-based number that RemoveShape expects, and the removed element's page context is returned.
    /// </summary>
    public SizedElement DetachShape(SizedElement shape)
    {
        EnsureNotRemoved();
        System.Collections.Generic.KeyValuePair<int, ConfigDocument> page = registry.GetCurrentStack();

        if (page.Value.GetEntries().Count == 1)
        {
            throw new ArgumentException("Cannot delete the only layer");
        }

        shape.SetActive(false);

        page = registry.GetCurrentStack();
        SizedElement removed = RemoveShape(page.Value.GetEntries().IndexOf(shape.GetOwner()) + 1, shape.GetOwner()).GetPageContext();
        return removed;
    }

    /// <summary>
    /// Counterpart of InsertPage for entries of the current page: only existing positions are
    /// accepted, and the current shape key keeps naming the same entry unless goTo selects the new
    /// one.
    /// </summary>
    private ConfigEntry2 InsertShape(int shapeNumber, ConfigEntry2 entry, bool goTo)
    {
        EnsureNotRemoved();
        if (shapeNumber < 1 || shapeNumber > registry.GetCurrentStack().Value.GetEntries().Count)
            throw new ArgumentException(string.Format("Invalid layerNumber: {0}", shapeNumber));

        registry.CheckIndex(registry.GetCurrentStack().Value.GetEntries().Count + 1);

        int current = registry.GetCurrentOtherStack().Key;

        int newCurrent = current;
        // With shape 2 current, inserting at 1 or 2 shifts the key to 3; inserting at 3 leaves it
        // at 2.
        if (current >= shapeNumber)
            newCurrent++;

        registry.GetCurrentStack().Value.GetEntries().Insert(shapeNumber - 1, entry);

        if (goTo)
            registry.SetCurrentOtherStack(new System.Collections.Generic.KeyValuePair<int, ConfigEntry2>(shapeNumber, entry));
        else if (newCurrent != current) {
            registry.SetCurrentOtherStack(new System.Collections.Generic.KeyValuePair<int, ConfigEntry2>(newCurrent, registry.GetCurrentStack().Value.GetEntries()[newCurrent - 1]));
        }

        return entry;
    }

    /// <summary>
    /// Insert a new shape at the specific shape position.
    /// </summary>
    /// <param name="shapeNumber">The shape number to be inserted. Start from 1.</param>
    /// <param name="goTo">go to new created shape.</param>
    public SizedElement InsertDefaultShape(int shapeNumber, bool goTo)
    {
        SizedElement shape = InsertSizedShape(shapeNumber, 816f, 1056f, goTo);
        return shape;
    }

    /// <summary>
    /// Insert a new shape at the specific shape position.
    /// </summary>
    /// <param name="shapeNumber">Which shape would the new shape to be inserted.</param>
    /// <param name="width">specify width of new shape</param>
    /// <param name="height">specify height of new shape</param>
    /// <param name="goTo">go to new created shape.</param>
    public SizedElement InsertSizedShape(int shapeNumber, float width, float height, bool goTo)
    {
        // Validates before creating the entry; InsertShape repeats the check.
        if (shapeNumber < 1 || shapeNumber > registry.GetCurrentStack().Value.GetEntries().Count)
            throw new ArgumentException(string.Format("Invalid layerNumber: {0}", shapeNumber));

        SizedElement shape = InsertShape(shapeNumber, new ConfigEntry2(registry), goTo).GetPageContext();
        shape.SetHeight(width);
        shape.SetWidth(height);
        SizedElement result = shape;
        return result;
    }

    /// <summary>
    /// Insert a shape (from another doc) at the specific shape position.
    /// </summary>
    /// <param name="shapeNumber">Which shape would the new shape to be inserted.</param>
    /// <param name="source">shape.</param>
    /// <param name="goTo">go to new created shape.</param>
    public SizedElement InsertExistingShape(int shapeNumber, SizedElement source, bool goTo)
    {
        // Same origin rule as AddExistingShape, but inserts at a 1-based position instead of
        // appending.
        SizedElement shape = InsertShape(shapeNumber, source.context3 == registry ? new ConfigEntry2(registry, source) : source.GetOwner().CloneFor(registry), goTo).GetPageContext();
        return shape;
    }

    /// <summary>
    /// Mirror of RemovePage for entries of the current page. The current number drops when an
    /// earlier entry goes, or when the current entry is the last one and is removed. A removed
    /// current entry that was not last leaves the key naming the next entry. In those cases that
    /// entry is selected and loaded; the page selection is never touched.
    /// </summary>
    private ConfigEntry2 RemoveShape(int shapeNumber, ConfigEntry2 entry)
    {
        EnsureNotRemoved();
        registry.CheckIndex(shapeNumber);

        int current = registry.GetCurrentOtherStack().Key;

        int newCurrent = current;
        if (current > shapeNumber || (current == shapeNumber && shapeNumber == registry.GetCurrentStack().Value.GetEntries().Count))
            newCurrent--;

        registry.GetCurrentStack().Value.GetEntries().Remove(entry);
        if (newCurrent != current || shapeNumber == current)
        {
            registry.SetCurrentOtherStack(new System.Collections.Generic.KeyValuePair<int, ConfigEntry2>(newCurrent, registry.GetCurrentStack().Value.GetEntries()[newCurrent - 1]));
            ActivateCurrentShape();
        }
        return entry;
    }

    /// <summary>
    /// Deletes a shape.
    /// </summary>
    /// <param name="shapeNumber">Which shape to be deleted. Start from 1.</param>
    public SizedElement RemoveShapeAt(int shapeNumber)
    {
        // At least one entry must stay on the page, the same rule DetachShape applies.
        if (registry.GetCurrentStack().Value.GetEntries().Count == 1)
            throw new ArgumentException("Cannot delete the only layer");

        if (shapeNumber < 1 || shapeNumber > registry.GetCurrentStack().Value.GetEntries().Count)
            throw new ArgumentException(string.Format("Invalid layerNumber: {0}", shapeNumber));

        SizedElement removed = RemoveShape(shapeNumber, registry.GetCurrentStack().Value.GetEntries()[shapeNumber - 1]).GetPageContext();
        return removed;
    }
    #endregion

    /// <summary>
    /// This and the drawing, color and loading methods below all act on the page context of the
    /// current entry, passing the registry to the factories that take it. Call SelectPage or
    /// SelectShape first to target another entry.
    /// </summary>
    public ConstraintCarrier GetFillFormat()
    {
        EnsureNotRemoved();
        ConstraintCarrier frame = registry.GetCurrentOtherStack().Value.GetPageContext().CreateFrame(registry);
        return frame;
    }

    public ShapeLayer2 GetLineFormat(PathElement2 path)
    {
        EnsureNotRemoved();
        ShapeLayer2 span = registry.GetCurrentOtherStack().Value.GetPageContext().CreateSpan(registry, path);
        return span;
    }

    /// <summary>
    /// Places the text at x, y with the given font name, size and style on the current entry.
    /// </summary>
    public PositionedItem AddTextBox(string text, float size, System.Drawing.FontStyle style, float x, float y, string fontName)
    {
        EnsureNotRemoved();
        PositionedItem item = registry.GetCurrentOtherStack().Value.GetPageContext().CreateText(registry, text, size, style, x, y, fontName);
        return item;
    }

    public PositionedItem AddStyledTextBox(EmbeddedFontSource2 font, float size, float x, float y, string text)
    {
        EnsureNotRemoved();
        PositionedItem item = registry.GetCurrentOtherStack().Value.GetPageContext().CreateText(registry, font, size, x, y, text);
        return item;
    }

    public MatrixWrapper AddImage(float m11, float m12, float m21, float m22, float dx, float dy)
    {
        EnsureNotRemoved();
        MatrixWrapper matrix = registry.GetCurrentOtherStack().Value.GetPageContext().CreateRectangle(registry, m11, m12, m21, m22, dx, dy);
        return matrix;
    }

    public PathElement2 AddTextFrame(string data)
    {
        EnsureNotRemoved();
        PathElement2 path = registry.GetCurrentOtherStack().Value.GetPageContext().CreateParagraph(registry, data);
        return path;
    }

    public PathElement2 AddEmptyTextFrame()
    {
        EnsureNotRemoved();
        PathElement2 path = registry.GetCurrentOtherStack().Value.GetPageContext().CreateParagraph(registry);
        return path;
    }

    public PathElement2 AddTextRuns(System.Collections.Generic.List<ShapeGroup> groups)
    {
        EnsureNotRemoved();
        PathElement2 path = registry.GetCurrentOtherStack().Value.GetPageContext().CreateParagraph(registry, groups);
        return path;
    }

    public ShapeGroup AddPoint(System.Drawing.PointF point, bool closed)
    {
        EnsureNotRemoved();
        ShapeGroup group = registry.GetCurrentOtherStack().Value.GetPageContext().CreateSegment(registry, point, closed);
        return group;
    }

    public ShapeGroup AddPolylinePoint(System.Drawing.PointF point, System.Collections.Generic.List<ColorTransformBase> segments, bool closed)
    {
        EnsureNotRemoved();
        ShapeGroup group = registry.GetCurrentOtherStack().Value.GetPageContext().CreateSegment(registry, point, segments, closed);
        return group;
    }

    public RotatedStamp AddArc(System.Drawing.PointF point, System.Drawing.SizeF size, float angle, bool isLarge, TextDirection direction, bool isStroked)
    {
        EnsureNotRemoved();
        RotatedStamp arc = registry.GetCurrentOtherStack().Value.GetPageContext().CreateImage(registry, point, size, angle, isLarge, direction, isStroked);
        return arc;
    }

    public ExpressionNode AddPolygon(System.Drawing.PointF[] points, bool isStroked)
    {
        EnsureNotRemoved();
        ExpressionNode node = registry.GetCurrentOtherStack().Value.GetPageContext().CreatePolyline(registry, points, isStroked);
        return node;
    }

    public ExpressionNode6 AddFreeform(System.Drawing.PointF[] points, bool isStroked)
    {
        EnsureNotRemoved();
        ExpressionNode6 node = registry.GetCurrentOtherStack().Value.GetPageContext().CreatePolygon(registry, points, isStroked);
        return node;
    }

    public LeafHandle AddPath(System.Drawing.PointF[] points, bool isStroked)
    {
        EnsureNotRemoved();
        LeafHandle handle = registry.GetCurrentOtherStack().Value.GetPageContext().CreateCurve(registry, points, isStroked);
        return handle;
    }

    public ObjectHandle AddBrush(Paint paint)
    {
        EnsureNotRemoved();
        ObjectHandle fill = registry.GetCurrentOtherStack().Value.GetPageContext().CreateFill(registry, paint);
        return fill;
    }

    public ObjectHandle AddSolidBrush(System.Drawing.Color color)
    {
        EnsureNotRemoved();
        ObjectHandle fill = registry.GetCurrentOtherStack().Value.GetPageContext().CreateFill(registry, color);
        return fill;
    }

    public GradientStop AddPen(Paint paint, float width)
    {
        EnsureNotRemoved();
        GradientStop pen = registry.GetCurrentOtherStack().Value.GetPageContext().CreatePen(registry, paint, width);
        return pen;
    }

    /// <summary>
    /// Unlike AddPen, this overload does not pass the registry to CreatePen.
    /// </summary>
    public GradientStop AddSolidPen(System.Drawing.Color color, float width)
    {
        EnsureNotRemoved();
        GradientStop pen = registry.GetCurrentOtherStack().Value.GetPageContext().CreatePen(color, width);
        return pen;
    }

    public ConnectorShape AddLine(System.Collections.Generic.List<GradientStop> stops, System.Drawing.PointF start, System.Drawing.PointF end)
    {
        EnsureNotRemoved();
        ConnectorShape line = registry.GetCurrentOtherStack().Value.GetPageContext().CreateBezier(registry, stops, start, end);
        return line;
    }

    public ConnectorShape AddSimpleLine(System.Drawing.PointF start, System.Drawing.PointF end)
    {
        EnsureNotRemoved();
        ConnectorShape line = registry.GetCurrentOtherStack().Value.GetPageContext().CreateBezier(registry, start, end);
        return line;
    }

    public SpanElement2 AddConnector(System.Collections.Generic.List<GradientStop> stops,
        System.Drawing.PointF center, System.Drawing.PointF origin,
        float radiusX, float radiusY)
    {
        EnsureNotRemoved();
        SpanElement2 connector = registry.GetCurrentOtherStack().Value.GetPageContext().CreateEllipse(registry, stops, center, origin, radiusX, radiusY);
        return connector;
    }

    public SpanElement2 AddSimpleConnector(System.Drawing.PointF center, System.Drawing.PointF origin,
            float radiusX, float radiusY)
    {
        EnsureNotRemoved();
        SpanElement2 connector = registry.GetCurrentOtherStack().Value.GetPageContext().CreateEllipse(registry, center, origin, radiusX, radiusY);
        return connector;
    }

    public EmbeddedImage AddRectangleShape(ScaledElement element,
        System.Drawing.RectangleF viewbox, System.Drawing.RectangleF viewport)
    {
        EnsureNotRemoved();
        EmbeddedImage image = registry.GetCurrentOtherStack().Value.GetPageContext().CreateClip(registry, element, viewbox, viewport);
        return image;
    }

    public ImageFileElement AddImageShape(ResourceFile resource,
        System.Drawing.RectangleF viewbox, System.Drawing.RectangleF viewport)
    {
        EnsureNotRemoved();
        ImageFileElement image = registry.GetCurrentOtherStack().Value.GetPageContext().CreateImageBox(registry, resource, viewbox, viewport);
        return image;
    }

    public ImageFileElement AddImageFileShape(string path,
        System.Drawing.RectangleF viewbox, System.Drawing.RectangleF viewport)
    {
        EnsureNotRemoved();
        ImageFileElement image = registry.GetCurrentOtherStack().Value.GetPageContext().CreateImageBox(registry, path, viewbox, viewport);
        return image;
    }

    /// <summary>
    /// The int and float color methods reach different CreateColor overloads by argument type
    /// alone, so CreateRgbColor and CreateScaledRgbColor differ only in how the channel values are
    /// typed.
    /// </summary>
    public Paint CreateColor(System.Drawing.Color color)
    {
        EnsureNotRemoved();
        Paint paint = registry.GetCurrentOtherStack().Value.GetPageContext().CreateColor(color);
        return paint;
    }

    public Paint CreateArgbColor(int alpha, int red, int green, int blue)
    {
        EnsureNotRemoved();
        Paint paint = registry.GetCurrentOtherStack().Value.GetPageContext().CreateColor(alpha, red, green, blue);
        return paint;
    }

    public Paint CreateRgbColor(int red, int green, int blue)
    {
        EnsureNotRemoved();
        Paint paint = registry.GetCurrentOtherStack().Value.GetPageContext().CreateColor(red, green, blue);
        return paint;
    }

    public Paint CreateScaledArgbColor(float alpha, float red,
        float green, float blue)
    {
        EnsureNotRemoved();
        Paint paint = registry.GetCurrentOtherStack().Value.GetPageContext().CreateColor(alpha, red, green, blue);
        return paint;
    }

    public Paint CreateScaledRgbColor(float red, float green, float blue)
    {
        EnsureNotRemoved();
        Paint paint = registry.GetCurrentOtherStack().Value.GetPageContext().CreateColor(red, green, blue);
        return paint;
    }

    public Paint CreateNamedColor(string name, float[] components)
    {
        EnsureNotRemoved();
        Paint paint = registry.GetCurrentOtherStack().Value.GetPageContext().CreateColor(registry, name, components);
        return paint;
    }

    public Paint CreateBitmapColor(BinaryLoader profile, float[] components)
    {
        EnsureNotRemoved();
        Paint paint = registry.GetCurrentOtherStack().Value.GetPageContext().CreateColor(registry, profile, components);
        return paint;
    }

    /// <summary>
    /// The image and font loaders pass the registry with the path or stream; a stream is handed
    /// over as is, and nothing here disposes it.
    /// </summary>
    public ResourceFile LoadImageFromFile(string path)
    {
        EnsureNotRemoved();
        ResourceFile resource = registry.GetCurrentOtherStack().Value.GetPageContext().LoadImage(registry, path);
        return resource;
    }

    public ResourceFile LoadImageFromStream(Stream stream)
    {
        EnsureNotRemoved();
        ResourceFile resource = registry.GetCurrentOtherStack().Value.GetPageContext().LoadImage(registry, stream);
        return resource;
    }

    public BinaryLoader LoadBitmapFromFile(string path)
    {
        EnsureNotRemoved();
        BinaryLoader loader = registry.GetCurrentOtherStack().Value.GetPageContext().LoadFont(registry, path);
        return loader;
    }

    public BinaryLoader LoadBitmapFromStream(Stream stream)
    {
        EnsureNotRemoved();
        BinaryLoader loader = registry.GetCurrentOtherStack().Value.GetPageContext().LoadFont(registry, stream);
        return loader;
    }

    public EmbeddedFontSource2 LoadFontFromFile(string path, System.Drawing.FontStyle style)
    {
        EnsureNotRemoved();
        EmbeddedFontSource2 font = registry.GetCurrentOtherStack().Value.GetPageContext().LoadTextFont(registry, path, style);
        return font;
    }

    public EmbeddedFontSource2 LoadFontFromStream(Stream stream)
    {
        EnsureNotRemoved();
        EmbeddedFontSource2 font = registry.GetCurrentOtherStack().Value.GetPageContext().LoadTextFont(registry, stream);
        return font;
    }

    /// <summary>
    /// Adds a link to the pending list that the registry keeps for the current page, creating the
    /// list on first use. When the reference is a NamedExpression, two actions are also queued on
    /// the current entry: a Setfont action holding the link and a Setcolor action holding the
    /// expression's value, both with the flag true.
    /// </summary>
    public void AddHyperlink(string text, int priority, ReferenceBase reference)
    {
        EnsureNotRemoved();
        LabeledPriorityNode link = new LabeledPriorityNode(text, priority, reference);
        ConfigDocument page = registry.GetCurrentStack().Value;
        if (!registry.GetPendingLists().TryGetValue(page, out System.Collections.Generic.IList<LabeledPriorityNode> links))
        {
            links = new System.Collections.Generic.List<LabeledPriorityNode>();
            registry.GetPendingLists().Add(registry.GetCurrentStack().Value, links);
        }
        links.Add(link);

        if (reference is NamedExpression expression) {
            registry.GetCurrentOtherStack().Value.AddAction(new FlagHolder4(ElementKind5.Setfont, link, true));
            registry.GetCurrentOtherStack().Value.AddAction(new FlagHolder4(ElementKind5.Setcolor, expression.GetExpression(), true));
        }
    }

    #region protected functions

    /// <summary>
    /// Guard used by the navigation, edit, save and export paths. isRemoved is false after every
    /// constructor; once it is set, each guarded call throws InvalidOperationException.
    /// </summary>
    private void EnsureNotRemoved()
    {
        if (!isRemoved)
            return;
        throw new System.InvalidOperationException("Can't access the object. This object has been removed.");
    }

    /// <summary>
    /// Chooses the file extension from the runtime type of the options, testing DefaultProfile,
    /// BooleanOption and FixedTypeInfo in that order, so the first matching test wins. Any other
    /// type gets the fallback extension.
    /// </summary>
    private static string GetImageExtension(DashedRenderBase options)
    {
        string extension;
        if (options is DefaultProfile)
        {
            extension = StringDecoder2.GetString(1580697491);
        }
        else if (options is BooleanOption)
        {
            extension = StringDecoder2.GetString(1580697587);
        }
        else if (options is FixedTypeInfo)
        {
            extension = StringDecoder2.GetString(1580727223);
        }
        else
        {
            extension = StringDecoder2.GetString(1580697593);
        }
        return extension;
    }

    #endregion
}
