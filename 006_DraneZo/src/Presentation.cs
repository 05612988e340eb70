/*
 * Holds one editable document made of a package, a page context and a page list, and keeps a
 * current page and a current shape, each keyed by a 1-based number, that most editing calls act
 * on. Constructors either build a new document with one page and one sized shape, or read a file
 * or stream in package or element mode; loaded documents then select page 1 and its first shape.
 * Page and shape add, insert and remove methods adjust the selected number so it keeps pointing at
 * the same item. Save, export, PDF and image paths apply settings, render, and pass documentSize
 * to Telemetry.Record; they replace documentSize with the output size only when loadState is
 * Created. Most members check the disposed flag before touching state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal sealed partial class Presentation : DocumentBase, IDisposable
{
    /// <summary>
    /// Builds a new document in memory: empty package, context and view model, then a page list
    /// whose first entry is made current. The page list must already hold a page here, because
    /// index 0 is read. A shape of height 793.7 and width 1122.52 is then appended and selected, so
    /// the shape-based editing calls have a current shape to act on.
    /// </summary>
    public Presentation()
    {
        // loadState stays Opened while the constructor runs; only this constructor moves it to
        // Created at the end.
        loadState = LoadState.Opened;
        shapeNodes = new Dictionary<LocalizedElement, ShapeNode>();
        disposed = false;
        package = new Package();
        context = new PageContext(package);
        viewModel = new ViewModel(context);
        // Must run after context exists, because the page list is built from it.
        CreatePageList();
        // Selections pair a 1-based number with the object, so page number 1 maps to list index 0.
        context.SetCurrentPage(new KeyValuePair<int, Page2>(1, pageList.GetPages()[0]));
        AddSizedShape(793.7f, 1122.52f, true);
        // Created makes later saves, exports and image renders replace documentSize with the size
        // of their output.
        loadState = LoadState.Created;
    }

    /// <summary>
    /// Opens the file at path and loads it. The stream is disposed in the finally block whether
    /// Load succeeds or throws. filePath is stored so ExportImages can name its files after the
    /// source.
    /// </summary>
    public Presentation(string path, LoadOptions options)
    {
        loadState = LoadState.Opened;
        shapeNodes = new Dictionary<LocalizedElement, ShapeNode>();
        disposed = false;
        filePath = path;
        // FileMode.Open throws when the file is missing. This overload asks for read-write access,
        // so a read-only file fails here too.
        FileStream stream = new FileStream(path, FileMode.Open);

        try
        {
            Load(stream, options);
        }
        finally
        {
            stream.Dispose();
        }
    }

    /// <summary>
    /// The caller keeps ownership of the stream, and it is not disposed here. Only a FileStream
    /// gives a name. Other streams leave filePath empty, and ExportImages then falls back to a
    /// default name.
    /// </summary>
    public Presentation(Stream stream, LoadOptions options)
    {
        loadState = LoadState.Opened;
        shapeNodes = new Dictionary<LocalizedElement, ShapeNode>();
        disposed = false;
        filePath = stream is FileStream ? ((FileStream) stream).Name : string.Empty;
        Load(stream, options);
    }

    /// <summary>
    /// Fills package and documentSize according to the load mode, then builds context, view model
    /// and page list from the package and selects page 1 with its first shape. Package mode reads
    /// the stream directly. Elements mode deserializes an element list, writes it into a package in
    /// memory and reads that back. Any other mode throws before any context is built.
    /// </summary>
    private void Load(Stream stream, LoadOptions options)
    {
        switch (options.GetLoadMode())
        {
            case LoadMode.Package:
                // The package is always read from offset zero, whatever the stream's position was,
                // so the stream must support seeking.
                stream.Seek(0L, SeekOrigin.Begin);
                package = new Package(stream);
                documentSize = stream.Length;
                break;
            case LoadMode.Elements:
            {
                // Converted differs from Created, so later saves keep the size measured at load
                // instead of replacing it.
                loadState = LoadState.Converted;

                // The as cast yields null when the deserialized object is not an ElementList. That
                // case is reported as an ArgumentException.
                ElementList elements = new Deserializer().Deserialize(stream) as ElementList;
                if (elements == null)
                    throw new ArgumentException(StringTable.Get(619115295));
                PackageBuilder builder = new PackageBuilder(new ObjectWriter(), new ReferenceTable(), false);

                for (int index = 0; index < elements.GetCount(); index++)
                {
                    // Each entry must be an Element. The message gives its 1-based position, so a
                    // bad entry at index 2 is reported as 3.
                    builder.AddElement(((object) elements[index] as Element) ?? throw new ArgumentException(string.Format(StringTable.Get(619109109), index + 1)));
                }

                // Complete runs after every element has been added and before GetOutput is read.
                builder.Complete();
                Stream buffer = new MemoryStream();

                try
                {
                    builder.GetOutput().WriteTo(buffer);
                    // The length is taken before rewinding. It equals the number of bytes written,
                    // which becomes the stored document size.
                    documentSize = buffer.Length;
                    // Rewinds the buffer so the Package constructor reads what was just written
                    // from the start.
                    buffer.Seek(0L, SeekOrigin.Begin);
                    package = new Package(buffer);
                }
                finally
                {
                    // The buffer is disposed as soon as the Package constructor returns, so the
                    // package cannot read from it afterwards.
                    buffer.Dispose();
                }

                break;
            }
            default:
                throw new ArgumentException(StringTable.Get(619109039));
        }

        // Shared tail for both modes. The context wraps whichever package was produced above.
        context = new PageContext(package);
        viewModel = new ViewModel(context);
        LoadPageList();
        context.SetCurrentPage(new KeyValuePair<int, Page2>(1, pageList.GetPages()[0]));
        context.SetCurrentShape(new KeyValuePair<int, PageLayout>(1, context.GetCurrentPage().Value.GetShapes()[0]));
        // The returned page is discarded; the call is made so the current shape is activated.
        InitializeSelection();
    }

    /// <summary>
    /// Used by the default constructor; the page list is built from the context alone.
    /// </summary>
    private void CreatePageList() => pageList = new PageList(context);

    /// <summary>
    /// Used after loading; the page list is built from the loaded package.
    /// </summary>
    private void LoadPageList() => pageList = new PageList(package, context);

    /// <summary>
    /// Passes this document and the callback, together with a fixed key, to the interpreter's
    /// Execute on the code stream.
    /// </summary>
    internal override void DispatchCallback(Callback callback) =>
        Invoker.GetInterpreter().Execute(Invoker.GetCodeStream(), ".Ys\"?NJrpJ", new object[] { this, callback });

    /// <summary>
    /// The interpreter's result is cast to Callback. A result of any other type throws
    /// InvalidCastException.
    /// </summary>
    internal override Callback CreateCallback() =>
        (Callback) Invoker.GetInterpreter().RunFromStream(Invoker.GetCodeStream(), "NJNLMNJrpG", new object[] { this });

    /// <summary>
    /// Returns the view model made at construction or load, with no disposed check.
    /// </summary>
    public ViewModel GetViewModel()
    {
        ViewModel result = viewModel;
        return result;
    }

    /// <summary>
    /// Activates the current shape and returns the current page. Load uses it once the first
    /// selection is set.
    /// </summary>
    private Page2 InitializeSelection()
    {
        ActivateCurrentShape();
        KeyValuePair<int, Page2> currentPage = context.GetCurrentPage();
        Page2 page = currentPage.Value;
        return page;
    }

    /// <summary>
    /// Calls Update(false) on the current layout and returns its element. Every path that changes
    /// the current shape calls it afterwards, except the add and insert paths.
    /// </summary>
    private LocalizedElement ActivateCurrentShape()
    {
        context.GetCurrentShape().Value.Update(false);
        LocalizedElement element = context.GetCurrentShape().Value.GetElement();
        return element;
    }

    /// <summary>
    /// Makes pageNumber current and resets the shape selection to the first shape of that page. For
    /// example, on page 2 with shape 3 selected, SelectPage(2) still switches to shape 1, because
    /// the early return needs both the same page and shape key 1.
    /// </summary>
    public void SelectPage(int pageNumber)
    {
        ThrowIfDisposed();

        if (pageNumber < 1 || pageNumber > pageList.GetPages().Count)
            throw new ArgumentException(string.Format(StringTable.Get(619109006), pageNumber));
        // Prepare runs even when the early return below then skips the change of selection.
        context.Prepare(pageNumber);

        if (context.GetCurrentPage().Key == pageNumber && context.GetCurrentShape().Key == 1)
            return;
        context.SetCurrentPage(new KeyValuePair<int, Page2>(pageNumber, pageList.GetPages()[pageNumber - 1]));
        context.SetCurrentShape(new KeyValuePair<int, PageLayout>(1, context.GetCurrentPage().Value.GetShapes()[0]));
        ActivateCurrentShape();
    }

    /// <summary>
    /// Makes shapeNumber current on the current page and returns its element. The range check uses
    /// that page's shape count. Reselecting the current shape returns its element without
    /// activating it again.
    /// </summary>
    public LocalizedElement SelectShape(int shapeNumber)
    {
        ThrowIfDisposed();

        if (shapeNumber < 1 || shapeNumber > PeekCurrentPage().GetShapes().Count)
            throw new ArgumentException(string.Format(StringTable.Get(619108961), shapeNumber));
        context.Prepare(shapeNumber);

        if (context.GetCurrentShape().Key == shapeNumber)
            return context.GetCurrentShape().Value.GetElement();
        context.SetCurrentShape(new KeyValuePair<int, PageLayout>(shapeNumber, context.GetCurrentPage().Value.GetShapes()[shapeNumber - 1]));
        return ActivateCurrentShape();
    }

    /// <summary>
    /// Internal read of the current page with no disposed check, used by SelectShape's bounds test.
    /// </summary>
    internal Page2 PeekCurrentPage()
    {
        KeyValuePair<int, Page2> currentPage = context.GetCurrentPage();
        Page2 page = currentPage.Value;
        return page;
    }

    public int GetCurrentPageNumber()
    {
        ThrowIfDisposed();
        KeyValuePair<int, Page2> currentPage = context.GetCurrentPage();
        int pageNumber = currentPage.Key;
        return pageNumber;
    }

    public int GetCurrentShapeNumber()
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        int shapeNumber = currentShape.Key;
        return shapeNumber;
    }

    public LocalizedElement GetCurrentShape()
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        LocalizedElement element = currentShape.Value.GetElement();
        return element;
    }

    /// <summary>
    /// Moves the existing file to backupPath, replacing any older backup. It returns false when
    /// there is no file or when any delete or move throws; in that case SaveToFile has nothing to
    /// restore.
    /// </summary>
    private bool TryBackupFile(string path, string backupPath)
    {
        try
        {
            if (!File.Exists(path))
                return false;

            if (File.Exists(backupPath))
                File.Delete(backupPath);
            File.Move(path, backupPath);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Puts the backup back in place of target. Unlike TryBackupFile, exceptions here reach the
    /// caller.
    /// </summary>
    private void RestoreFile(string source, string target)
    {
        bool exists = File.Exists(target);
        if (exists)
            File.Delete(target);
        File.Move(source, target);
    }

    /// <summary>
    /// Writes the document to path while keeping the previous file as a backup. The backup name is
    /// the directory, a table string, the base name, another table string and the extension. On
    /// failure the backup is moved back if one was made, and the exception is printed and rethrown.
    /// On success the backup is deleted.
    /// </summary>
    public void SaveToFile(string path)
    {
        ThrowIfDisposed();
        string backupPath = Path.GetDirectoryName(path) + StringTable.Get(619637784) + Path.GetFileNameWithoutExtension(path) + StringTable.Get(619108928) + Path.GetExtension(path);
        bool backedUp = TryBackupFile(path, backupPath);

        try
        {
            // FileMode.Create makes a new file or truncates one. The original has already been
            // moved away when the backup succeeded.
            using (Stream stream = File.Open(path, FileMode.Create))
                SaveToStream(stream);
        }
        catch (Exception e)
        {
            if (backedUp)
                RestoreFile(backupPath, path);
            Console.Error.WriteLine(e.StackTrace);
            // Rethrowing with throw e starts the exception's stack trace here. The trace from the
            // failing point is only in the line printed just above.
            throw e;
        }

        // Runs even when no backup was made, and File.Delete does not throw for a missing file.
        File.Delete(backupPath);
    }

    /// <summary>
    /// Runs an interpreter check on the context and a new WriteContext. When it returns false, the
    /// first shapes are marked before writing. A StatisticsVisitor then walks the document and
    /// writes its lookup table to the stream. For a document built in memory, the stream's length
    /// becomes documentSize, so the stream must support Length.
    /// </summary>
    public void SaveToStream(Stream stream)
    {
        ThrowIfDisposed();
        WriteContext writeContext = new WriteContext();
        PageContext pageContext = context;

        if (!(bool) Invoker.GetInterpreter().RunFromStream(Invoker.GetCodeStream(), "@u-&#NJrpD", new object[] { pageContext, writeContext }))
            MarkDocument();

        StatisticsVisitor visitor = new StatisticsVisitor(this, writeContext);
        visitor.Execute();
        visitor.GetLookupTable().WriteTo(stream);
        if (loadState == LoadState.Created)
            documentSize = stream.Length;
        // Every save records documentSize. For a loaded document this is still the size measured
        // at load.
        Telemetry.Record(documentSize);
    }

    /// <summary>
    /// Creates or truncates the file at path before ExportToStream runs its disposed check, and
    /// disposes it in the finally block.
    /// </summary>
    public void ExportToFile(string path, ExportOptions options)
    {
        FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write);

        try
        {
            ExportToStream(stream, options);
        }
        finally
        {
            stream.Dispose();
        }
    }

    /// <summary>
    /// Writes the export and records the size in the same way as SaveToStream, taking the stream
    /// length only for documents built in memory.
    /// </summary>
    public void ExportToStream(Stream stream, ExportOptions options)
    {
        WriteExport(stream, options);
        if (loadState == LoadState.Created)
            documentSize = stream.Length;
        Telemetry.Record(documentSize);
    }

    /// <summary>
    /// Renders pages and writes them as elements. When a positive buffer size is smaller than the
    /// number of selected pages, a parallel batch streams pages from a producer renderer to an
    /// ElementWriter consumer. Otherwise every page is rendered at once and written in one call.
    /// For example, with buffer 10, 25 selected pages take the batched path; with buffer 0 the
    /// single pass is always used.
    /// </summary>
    private void WriteExport(Stream stream, ExportOptions options)
    {
        ThrowIfDisposed();
        // Current settings are pushed into the context before anything is rendered.
        context.ApplySettings(settings);

        if (options.GetBufferSizeInPages() > 0 && CountSelectedPages(options.GetPageNumbers()) > options.GetBufferSizeInPages())
        {
            using (ParallelBatch<Element> batch = new ParallelBatch<Element>())
            {
                ElementWriter writer = new ElementWriter(stream, options);
                batch.SetProducer(new PageRenderer3(this, options.GetRenderSettings()), 1, options.GetBufferSizeInPages());
                batch.SetConsumer(writer, 1, options.GetBufferSizeInPages());
                batch.Run();
            }
        }
        else
        {
            PageRenderer3 renderer = new PageRenderer3(this, options.GetRenderSettings());
            renderer.Execute();
            // Counts the elements first so the array below has exactly the right length.
            int total = 0;

            foreach (List<Element> list in renderer.GetPageElements())
                total += list.Count;

            int index = 0;
            Element[] elements = new Element[total];

            // Drains each page's list from the front into the array, keeping page order and then
            // element order. The lists are left empty afterwards.
            foreach (List<Element> list in renderer.GetPageElements())
                for (; list.Count > 0; list.RemoveAt(0))
                    elements[index++] = list[0];

            ElementWriter.Write(elements, stream, options);
        }
    }

    /// <summary>
    /// Renders images and writes them next to the source file, using its directory and base name.
    /// Without a file path the directory is empty, so files go relative to the working directory
    /// under a default name from the string table.
    /// </summary>
    public void ExportImages(ImageOptions options)
    {
        byte[][][] images = RenderImages(options);
        string directory = null;
        string name = null;

        if (filePath == null || filePath.Length == 0)
        {
            directory = string.Empty;
            name = StringTable.Get(619108955);
        }
        else
        {
            directory = Path.GetDirectoryName(filePath);
            name = Path.GetFileNameWithoutExtension(filePath);
        }

        WriteImages(images, directory, name, options);
    }

    /// <summary>
    /// Same as ExportImages, but the caller picks the directory and base name. Any extension on
    /// name is dropped when files are named.
    /// </summary>
    public void ExportImagesTo(ImageOptions options, string directory, string name)
    {
        byte[][][] images = RenderImages(options);
        WriteImages(images, directory, name, options);
    }

    /// <summary>
    /// Writes one file per image, numbered from 1 across all pages without restarting per page. For
    /// example, two images on page 1 and one on page 2 produce numbers 1, 2 and 3. The table string
    /// formats directory, base name, number and extension, and FileMode.Create overwrites existing
    /// files.
    /// </summary>
    private void WriteImages(byte[][][] images, string directory, string name, ImageOptions options)
    {
        string extension = GetImageExtension(options);
        int index = 0;

        foreach (byte[][] pageImages in images)
        {
            foreach (byte[] image in pageImages)
            {
                Stream stream = File.Open(string.Format(StringTable.Get(619108896), directory, Path.GetFileNameWithoutExtension(name), index + 1, extension),
                    FileMode.Create);

                try
                {
                    stream.Write(image, 0, image.Length);
                }
                finally
                {
                    stream?.Dispose();
                }

                ++index;
            }
        }
    }

    /// <summary>
    /// Returns images as [page][image] byte arrays. The summed byte length becomes documentSize
    /// only for documents built in memory, and telemetry is always recorded.
    /// </summary>
    public byte[][][] RenderImages(ImageOptions options)
    {
        byte[][][] images = RenderImagesCore(options, out long size);
        if (loadState == LoadState.Created)
            documentSize = size;
        Telemetry.Record(documentSize);
        return images;
    }

    /// <summary>
    /// Same threshold rule as WriteExport. The batched path sends pages to an ImageRenderer and
    /// takes its images and total size. The single pass renders every page, converts the per-page
    /// lists into a jagged array and adds each image's length to size.
    /// </summary>
    private byte[][][] RenderImagesCore(ImageOptions options, out long size)
    {
        // size starts at zero so the single-pass loop can add to it.
        size = 0L;
        ThrowIfDisposed();
        context.ApplySettings(settings);

        if (options.GetBufferSizeInPages() > 0 && CountSelectedPages(options.GetPageNumbers()) > options.GetBufferSizeInPages())
        {
            using (ParallelBatch<Element> batch = new ParallelBatch<Element>())
            {
                ImageRenderer imageRenderer = new ImageRenderer(options);
                batch.SetProducer(new PageRenderer3(this, options.GetRenderSettings()), 1, options.GetBufferSizeInPages());
                batch.SetConsumer(imageRenderer, 1, options.GetBufferSizeInPages());
                batch.Run();
                size = imageRenderer.GetTotalSize();
                return imageRenderer.GetImages();
            }
        }
        else
        {
            PageRenderer3 renderer = new PageRenderer3(this, options.GetRenderSettings());
            renderer.Execute();
            List<List<byte[]>> pages = new List<List<byte[]>>();
            PageRenderer.Render(renderer.GetPageElements(), pages, options, options.GetOutputSettings());
            byte[][][] images = new byte[pages.Count][][];

            for (int pageIndex = 0; pageIndex < pages.Count; ++pageIndex)
            {
                // Each page's array is sized before its list is drained, so imageIndex ends at the
                // original count.
                images[pageIndex] = new byte[pages[pageIndex].Count][];

                // Takes images from the front of the list until it is empty, so the order is kept
                // and the list is left empty.
                for (int imageIndex = 0; pages[pageIndex].Count > 0; ++imageIndex)
                {
                    byte[] image = pages[pageIndex][0];
                    pages[pageIndex].RemoveAt(0);
                    size += image.Length;
                    images[pageIndex][imageIndex] = image;
                }
            }

            return images;
        }
    }

    /// <summary>
    /// Counts pages an export would render, for the batching threshold. Null means all layouts.
    /// Otherwise each number from 1 to the layout count adds one, duplicates included. For example,
    /// [1, 1, 0, 5] with 3 layouts gives 2.
    /// </summary>
    private int CountSelectedPages(int[] pageNumbers)
    {
        if (pageNumbers == null)
            return pageList.GetLayoutCount();
        int count = 0;

        foreach (int pageNumber in pageNumbers)
            if (pageNumber > 0 && pageNumber <= pageList.GetLayoutCount())
                ++count;
        return count;
    }

    /// <summary>
    /// FileMode.Create truncates any existing file, and the stream is closed by the using block.
    /// </summary>
    public void SaveAsPdfFile(string path, PdfOptions options)
    {
        using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            SaveAsPdf(stream, options);
    }

    /// <summary>
    /// Wraps the caller's stream in a StreamTarget. The target's byte count becomes documentSize
    /// only for documents built in memory.
    /// </summary>
    public void SaveAsPdf(Stream stream, PdfOptions options)
    {
        ThrowIfDisposed();
        long written = SaveCore(new StreamTarget(stream), options);
        if (loadState == LoadState.Created)
            documentSize = written;
        Telemetry.Record(documentSize);
    }

    /// <summary>
    /// PrepareSave must run before PageRenderer2 so the callback and settings are in place. The
    /// result is the target's byte count after rendering.
    /// </summary>
    private long SaveCore(RenderTarget target, RenderOptions options)
    {
        PrepareSave(target, options);
        new PageRenderer2(this, target, options).Execute();
        long written = target.GetBytesWritten();
        return written;
    }

    /// <summary>
    /// Runs the same steps as SaveAsPdf on a target and options given by the caller, inline rather
    /// than through SaveCore.
    /// </summary>
    [Obsolete("Save is deprecated beginning from 24.3, please use SaveAsPdf or SaveAsImage instead. In 24.6 this method will be hidden", false)]
    internal override void Save(RenderTarget target, RenderOptions options)
    {
        ThrowIfDisposed();
        PrepareSave(target, options);
        new PageRenderer2(this, target, options).Execute();
        if (loadState == LoadState.Created)
            documentSize = target.GetBytesWritten();
        Telemetry.Record(documentSize);
    }

    /// <summary>
    /// Merges into the file at outputPath, which FileMode.Create truncates first.
    /// </summary>
    public void ExportMergedFile(string[] paths, string outputPath, ExportOptions options)
    {
        using (FileStream stream = new FileStream(outputPath, FileMode.Create, FileAccess.Write))
            ExportMergedStream(paths, stream, options);
    }

    /// <summary>
    /// Pages from every path are appended to this document permanently, then the whole document is
    /// exported. Telemetry receives the summed size and a file count of paths plus one, counting
    /// this document. documentSize is not replaced by the output length here.
    /// </summary>
    public void ExportMergedStream(string[] paths, Stream stream, ExportOptions options)
    {
        ThrowIfDisposed();
        AppendFiles(paths);
        WriteExport(stream, options);
        Telemetry.Record(documentSize, paths.Length + 1);
    }

    /// <summary>
    /// Output file counterpart of SaveMergedStream.
    /// </summary>
    public void SaveMergedFile(string[] paths, string outputPath)
    {
        using (FileStream stream = new FileStream(outputPath, FileMode.Create, FileAccess.Write))
            SaveMergedStream(paths, stream);
    }

    /// <summary>
    /// Appends the pages from paths, then saves through SaveToStream. The appended pages stay in
    /// this document afterwards.
    /// </summary>
    public void SaveMergedStream(string[] paths, Stream stream)
    {
        ThrowIfDisposed();
        AppendFiles(paths);
        SaveToStream(stream);
    }

    /// <summary>
    /// Each source opens as its own Presentation and is disposed after copying. For each source
    /// page, AddBlankPage(true) adds a page with one placeholder shape and selects it. Every source
    /// shape is copied after the placeholder, and DeleteShape(1) then removes the placeholder. For
    /// example, a source page with 3 shapes briefly has 4 here, then 3.
    /// </summary>
    private void AppendFiles(string[] paths)
    {
        foreach (string path in paths)
        {
            using (Presentation source = new Presentation(path))
            {
                // documentSize grows by each source's loaded size, so the merged total counts
                // every input.
                documentSize += source.documentSize;

                for (int pageNumber = 1; pageNumber <= source.GetPageCount(); ++pageNumber)
                {
                    AddBlankPage(true);
                    // Selecting the source page also resets the source's current shape to 1, so
                    // the inner loop reads that page's shapes.
                    source.SelectPage(pageNumber);

                    for (int shapeNumber = 1; shapeNumber <= source.GetShapeCount(); ++shapeNumber)
                    {
                        source.SelectShape(shapeNumber);
                        // select is false, so the placeholder stays current at number 1 while
                        // copies are added. Shapes from the source's context are cloned into this
                        // one.
                        AddExistingShape(source.GetCurrentShape(), false);
                    }

                    // Position 1 is current and is not the last shape, so RemoveLayout keeps
                    // number 1. It then reselects it, which is now the first copied shape.
                    DeleteShape(1);
                }
            }
        }
    }

    /// <summary>
    /// The stored callback goes to the target, settings go to the context, and the same interpreter
    /// check as SaveToStream runs with the render options. A false result marks the first shapes.
    /// </summary>
    internal void PrepareSave(RenderTarget target, RenderOptions options)
    {
        target.DispatchCallback(callback);
        context.ApplySettings(settings);
        PageContext pageContext = context;
        object renderOptions = options;

        if (!(bool) Invoker.GetInterpreter().RunFromStream(Invoker.GetCodeStream(), "@u-&#NJrpD", new object[] { pageContext, renderOptions }))
            MarkDocument();
    }

    /// <summary>
    /// Writes a settings value into the source package, then has the page list restore itself from
    /// it through the context.
    /// </summary>
    internal void RestorePackage(Package source)
    {
        source.GetSettings().SetValue(StringTable.Get(619308878), StringTable.Get(619308547), false);
        pageList.Restore(context, source);
    }

    /// <summary>
    /// Selects and marks shapes page by page. The counter is never reset and break only leaves the
    /// inner loop. So the first page marks up to four shapes and every later page marks only its
    /// first: with three pages of five shapes each, 4, 1 and 1 are marked. Selection is left on the
    /// last page visited.
    /// </summary>
    private void MarkFirstShapes()
    {
        int marked = 1;

        for (int pageIndex = 0; pageIndex < pageList.GetPages().Count; ++pageIndex)
        {
            SelectPage(pageIndex + 1);

            for (int shapeIndex = 0; shapeIndex < context.GetCurrentPage().Value.GetShapes().Count; ++shapeIndex)
            {
                SelectShape(shapeIndex + 1);
                MarkCurrentShape();
                ++marked;
                if (marked > 4)
                    break;
            }
        }
    }

    /// <summary>
    /// The context's EndUpdate runs even when marking throws, so the BeginUpdate is always closed.
    /// </summary>
    private void MarkDocument()
    {
        context.BeginUpdate();

        try
        {
            MarkFirstShapes();
        }
        finally
        {
            context.EndUpdate();
        }
    }

    /// <summary>
    /// Internal access to the shared context that holds both selections.
    /// </summary>
    internal PageContext GetSelection() => context;

    public int GetPageCount()
    {
        ThrowIfDisposed();
        int count = pageList.GetPages().Count;
        return count;
    }

    /// <summary>
    /// Layout count comes from the page list and can differ from the page count; exports count
    /// selected pages against it.
    /// </summary>
    public int GetLayoutCount()
    {
        ThrowIfDisposed();
        int count = pageList.GetLayoutCount();
        return count;
    }

    /// <summary>
    /// Counts shapes on the current page only.
    /// </summary>
    public int GetShapeCount()
    {
        ThrowIfDisposed();
        KeyValuePair<int, Page2> currentPage = context.GetCurrentPage();
        int count = currentPage.Value.GetShapes().Count;
        return count;
    }

    /// <summary>
    /// Returns null when no layout node exists and returns an existing LayoutNode as is. Any other
    /// node is wrapped and stored through SetLayout, so the next call returns the stored wrapper.
    /// The disposed check happens inside GetRawLayout.
    /// </summary>
    public LayoutNode GetOrCreateLayout()
    {
        Node node = GetRawLayout();
        if (node == null) return null;
        if (node is LayoutNode)
            return (LayoutNode) node;
        node = new LayoutNode(node);
        SetLayout((LayoutNode) node);
        return (LayoutNode) node;
    }

    /// <summary>
    /// The node is registered in the context and attached to the page list. Both steps are needed
    /// for GetRawLayout to find it and for the list to hold it.
    /// </summary>
    public void SetLayout(LayoutNode layout)
    {
        ThrowIfDisposed();
        context.SetNode(pageList, layout);
        pageList.AttachNode(layout);
    }

    internal Node GetRawLayout()
    {
        ThrowIfDisposed();
        Node node = context.GetNode(pageList);
        return node;
    }

    /// <summary>
    /// Same wrap-and-store pattern per page. pageNumber is 1-based and not range-checked here, so
    /// an invalid number fails in the list indexer.
    /// </summary>
    public PageNode GetOrCreatePageNode(int pageNumber)
    {
        Node node = GetRawPageNode(pageNumber);
        if (node == null) return null;
        if (node is PageNode)
            return (PageNode) node;
        node = new PageNode(node);
        SetPageNode(pageNumber, (PageNode) node);
        return (PageNode) node;
    }

    internal Node GetRawPageNode(int pageNumber)
    {
        ThrowIfDisposed();
        Node node = context.GetNode(pageList.GetPages()[pageNumber - 1]);
        return node;
    }

    /// <summary>
    /// Registers and attaches the node for the page at pageNumber - 1, mirroring SetLayout.
    /// </summary>
    public void SetPageNode(int pageNumber, PageNode pageNode)
    {
        ThrowIfDisposed();
        context.SetNode(pageList.GetPages()[pageNumber - 1], pageNode);
        pageList.GetPages()[pageNumber - 1].AttachNode(pageNode);
    }

    /// <summary>
    /// Same wrap-and-store pattern per shape, with both numbers 1-based and unchecked.
    /// </summary>
    public ShapeEntry GetOrCreateShapeNode(int pageNumber, int shapeNumber)
    {
        Node node = GetRawShapeNode(pageNumber, shapeNumber);
        if (node == null) return null;
        if (node is ShapeEntry)
            return (ShapeEntry) node;
        node = new ShapeEntry(node);
        SetShapeNode(pageNumber, shapeNumber, (ShapeEntry) node);
        return (ShapeEntry) node;
    }

    internal Node GetRawShapeNode(int pageNumber, int shapeNumber)
    {
        ThrowIfDisposed();
        Node node = context.GetNode(pageList.GetPages()[pageNumber - 1].GetShapes()[shapeNumber - 1]);
        return node;
    }

    public void SetShapeNode(int pageNumber, int shapeNumber, ShapeEntry shapeEntry)
    {
        ThrowIfDisposed();
        context.SetNode(pageList.GetPages()[pageNumber - 1].GetShapes()[shapeNumber - 1], shapeEntry);
        pageList.GetPages()[pageNumber - 1].GetShapes()[shapeNumber - 1].AttachNode(shapeEntry);
    }

    /// <summary>
    /// index is passed straight to the current shape's element; no range check happens here.
    /// </summary>
    public BaseShape GetShapeText(int index)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        BaseShape result = currentShape.Value.GetElement().GetTextShape(index);
        return result;
    }

    /// <summary>
    /// Prepare gets the new count before the page is added. With select, the new last page becomes
    /// current, but the shape selection is left to the caller.
    /// </summary>
    private Page2 AppendPage(Page2 page, bool select)
    {
        ThrowIfDisposed();
        context.Prepare(pageList.GetPages().Count + 1);
        pageList.GetPages().Add(page);
        bool flag = select;
        if (flag)
            context.SetCurrentPage(new KeyValuePair<int, Page2>(pageList.GetPages().Count, page));
        Page2 result = page;
        return result;
    }

    /// <summary>
    /// Arguments are height 816 and width 1056, in the order AddSizedPage expects.
    /// </summary>
    public void AddBlankPage(bool select) => AddSizedPage(816f, 1056f, select);

    /// <summary>
    /// The new page gets one layout of the given size. Only with select does that layout become
    /// current shape 1; otherwise page and shape selection stay as they were.
    /// </summary>
    public void AddSizedPage(float height, float width, bool select)
    {
        Page2 page = AppendPage(new Page2(), select);
        PageLayout layout = new PageLayout(context);
        layout.GetElement().SetHeight(height);
        layout.GetElement().SetWidth(width);
        page.GetShapes().Add(layout);
        if (select)
            context.SetCurrentShape(new KeyValuePair<int, PageLayout>(1, layout));
    }

    /// <summary>
    /// Inserts before an existing page, so position must be from 1 to the count; appending goes
    /// through AppendPage. Without select, the current number moves up when the insert lands at or
    /// before it. For example, current page 3 with an insert at 2 becomes 4, the same page object.
    /// With select, the new page at position becomes current.
    /// </summary>
    private Page2 InsertPage(int position, Page2 page, bool select)
    {
        ThrowIfDisposed();
        bool flag = position < 1 || position > pageList.GetPages().Count;
        if (flag)
            throw new ArgumentException(string.Format(StringTable.Get(619109006), position));
        context.Prepare(pageList.GetPages().Count + 1);
        KeyValuePair<int, Page2> keyValuePair1 = context.GetCurrentPage();
        int key = keyValuePair1.Key;
        int num = key;
        KeyValuePair<int, Page2> keyValuePair2 = context.GetCurrentPage();
        if (keyValuePair2.Key >= position)
            ++num;
        pageList.GetPages().Insert(position - 1, page);
        if (select)
            context.SetCurrentPage(new KeyValuePair<int, Page2>(position, page));
        else if (num != key)
        {
            PageContext pageContext = context;
            // After the insert, index num - 1 holds the page that was current before.
            KeyValuePair<int, Page2> selection = new KeyValuePair<int, Page2>(num, pageList.GetPages()[num - 1]);
            pageContext.SetCurrentPage(selection);
        }

        return page;
    }

    /// <summary>
    /// Same default size as AddBlankPage, with height 816 and width 1056.
    /// </summary>
    public void InsertBlankPage(int position, bool select) => InsertSizedPage(position, 816f, 1056f, select);

    /// <summary>
    /// The range check is repeated before any page or layout is created.
    /// </summary>
    public void InsertSizedPage(int position, float height, float width, bool select)
    {
        if (position < 1 || position > pageList.GetPages().Count)
            throw new ArgumentException(string.Format(StringTable.Get(619109006), position));
        Page2 page = InsertPage(position, new Page2(), select);
        PageLayout layout = new PageLayout(context);
        layout.GetElement().SetHeight(height);
        layout.GetElement().SetWidth(width);
        page.GetShapes().Add(layout);
        if (select)
            context.SetCurrentShape(new KeyValuePair<int, PageLayout>(1, layout));
    }

    /// <summary>
    /// Removes page and repairs the selection. If the current page lies after the removed one it
    /// moves down by one. If it is the removed page and that was the last one, it moves to the new
    /// last page. If it is the removed page and not last, the same number now names the following
    /// page. For example, with 4 pages: current 4, delete 4 gives 3; current 2, delete 2 gives 2,
    /// which was page 3.
    /// </summary>
    private Page2 RemovePage(int position, Page2 page)
    {
        ThrowIfDisposed();
        context.Prepare(position);
        KeyValuePair<int, Page2> keyValuePair1 = context.GetCurrentPage();
        int key = keyValuePair1.Key;
        int num = key;
        if (key > position || key == position && position == pageList.GetPages().Count)
            --num;
        pageList.GetPages().Remove(page);
        // When the number changed or the current page was removed, the page at num and its first
        // shape are selected and activated. Otherwise the selection stays untouched.
        if (num != key || position == key)
        {
            PageContext pageContext = context;
            KeyValuePair<int, Page2> pageSelection = new KeyValuePair<int, Page2>(num, pageList.GetPages()[num - 1]);
            pageContext.SetCurrentPage(pageSelection);

            PageContext shapeContext = context;
            KeyValuePair<int, PageLayout> shapeSelection = new KeyValuePair<int, PageLayout>(1, context.GetCurrentPage().Value.GetShapes()[0]);
            shapeContext.SetCurrentShape(shapeSelection);
            ActivateCurrentShape();
        }

        return page;
    }

    /// <summary>
    /// Refuses to remove the only page, so the selection always has a page. The disposed check
    /// happens inside RemovePage.
    /// </summary>
    public void DeletePage(int pageNumber)
    {
        if (pageList.GetPages().Count == 1)
            throw new ArgumentException(StringTable.Get(619108917));
        if (pageNumber < 1 || pageNumber > pageList.GetPages().Count)
            throw new ArgumentException(string.Format(StringTable.Get(619109006), pageNumber));
        RemovePage(pageNumber, pageList.GetPages()[pageNumber - 1]);
    }

    /// <summary>
    /// Appends to the current page. With select, the new layout becomes current with key equal to
    /// the new shape count, its position as the last shape.
    /// </summary>
    private PageLayout AppendShape(PageLayout layout, bool select)
    {
        ThrowIfDisposed();
        PageContext pageContext = context;
        KeyValuePair<int, Page2> currentPage = context.GetCurrentPage();
        pageContext.Prepare(currentPage.Value.GetShapes().Count + 1);
        currentPage = context.GetCurrentPage();
        currentPage.Value.GetShapes().Add(layout);
        if (select)
        {
            PageContext selectionContext = context;
            KeyValuePair<int, Page2> page = context.GetCurrentPage();
            KeyValuePair<int, PageLayout> keyValuePair = new KeyValuePair<int, PageLayout>(page.Value.GetShapes().Count, layout);
            selectionContext.SetCurrentShape(keyValuePair);
        }

        return layout;
    }

    /// <summary>
    /// Same 816 by 1056 default size as blank pages.
    /// </summary>
    public LocalizedElement AddBlankShape(bool select)
    {
        LocalizedElement result = AddSizedShape(816f, 1056f, select);
        return result;
    }

    public LocalizedElement AddSizedShape(float height, float width, bool select)
    {
        LocalizedElement element = AppendShape(new PageLayout(context), select).GetElement();
        element.SetHeight(height);
        element.SetWidth(width);
        LocalizedElement result = element;
        return result;
    }

    /// <summary>
    /// An element from another context is cloned into this one through its owner layout. An element
    /// from this context gets a new PageLayout wrapped around it.
    /// </summary>
    public LocalizedElement AddExistingShape(LocalizedElement element, bool select)
    {
        LocalizedElement result = AppendShape(element.Context != context ? element.GetOwner().CloneTo(context) : new PageLayout(context, element), select).GetElement();
        return result;
    }

    /// <summary>
    /// Refuses to remove the only shape. The element is disabled first, and its 1-based position is
    /// taken from its owner's index on the current page.
    /// </summary>
    public LocalizedElement RemoveShape(LocalizedElement element)
    {
        ThrowIfDisposed();
        KeyValuePair<int, Page2> currentPage = context.GetCurrentPage();
        if (currentPage.Value.GetShapes().Count == 1)
            throw new ArgumentException(StringTable.Get(619109359));
        element.SetEnabled(false);
        currentPage = context.GetCurrentPage();
        return RemoveLayout(currentPage.Value.GetShapes().IndexOf(element.GetOwner()) + 1, element.GetOwner()).GetElement();
    }

    /// <summary>
    /// The shape counterpart of InsertPage on the current page. Position must be from 1 to the
    /// shape count, and a current shape at or after position moves up by one unless select makes
    /// the new layout current.
    /// </summary>
    private PageLayout InsertLayout(int position, PageLayout layout, bool select)
    {
        ThrowIfDisposed();
        if (position < 1 || position > context.GetCurrentPage().Value.GetShapes().Count)
            throw new ArgumentException(string.Format(StringTable.Get(619108961), position));
        PageContext pageContext = context;
        KeyValuePair<int, Page2> currentPage = context.GetCurrentPage();
        pageContext.Prepare(currentPage.Value.GetShapes().Count + 1);
        KeyValuePair<int, PageLayout> keyValuePair1 = context.GetCurrentShape();
        int key = keyValuePair1.Key;
        int num = key;
        KeyValuePair<int, PageLayout> keyValuePair2 = context.GetCurrentShape();
        if (keyValuePair2.Key >= position)
            ++num;
        currentPage = context.GetCurrentPage();
        currentPage.Value.GetShapes().Insert(position - 1, layout);
        if (select)
            context.SetCurrentShape(new KeyValuePair<int, PageLayout>(position, layout));
        else if (num != key)
        {
            PageContext selectionContext = context;
            // After the insert, index num - 1 holds the shape that was current before.
            KeyValuePair<int, PageLayout> selection = new KeyValuePair<int, PageLayout>(num, context.GetCurrentPage().Value.GetShapes()[num - 1]);
            selectionContext.SetCurrentShape(selection);
        }

        return layout;
    }

    public LocalizedElement InsertBlankShapeAt(int position, bool select)
    {
        LocalizedElement result = InsertSizedShapeAt(position, 816f, 1056f, select);
        return result;
    }

    /// <summary>
    /// The range check is repeated before a layout is created.
    /// </summary>
    public LocalizedElement InsertSizedShapeAt(int position, float height, float width, bool select)
    {
        if (position < 1 || position > context.GetCurrentPage().Value.GetShapes().Count)
            throw new ArgumentException(string.Format(StringTable.Get(619108961), position));
        LocalizedElement element = InsertLayout(position, new PageLayout(context), select).GetElement();
        element.SetHeight(height);
        element.SetWidth(width);
        LocalizedElement result = element;
        return result;
    }

    /// <summary>
    /// Applies the same clone-or-wrap rule as AddExistingShape, then inserts the result at
    /// position.
    /// </summary>
    public LocalizedElement InsertExistingShapeAt(int position, LocalizedElement element, bool select)
    {
        LocalizedElement result = InsertLayout(position, element.Context != context ? element.GetOwner().CloneTo(context) : new PageLayout(context, element), select).GetElement();
        return result;
    }

    /// <summary>
    /// The shape counterpart of RemovePage, using the same three cases on the current page. When
    /// the current shape moves or was removed, the shape at num is reselected and activated.
    /// </summary>
    private PageLayout RemoveLayout(int position, PageLayout layout)
    {
        ThrowIfDisposed();
        context.Prepare(position);
        KeyValuePair<int, PageLayout> keyValuePair1 = context.GetCurrentShape();
        int key = keyValuePair1.Key;
        int num = key;
        KeyValuePair<int, Page2> currentPage = context.GetCurrentPage();

        if (key > position || key == position && position == currentPage.Value.GetShapes().Count)
            --num;

        currentPage = context.GetCurrentPage();
        currentPage.Value.GetShapes().Remove(layout);
        if (num != key || position == key)
        {
            PageContext pageContext = context;
            KeyValuePair<int, PageLayout> selection = new KeyValuePair<int, PageLayout>(num, context.GetCurrentPage().Value.GetShapes()[num - 1]);
            pageContext.SetCurrentShape(selection);
            ActivateCurrentShape();
        }

        return layout;
    }

    /// <summary>
    /// Refuses to remove the only shape and checks the range before RemoveLayout runs its disposed
    /// check.
    /// </summary>
    public LocalizedElement DeleteShape(int shapeNumber)
    {
        KeyValuePair<int, Page2> currentPage = context.GetCurrentPage();
        if (currentPage.Value.GetShapes().Count == 1)
            throw new ArgumentException(StringTable.Get(619109359));
        if (shapeNumber < 1 || shapeNumber > context.GetCurrentPage().Value.GetShapes().Count)
            throw new ArgumentException(string.Format(StringTable.Get(619108961), shapeNumber));
        int position = shapeNumber;
        currentPage = context.GetCurrentPage();
        PageLayout layout = currentPage.Value.GetShapes()[shapeNumber - 1];
        return RemoveLayout(position, layout).GetElement();
    }

    /// <summary>
    /// This and the methods below forward to the current shape's element. Most pass the shared
    /// context so new content is tied to this document.
    /// </summary>
    public ContentElement GetFormatInfo()
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        ContentElement result = currentShape.Value.GetElement().GetFormatInfo(context);
        return result;
    }

    public StyledShape GetCurrentParagraph(ElementBinding2 binding)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        StyledShape result = currentShape.Value.GetElement().GetParagraph(context, binding);
        return result;
    }

    /// <summary>
    /// The public TextFormat is converted through FormatMapper before it reaches the element.
    /// </summary>
    public ShapeNode AddText(string text, float fontSize, TextFormat format, float x, float y, string fontName)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        ShapeNode result = currentShape.Value.GetElement().AddContent(context, text, fontSize, FormatMapper.Map(format), x, y, fontName);
        return result;
    }

    public ShapeNode AddImage(Image2 image, float x, float y, float scale, string name)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        ShapeNode result = currentShape.Value.GetElement().AddContent(context, image, x, y, scale, name);
        return result;
    }

    /// <summary>
    /// The six values are passed in the layout of a 2x3 matrix, linear part first, then offsets dx
    /// and dy.
    /// </summary>
    public TransformMatrix AddRectangle(float m11, float m12, float m21, float m22, float dx, float dy)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        TransformMatrix result = currentShape.Value.GetElement().AddRectangle(context, m11, m12, m21, m22, dx, dy);
        return result;
    }

    public ElementBinding2 AddPathFromSvg(string pathData)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        ElementBinding2 result = currentShape.Value.GetElement().AddPath(context, pathData);
        return result;
    }

    public ElementBinding2 AddPath()
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        ElementBinding2 result = currentShape.Value.GetElement().AddPath(context);
        return result;
    }

    public ElementBinding2 AddPathFromPoints(List<CurveShape> segments)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        ElementBinding2 result = currentShape.Value.GetElement().AddPath(context, segments);
        return result;
    }

    public CurveShape AddPoint(PointF point, bool closed)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        CurveShape result = currentShape.Value.GetElement().AddPoint(context, point, closed);
        return result;
    }

    public CurveShape AddTaggedPoint(PointF point, List<PathResult> tags, bool closed)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        CurveShape result = currentShape.Value.GetElement().AddPoint(context, point, tags, closed);
        return result;
    }

    public ShapeElement AddEllipse(PointF center, SizeF size, float angle, bool clockwise, EdgeMode mode, bool closed)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        ShapeElement result = currentShape.Value.GetElement().AddEllipse(context, center, size, angle, clockwise, mode, closed);
        return result;
    }

    public CopyableNode AddPolygon(PointF[] points, bool closed)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        CopyableNode result = currentShape.Value.GetElement().AddPolygon(context, points, closed);
        return result;
    }

    public CloneableNode2 AddPolyline(PointF[] points, bool closed)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        CloneableNode2 result = currentShape.Value.GetElement().AddPolyline(context, points, closed);
        return result;
    }

    public CloneableNode AddBezier(PointF[] points, bool closed)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        CloneableNode result = currentShape.Value.GetElement().AddBezier(context, points, closed);
        return result;
    }

    public ResourceLink SetFill(Brush brush)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        ResourceLink result = currentShape.Value.GetElement().SetFill(context, brush);
        return result;
    }

    public ResourceLink SetFillColor(Color color)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        ResourceLink result = currentShape.Value.GetElement().SetFill(context, color);
        return result;
    }

    public Stroke SetStroke(Brush brush, float width)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        Stroke result = currentShape.Value.GetElement().SetStroke(context, brush, width);
        return result;
    }

    /// <summary>
    /// Unlike SetStroke with a brush, this overload passes no context.
    /// </summary>
    public Stroke SetStrokeColor(Color color, float width)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        Stroke result = currentShape.Value.GetElement().SetStroke(color, width);
        return result;
    }

    public Connector AddConnector(List<Stroke> strokes, PointF start, PointF end)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        Connector result = currentShape.Value.GetElement().AddLine(context, strokes, start, end);
        return result;
    }

    public Connector AddLine(PointF start, PointF end)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        Connector result = currentShape.Value.GetElement().AddLine(context, start, end);
        return result;
    }

    /// <summary>
    /// Forwards to the element's AddArc overload that also takes strokes; the plain AddArc below
    /// uses no strokes.
    /// </summary>
    public OffsetShape AddArrowConnector(List<Stroke> strokes, PointF start, PointF end, float radiusX, float radiusY)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        OffsetShape result = currentShape.Value.GetElement().AddArc(context, strokes, start, end, radiusX, radiusY);
        return result;
    }

    public OffsetShape AddArc(PointF start, PointF end, float radiusX, float radiusY)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        OffsetShape result = currentShape.Value.GetElement().AddArc(context, start, end, radiusX, radiusY);
        return result;
    }

    public ContainerShape AddTextLayer(BaseShape shape, RectangleF source, RectangleF target)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        ContainerShape result = currentShape.Value.GetElement().AddTextLayer(context, shape, source, target);
        return result;
    }

    public EmbeddedFile AddCroppedBitmap(Bitmap2 bitmap, RectangleF source, RectangleF target)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        EmbeddedFile result = currentShape.Value.GetElement().AddPicture(context, bitmap, source, target);
        return result;
    }

    public EmbeddedFile AddCroppedPicture(string path, RectangleF source, RectangleF target)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        EmbeddedFile result = currentShape.Value.GetElement().AddPicture(context, path, source, target);
        return result;
    }

    /// <summary>
    /// Of the CreateColor overloads, only the color-space and pattern ones pass the context. The
    /// others build the brush from the values alone.
    /// </summary>
    public Brush CreateColor(Color color)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        Brush result = currentShape.Value.GetElement().CreateColor(color);
        return result;
    }

    public Brush CreateColor(int red, int green, int blue, int alpha)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        Brush result = currentShape.Value.GetElement().CreateColor(red, green, blue, alpha);
        return result;
    }

    public Brush CreateColor(int red, int green, int blue)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        Brush result = currentShape.Value.GetElement().CreateColor(red, green, blue);
        return result;
    }

    public Brush CreateColor(float red, float green, float blue, float alpha)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        Brush result = currentShape.Value.GetElement().CreateColor(red, green, blue, alpha);
        return result;
    }

    public Brush CreateColor(float red, float green, float blue)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        Brush result = currentShape.Value.GetElement().CreateColor(red, green, blue);
        return result;
    }

    public Brush CreateColor(string colorSpace, float[] components)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        Brush result = currentShape.Value.GetElement().CreateColor(context, colorSpace, components);
        return result;
    }

    public Brush CreateColor(Pattern pattern, float[] components)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        Brush result = currentShape.Value.GetElement().CreateColor(context, pattern, components);
        return result;
    }

    public Bitmap2 LoadBitmap(string path)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        Bitmap2 result = currentShape.Value.GetElement().LoadBitmap(context, path);
        return result;
    }

    public Bitmap2 LoadBitmap(Stream stream)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        Bitmap2 result = currentShape.Value.GetElement().LoadBitmap(context, stream);
        return result;
    }

    public Pattern LoadPicture(string path)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        Pattern result = currentShape.Value.GetElement().LoadPicture(context, path);
        return result;
    }

    public Pattern LoadPicture(Stream stream)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        Pattern result = currentShape.Value.GetElement().LoadPicture(context, stream);
        return result;
    }

    /// <summary>
    /// The path overload maps the public TextFormat through FormatMapper; the stream overload takes
    /// no format.
    /// </summary>
    public Image2 LoadImage(string path, TextFormat format)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        Image2 image = currentShape.Value.GetElement().LoadImage(context, path, FormatMapper.Map(format));
        return image;
    }

    public Image2 LoadImage(Stream stream)
    {
        ThrowIfDisposed();
        KeyValuePair<int, PageLayout> currentShape = context.GetCurrentShape();
        Image2 image = currentShape.Value.GetElement().LoadImage(context, stream);
        return image;
    }

    /// <summary>
    /// Adds a label to a per-page list kept in the context, keyed by the current page object. The
    /// list is created on the first annotation for that page. For an ExternalLink node, the current
    /// shape also gets two change notices, one for the label and one for the link target.
    /// </summary>
    public void AddAnnotation(string text, int index, ElementNode2 node)
    {
        ThrowIfDisposed();
        LabelStatement label = new LabelStatement(text, index, node);
        Dictionary<Page2, IList<LabelStatement>> annotations = context.GetAnnotations();
        KeyValuePair<int, Page2> currentPage = context.GetCurrentPage();
        IList<LabelStatement> labels;

        if (!annotations.TryGetValue(currentPage.Value, out labels))
        {
            annotations = context.GetAnnotations();
            currentPage = context.GetCurrentPage();
            Page2 page = currentPage.Value;
            List<LabelStatement> newLabels = new List<LabelStatement>();
            labels = newLabels;
            annotations.Add(page, labels);
        }

        labels.Add(label);

        if (node is ExternalLink)
        {
            context.GetCurrentShape().Value.Notify(new ChangeNotice(ChangeKind.Annotation, label, true));
            context.GetCurrentShape().Value.Notify(new ChangeNotice(ChangeKind.Link, ((ExternalLink) node).GetTarget(), true));
        }
    }

    /// <summary>
    /// Throws InvalidOperationException once disposed is set and returns otherwise.
    /// </summary>
    private void ThrowIfDisposed()
    {
        bool flag = !disposed;
        if (flag)
            return;
        throw new InvalidOperationException(StringTable.Get(619109331));
    }

    /// <summary>
    /// Type checks run in order: raster, then vector, then container, with a default string
    /// otherwise. Options matching more than one type take the first match.
    /// </summary>
    private static string GetImageExtension(ImageOptions options)
    {
        if (options is RasterFormat)
            return StringTable.Get(619631639);

        if (options is VectorFormat)
            return StringTable.Get(619631671);

        return options is ContainerFormat ? StringTable.Get(619620851) : StringTable.Get(619631677);
    }
}
