/*
 * Holds one editable document as an ordered list of pages from the manifest, each page holding an
 * ordered list of shapes. The shared context records the current page and the current shape as
 * 1-based index/value pairs. A document is built empty, loaded directly from a stream, or merged
 * from decoded boxes, and each path ends with a page and a shape selected. Editing calls shift
 * those stored indices so the selection stays on the same object unless that object is removed.
 * Drawing helpers forward to the current shape's root, and saving lets a script entry decide
 * whether page resources must be rebuilt before a writer produces native, PDF, image or XPS output
 * and a size is reported.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal sealed partial class Document6 : MarkerType, IDisposable
{
    /// <summary>
    /// Builds a new document. The context is created before the manifest because ManifestFile takes
    /// it. The manifest's first section is selected as page 1, then a first shape of the fixed size
    /// shown is added to it and selected.
    /// </summary>
    public Document6()
    {
        // Created here and in the other constructors before anything else runs.
        glyph_cache = new Dictionary<PageContext4, GlyphElement>();
        resource_pack = new ResourcePack();
        context = new DocumentContext4(resource_pack);
        path_builder = new PathShapeBuilder(context);
        create_pdf_structure();
        context.SetCurrentScope(new KeyValuePair<int, PackageManifest2>(1, manifest.GetSections()[0]));
        // Passing select=true makes this new shape the current one, so drawing calls work straight
        // after construction.
        AddRectangleAt(793.7f, 1122.52f, true);
        // Marks a created document, whose save and export methods replace file_size with the
        // produced output size.
        origin = DocumentOrigin.Created;
    }

    /// <summary>
    /// Opens the file read-only and loads it. The stream is disposed in the finally block even when
    /// loading throws. file_name keeps the given path so ExportImages can derive an output folder
    /// and base name from it.
    /// </summary>
    public Document6(string file_path, ContextHolder2 load_options)
    {
        glyph_cache = new Dictionary<PageContext4, GlyphElement>();

        file_name = file_path;
        FileStream doc_stream = new FileStream(file_path, FileMode.Open, FileAccess.Read);
        try
        {
            load_pdf(doc_stream, load_options);
        }
        finally
        {
            doc_stream.Dispose();
        }
    }

    /// <summary>
    /// Loads from a stream the caller keeps owning, so it is not disposed here. Only a FileStream
    /// supplies a file name; other streams leave it empty, and ExportImages then falls back to a
    /// default name.
    /// </summary>
    public Document6(Stream stream, ContextHolder2 load_options)
    {
        glyph_cache = new Dictionary<PageContext4, GlyphElement>();

        if (stream is FileStream)
        {
            file_name = ((FileStream)stream).Name;
        }
        else
        {
            file_name = string.Empty;
        }
        load_pdf(stream, load_options);
    }

    /// <summary>
    /// Builds resource_pack according to the load option, then rebuilds context, path builder and
    /// manifest from it and selects page 1, shape 1. The manifest must hold at least one page with
    /// at least one shape, because both are read at index 0.
    /// </summary>
    void load_pdf(Stream stream, ContextHolder2 load_options)
    {
        switch (load_options.GetContext())
        {
            case CipherMode2.Direct:
                // Rewinds so the pack is read from the start wherever the caller left the
                // position; file_size takes the full stream length.
                stream.Seek(0, SeekOrigin.Begin);
                resource_pack = new ResourcePack(stream);
                file_size = stream.Length;
                break;

            case CipherMode2.Merge:
                // The stream must decode to an AncestorNode whose children are all ResizableBox.
                // They are queued into one PageRenderer in order and flushed into a single
                // combined resource set.
                origin = DocumentOrigin.Merged;
                AncestorNode merge = new Decoder().Decode(stream) as AncestorNode;
                if (merge == null)
                {
                    throw new ArgumentException(StringTable5.Lookup(-844229501));
                }
                PageRenderer concat = new PageRenderer(new DocumentInfo3(), new LayoutState5(), false);
                for (int i = 0; i < merge.GetCount(); i++)
                {
                    ResizableBox page = merge[i] as ResizableBox;
                    if (page == null)
                    {
                        // The reported index is 1-based, so a bad third child is reported as 3.
                        throw new ArgumentException(string.Format(StringTable5.Lookup(-844221872), i + 1));
                    }

                    concat.EnqueueOperation(page);
                }
                concat.FlushRenderer();

                // The combined resources are serialized to memory, measured for file_size, rewound
                // and parsed back as the pack. The memory stream is disposed once ResourcePack has
                // been constructed from it.
                Stream pdf_doc_stream = new MemoryStream();
                try
                {
                    concat.GetResources().WriteTo(pdf_doc_stream);
                    file_size = pdf_doc_stream.Length;
                    pdf_doc_stream.Seek(0, SeekOrigin.Begin);
                    resource_pack = new ResourcePack(pdf_doc_stream);
                }
                finally
                {
                    pdf_doc_stream.Dispose();
                }
                break;

            default:
                // Any load option other than Direct or Merge is rejected before state is touched.
                throw new ArgumentException(StringTable5.Lookup(-844221946));
        }

        // Runs only after resource_pack is final, because the context and the manifest are both
        // built from it.
        context = new DocumentContext4(resource_pack);
        path_builder = new PathShapeBuilder(context);
        populate_resources();
        context.SetCurrentScope(new KeyValuePair<int, PackageManifest2>(1, manifest.GetSections()[0]));
        // After a load the current shape is always the first shape of page 1.
        context.SetCurrentState(new KeyValuePair<int, PageDocument2>(1, context.GetCurrentScope().Value.GetEntries()[0]));
        // Loads that shape's content so it is ready before the first edit or save.
        refresh_current_page();
    }

    void create_pdf_structure()
    {
        // Used for a new document: the manifest starts from the context alone.
        manifest = new ManifestFile(context);
    }

    void populate_resources()
    {
        // Used after loading: the manifest is read from the pack together with the context.
        manifest = new ManifestFile(resource_pack, context);
    }

    /// <summary>
    /// Forwards the notification to the script engine, passing this document and the payload as
    /// arguments to the entry named by the fixed key.
    /// </summary>
    internal override void OnNotify(EventPayload payload)
    {
        object[] args = new object[] { this, payload };
        ScriptEngine engine = ScriptHost3.GetEngine();
        Stream resource_stream = ScriptHost3.GetResourceStream();
        engine.Execute(resource_stream, "6,:CT`PfgH", args);
    }

    /// <summary>
    /// Runs a fixed script entry with this document as its only argument. The result is cast to
    /// EventPayload, so any other result type throws InvalidCastException.
    /// </summary>
    internal override EventPayload InvokeQuery()
    {
        object[] args = new object[] { this };
        return (EventPayload)ScriptHost3.GetEngine().Evaluate(ScriptHost3.GetResourceStream(), "+Mbn3`PfgH", args);
    }

    public PathShapeBuilder GetLayout() { return path_builder; }

    /// <summary>
    /// Loads the current shape, then returns the current page value from the context.
    /// </summary>
    private PackageManifest2 refresh_current_page()
    {
        load_current_shape();
        return context.GetCurrentScope().Value;
    }

    /// <summary>
    /// Makes the current shape load its content with LoadDocument(false) before its root is read
    /// and returned.
    /// </summary>
    private PageContext4 load_current_shape()
    {
        context.GetCurrentState().Value.LoadDocument(false);
        return context.GetCurrentState().Value.GetRoot();
    }

    /// <summary>
    /// Page indices run from 1 to the page count. Re-selecting the current page returns early only
    /// when shape 1 is already current. Otherwise the page is set, shape 1 becomes current and is
    /// loaded, so calling this for the current page while shape 3 is selected moves back to shape
    /// 1.
    /// </summary>
    public void SetCurrentPage(int page_index)
    {
        check_disposed();

        if (page_index < 1 || page_index > manifest.GetSections().Count)
        {
            throw new ArgumentException(string.Format(StringTable5.Lookup(-844221913), page_index));
        }

        context.ValidateDepth(page_index);
        if (context.GetCurrentScope().Key == page_index)
        {
            if (context.GetCurrentState().Key == 1)
            {
                return;
            }
        }

        context.SetCurrentScope(new KeyValuePair<int, PackageManifest2>(page_index, manifest.GetSections()[page_index - 1]));
        context.SetCurrentState(new KeyValuePair<int, PageDocument2>(1, context.GetCurrentScope().Value.GetEntries()[0]));
        load_current_shape();
    }

    /// <summary>
    /// Shape indices run from 1 to the current page's shape count. Selecting the shape that is
    /// already current returns its root without reloading it. Any other index stores the new shape
    /// with its index and loads it.
    /// </summary>
    public PageContext4 SelectShape(int shape_index)
    {
        check_disposed();

        if (shape_index < 1 || shape_index > context.GetCurrentScope().Value.GetEntries().Count)
        {
            throw new ArgumentException(string.Format(StringTable5.Lookup(-844221756), shape_index));
        }

        context.ValidateDepth(shape_index);
        if (context.GetCurrentState().Key == shape_index)
        {
            return context.GetCurrentState().Value.GetRoot();
        }

        context.SetCurrentState(new KeyValuePair<int, PageDocument2>(shape_index, context.GetCurrentScope().Value.GetEntries()[shape_index - 1]));

        return load_current_shape();
    }

    /// <summary>
    /// Skips the disposed check, unlike the public index getters below.
    /// </summary>
    internal PackageManifest2 CurrentPageValue()
    {
        return context.GetCurrentScope().Value;
    }

    public int GetCurrentPageIndex()
    {
        check_disposed();

        return context.GetCurrentScope().Key;
    }

    public int GetCurrentShapeIndex()
    {
        check_disposed();

        return context.GetCurrentState().Key;
    }

    public PageContext4 GetCurrentShape()
    {
        check_disposed();

        return context.GetCurrentState().Value.GetRoot();
    }

    /// <summary>
    /// Never throws. It returns false when the source file is missing or any file operation fails,
    /// and true only after the move succeeds. An existing destination is deleted first because
    /// File.Move does not overwrite.
    /// </summary>
    private bool tryRenameFileWithOverride(string sourceFileName, string destFileName)
    {
        try
        {
            if (!File.Exists(sourceFileName))
            {
                return false;
            }

            if (File.Exists(destFileName))
            {
                File.Delete(destFileName);
            }

            File.Move(sourceFileName, destFileName);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Same delete-then-move as above, but exceptions propagate; Save uses it to put the backup
    /// back after a failed write.
    /// </summary>
    private void renameFileWithOverride(string sourceFileName, string destFileName)
    {
        if (File.Exists(destFileName))
        {
            File.Delete(destFileName);
        }

        File.Move(sourceFileName, destFileName);
    }

    /// <summary>
    /// Moves any existing file at path to a temporary name in the same directory, then writes the
    /// new file. If writing fails, the backup is moved back when one was made and the exception is
    /// rethrown. On success the backup is deleted, and File.Delete does not throw when no backup
    /// was ever created.
    /// </summary>
    public void Save(string path)
    {
        check_disposed();

        // The temporary name joins the directory, a table prefix, the base name, a table suffix
        // and the original extension.
        string temporaryFilename = string.Concat(new string[] { Path.GetDirectoryName(path), StringTable5.Lookup(-844751177), Path.GetFileNameWithoutExtension(path), StringTable5.Lookup(-844221723), Path.GetExtension(path) });
        // False when there was no earlier file, so a failed save then has nothing to restore.
        bool fileMoved = tryRenameFileWithOverride(path, temporaryFilename);

        try
        {
            using (Stream stream = File.Open(path, FileMode.Create))
            {
                SaveToStream(stream);
            }
        }
        catch (Exception ex)
        {
            if (fileMoved)
            {
                renameFileWithOverride(temporaryFilename, path);
            }

            Console.Error.WriteLine(ex.StackTrace);
            throw ex;
        }

        File.Delete(temporaryFilename);
    }

    /// <summary>
    /// A script entry receives the context and a fresh DefaultCanvasState. When it returns false,
    /// page resources are rebuilt by write_doc_contents before rendering. Only a created document
    /// replaces file_size with the output stream's length, which needs a seekable stream; loaded or
    /// merged documents keep their source size.
    /// </summary>
    public void SaveToStream(Stream output_stream)
    {
        check_disposed();

        DefaultCanvasState save_state = new DefaultCanvasState();
        object[] args = new object[] { context, save_state };
        if (!(bool)ScriptHost3.GetEngine().Evaluate(ScriptHost3.GetResourceStream(), "gVC_D`PfgP", args))
        {
            write_doc_contents();
        }

        // The writer reads this document together with the state the script entry may have filled
        // in.
        NativeDocumentWriter writer = new NativeDocumentWriter(this, save_state);
        writer.Render();
        writer.GetOutput().WriteTo(output_stream);
        if (origin == DocumentOrigin.Created)
        {
            file_size = output_stream.Length;
        }

        UsageReporter2.ReportSize(file_size);
    }

    /// <summary>
    /// Creates or truncates the target file and disposes it even when writing throws.
    /// </summary>
    public void SaveAsPdf(string file_path, PdfExportOptions save_options)
    {
        FileStream file_Stream = new FileStream(file_path, FileMode.Create, FileAccess.Write);
        try
        {
            SaveAsPdfToStream(file_Stream, save_options);
            return;
        }
        finally
        {
            file_Stream.Dispose();
        }
    }

    /// <summary>
    /// The disposed check happens inside write_contents. As elsewhere, only a created document
    /// takes the output length as file_size.
    /// </summary>
    public void SaveAsPdfToStream(Stream output_stream, PdfExportOptions save_options)
    {
        write_contents(output_stream, save_options);
        if (origin == DocumentOrigin.Created)
        {
            file_size = output_stream.Length;
        }

        UsageReporter2.ReportSize(file_size);
    }

    /// <summary>
    /// Publishes the loader to the context, then chooses between two paths. When GetDpi() is
    /// positive and the selected page count exceeds it, pages stream through a two-stage
    /// ChainRunner: the renderer, then PdfPageWriter, with GetDpi() passed to both stages.
    /// Otherwise every page is rendered first and written in one call. For example, GetDpi() 10
    /// with 25 selected pages uses the runner, while 0 never does.
    /// </summary>
    private void write_contents(Stream out_stream, PdfExportOptions save_options)
    {
        check_disposed();
        context.PublishLoader(loader);

        if (save_options.GetDpi() > 0 && count_selected_pages(save_options.GetValues()) > save_options.GetDpi())
        {
            using (ChainRunner<ResizableBox> runner = new ChainRunner<ResizableBox>())
            {
                PdfPageWriter page_writer = new PdfPageWriter(out_stream, save_options);
                runner.SetFirstStage(new PageRenderer6(this, save_options.BuildDocumentPages()), 1, save_options.GetDpi());
                runner.AddStage(page_writer, 1, save_options.GetDpi());
                runner.Run();
            }
            return;
        }

        PageRenderer6 renderer = new PageRenderer6(this, save_options.BuildDocumentPages());
        renderer.Render();
        // Flattens the renderer's layers into one array in layer order and empties every list
        // while copying. Layers of 2 and 3 boxes give an array of 5 and leave both lists empty.
        int total = 0;
        foreach (List<ResizableBox> layer in renderer.GetLayers())
        {
            total += layer.Count;
        }

        int index = 0;
        ResizableBox[] boxes = new ResizableBox[total];
        foreach (List<ResizableBox> layer in renderer.GetLayers())
        {
            while (layer.Count > 0)
            {
                boxes[index++] = layer[0];
                layer.RemoveAt(0);
            }
        }

        PdfPageWriter.WritePages(boxes, out_stream, save_options);
    }

    /// <summary>
    /// Writes rendered images next to the source file using its base name. A document without a
    /// file name (created, or loaded from a non-file stream) uses an empty directory and a default
    /// name from the string table instead.
    /// </summary>
    public void ExportImages(ConverterBase2 converter)
    {
        byte[][][] images = RenderImages(converter);
        string directory = null;
        string name = null;
        if (file_name == null || file_name.Length == 0)
        {
            directory = string.Empty;
            name = StringTable5.Lookup(-844221718);
        }
        else
        {
            directory = Path.GetDirectoryName(file_name);
            name = Path.GetFileNameWithoutExtension(file_name);
        }

        write_images(images, directory, name, converter);
    }

    /// <summary>
    /// Renders exactly as ExportImages does, but the caller chooses the folder and name.
    /// </summary>
    public void ExportImagesToFolder(ConverterBase2 converter, string directory, string name)
    {
        byte[][][] images = RenderImages(converter);
        write_images(images, directory, name, converter);
    }

    /// <summary>
    /// Numbers files with a counter that keeps running across all pages. Two images on page 1 and
    /// one on page 2 become numbers 1, 2 and 3. Only the base name of name is used, and existing
    /// files are overwritten through FileMode.Create.
    /// </summary>
    private void write_images(byte[][][] images, string directory, string name, ConverterBase2 converter)
    {
        string extension = doc_img_extension(converter);
        int image_index = 0;
        foreach (byte[][] page_images in images)
        {
            foreach (byte[] image in page_images)
            {
                using (Stream stream = File.Open(string.Format(StringTable5.Lookup(-844221819), directory, Path.GetFileNameWithoutExtension(name), image_index + 1, extension), FileMode.Create))
                {
                    stream.Write(image, 0, image.Length);
                }

                image_index++;
            }
        }
    }

    /// <summary>
    /// byte_count is the total encoded size, and it becomes file_size only for a created document.
    /// </summary>
    public byte[][][] RenderImages(ConverterBase2 converter)
    {
        long byte_count;
        byte[][][] images = render_image_pages(converter, out byte_count);
        if (origin == DocumentOrigin.Created)
        {
            file_size = byte_count;
        }

        UsageReporter2.ReportSize(file_size);
        return images;
    }

    /// <summary>
    /// Makes the same two-path choice as write_contents, with PageImageWriter as the second stage
    /// supplying the chunks and the byte count. In the direct path, PageRenderer9 encodes pages
    /// into per-page lists, which are moved into jagged arrays while byte_count sums their lengths;
    /// chunks of 100 and 250 bytes give 350.
    /// </summary>
    private byte[][][] render_image_pages(ConverterBase2 converter, out long byte_count)
    {
        byte_count = 0L;
        check_disposed();
        context.PublishLoader(loader);

        if (converter.GetDpi() > 0 && count_selected_pages(converter.GetValues()) > converter.GetDpi())
        {
            using (ChainRunner<ResizableBox> runner = new ChainRunner<ResizableBox>())
            {
                PageImageWriter image_writer = new PageImageWriter(converter);
                runner.SetFirstStage(new PageRenderer6(this, converter.BuildDocumentPages()), 1, converter.GetDpi());
                runner.AddStage(image_writer, 1, converter.GetDpi());
                runner.Run();
                byte_count = image_writer.GetByteCount();
                return image_writer.GetChunks();
            }
        }

        PageRenderer6 renderer = new PageRenderer6(this, converter.BuildDocumentPages());
        renderer.Render();
        List<List<byte[]>> pages = new List<List<byte[]>>();
        PageRenderer9.EncodePages(renderer.GetLayers(), pages, converter, converter.GetPageSize());

        byte[][][] images = new byte[pages.Count][][];
        for (int page_index = 0; page_index < pages.Count; page_index++)
        {
            images[page_index] = new byte[pages[page_index].Count][];
            int chunk_index = 0;
            while (pages[page_index].Count > 0)
            {
                byte_count += pages[page_index][0].Length;
                images[page_index][chunk_index] = pages[page_index][0];
                pages[page_index].RemoveAt(0);
                chunk_index++;
            }
        }

        return images;
    }

    /// <summary>
    /// A null selection counts manifest.CountEntries(). Otherwise only numbers from 1 to that count
    /// are counted, and duplicates count each time. [1, 1, 0, 9] against a count of 3 gives 2.
    /// </summary>
    private int count_selected_pages(int[] page_numbers)
    {
        if (page_numbers == null)
        {
            return manifest.CountEntries();
        }

        int count = 0;
        foreach (int page_number in page_numbers)
        {
            if (page_number > 0 && page_number <= manifest.CountEntries())
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Creates or truncates the target file and disposes it even when the export throws.
    /// </summary>
    public void ExportXps(string file_path, ExportOptions options)
    {
        FileStream file_Stream = new FileStream(file_path, FileMode.Create, FileAccess.Write);
        try
        {
            ExportXpsToStream(file_Stream, options);
            return;
        }
        finally
        {
            file_Stream.Dispose();
        }
    }

    /// <summary>
    /// Wraps the stream in a CanvasWriter. After rendering, the value returned by export_xps
    /// becomes file_size only for a created document.
    /// </summary>
    public void ExportXpsToStream(Stream output_stream, ExportOptions options)
    {
        check_disposed();

        long written = export_xps(new CanvasWriter(output_stream), options);
        if (origin == DocumentOrigin.Created)
        {
            file_size = written;
        }

        UsageReporter2.ReportSize(file_size);
    }

    /// <summary>
    /// Prepares the writer and the page resources first, then paints the whole document, and
    /// returns the writer's GetVersion() value.
    /// </summary>
    private long export_xps(DrawingElement writer, CanvasState state)
    {
        PrepareSave(writer, state);
        new XpsGdiPainter(this, writer, state).Render();
        return writer.GetVersion();
    }

    [Obsolete("Save is deprecated beginning from 24.3, please use SaveAsPdf or SaveAsImage instead. In 24.6 this method will be hidden", false)]
    internal override void Save(DrawingElement writer, CanvasState state)
    {
        check_disposed();

        PrepareSave(writer, state);
        new XpsGdiPainter(this, writer, state).Render();
        if (origin == DocumentOrigin.Created)
        {
            file_size = writer.GetVersion();
        }

        UsageReporter2.ReportSize(file_size);
    }

    /// <summary>
    /// Creates or truncates the output file and disposes it even when merging throws.
    /// </summary>
    public void MergeToFile(string[] input_files, string outputPath, PdfExportOptions save_options)
    {
        FileStream outputStream = new FileStream(outputPath, FileMode.Create, FileAccess.Write);
        try
        {
            MergeToStream(input_files, (Stream)outputStream, save_options);
            return;
        }
        finally
        {
            outputStream.Dispose();
        }
    }

    /// <summary>
    /// Appends the pages of the input files to this document itself, so this document still holds
    /// them after the call, then writes it as PDF. The size is reported with a minimum argument of
    /// the input count plus one, for example 3 for two inputs.
    /// </summary>
    public void MergeToStream(string[] input_files, Stream outputStream, PdfExportOptions save_options)
    {
        check_disposed();

        add_images_to_doc(input_files);
        write_contents(outputStream, save_options);
        UsageReporter2.ReportSizeWithMinimum(file_size, input_files.Length + 1);
    }

    public void MergeFilesToFile(string[] input_files, string outputPath)
    {
        FileStream outputStream = new FileStream(outputPath, FileMode.Create, FileAccess.Write);
        try
        {
            MergeFilesToStream(input_files, outputStream);
            return;
        }
        finally
        {
            outputStream.Dispose();
        }
    }

    /// <summary>
    /// Appends the input pages as MergeToStream does, but writes this document in the native
    /// format.
    /// </summary>
    public void MergeFilesToStream(string[] input_files, Stream outputStream)
    {
        check_disposed();

        add_images_to_doc(input_files);
        SaveToStream(outputStream);
    }

    /// <summary>
    /// Opens the input files one at a time and copies their pages, shape by shape, onto new pages
    /// of this document. Each opened document is disposed in the finally block even when copying
    /// fails.
    /// </summary>
    private void add_images_to_doc(string[] input_files)
    {
        foreach (string input in input_files)
        {
            Document6 sub_document = new Document6(input);
            try
            {
                // Sums the inputs' sizes into file_size, which the merge methods then report.
                file_size += sub_document.file_size;
                for (int sub_document_page_index = 1; sub_document_page_index <= sub_document.GetPageCount(); sub_document_page_index++)
                {
                    // AddBlankPage(true) creates a page holding one placeholder shape and makes it
                    // current, so the copies land on that new page.
                    AddBlankPage(true);
                    sub_document.SetCurrentPage(sub_document_page_index);

                    for (int shape_index = 1; shape_index <= sub_document.GetCurrentShapeCount(); shape_index++)
                    {
                        sub_document.SelectShape(shape_index);
                        // Copies are appended without being selected. A shape from another
                        // document is cloned into this context through CloneFor.
                        AddShapeCopy(sub_document.GetCurrentShape(), false);
                    }
                    // Removes the placeholder at position 1, and the first copied shape becomes
                    // current. This needs at least one copied shape, because DeleteShape refuses
                    // to delete when only one shape is left.
                    DeleteShape(1);
                }
            }
            finally
            {
                sub_document.Dispose();
            }
        }
    }

    /// <summary>
    /// Hands event_payload to the writer and publishes the loader before running the same script
    /// check as SaveToStream. Resources are rebuilt only when that check returns false.
    /// </summary>
    internal void PrepareSave(DrawingElement writer, CanvasState state)
    {
        writer.WriteTo(event_payload);
        context.PublishLoader(loader);

        object[] args = new object[] { context, state };
        if (!(bool)ScriptHost3.GetEngine().Evaluate(ScriptHost3.GetResourceStream(), "gVC_D`PfgP", args))
        {
            write_doc_contents();
        }
    }

    /// <summary>
    /// Adds a part to the pack's package, then writes the manifest with the context into the pack.
    /// </summary>
    internal void LoadState(ResourcePack pack)
    {
        string part_name = pack.GetPackage().AddPart(StringTable5.Lookup(-845078621), StringTable5.Lookup(-845078674), false);
        manifest.WriteManifest(context, pack);
    }

    /// <summary>
    /// Walks pages and shapes in order through SetCurrentPage and SelectShape, which load each
    /// shape they select, and runs prepare_current_shape on the selected shape. The selection is
    /// left where the walk ended and is not restored afterwards.
    /// </summary>
    private void re_set_page_resources()
    {
        int counter = 1;
        for (int page_num = 0; page_num < manifest.GetSections().Count; page_num++)
        {
            SetCurrentPage(page_num + 1);
            int k = 0;
            while (k < context.GetCurrentScope().Value.GetEntries().Count)
            {
                SelectShape(k + 1);
                prepare_current_shape();
                counter += 1;
                if (counter > 4)
                {
                    break;
                }
                k += 1;
            }
        }
    }

    /// <summary>
    /// PublishSelf and RetractSelf bracket the walk, and the finally block retracts even when
    /// preparing a shape throws.
    /// </summary>
    private void write_doc_contents()
    {
        context.PublishSelf();

        try
        {
            re_set_page_resources();
        }
        finally
        {
            context.RetractSelf();
        }
    }

    internal DocumentContext4 GetStateHolder()
    {
        return context;
    }

    /// <summary>
    /// Number of pages in the manifest.
    /// </summary>
    public int GetPageCount()
    {
        check_disposed();
        return manifest.GetSections().Count;
    }

    /// <summary>
    /// Uses manifest.CountEntries(), whereas GetCurrentShapeCount counts only the current page's
    /// shapes.
    /// </summary>
    public int GetShapeCount()
    {
        check_disposed();
        return manifest.CountEntries();
    }

    public int GetCurrentShapeCount()
    {
        check_disposed();
        return context.GetCurrentScope().Value.GetEntries().Count;
    }

    /// <summary>
    /// Returns the stored document-level settings, or null when none exist. A plain collection is
    /// wrapped once and stored back, so later calls return the same DocumentSettings instance.
    /// </summary>
    public DocumentSettings GetSelectedElement()
    {
        XmlConfigCollection result = GetSelectedItem();
        if (result == null)
        {
            return null;
        }

        if (result is DocumentSettings)
        {
            return (DocumentSettings)result;
        }
        else
        {
            result = new DocumentSettings(result);
            SetSelectedElement((DocumentSettings)result);
            return (DocumentSettings)result;
        }
    }

    /// <summary>
    /// Records the settings in the context under the manifest and applies them to the manifest,
    /// keeping both views in step.
    /// </summary>
    public void SetSelectedElement(DocumentSettings settings)
    {
        check_disposed();

        context.SetComponent(manifest, settings);
        manifest.AssignAppearance(settings);
    }

    internal XmlConfigCollection GetSelectedItem()
    {
        check_disposed();

        return context.FindComponent(manifest);
    }

    /// <summary>
    /// Same lazy wrapping as GetSelectedElement, for the page at a 1-based index. The index is not
    /// range-checked here, so a bad index fails in the list access.
    /// </summary>
    public PageSettings GetElement(int pageIndex)
    {
        XmlConfigCollection result = GetElementAt(pageIndex);
        if (result == null)
        {
            return null;
        }

        if (result is PageSettings)
        {
            return (PageSettings)result;
        }
        else
        {
            result = new PageSettings(result);
            SetElementAt(pageIndex, (PageSettings)result);
            return (PageSettings)result;
        }
    }

    internal XmlConfigCollection GetElementAt(int pageIndex)
    {
        check_disposed();

        return context.FindComponent(manifest.GetSections()[pageIndex - 1]);
    }

    /// <summary>
    /// Stores the settings against the page in the context and applies them to that page.
    /// </summary>
    public void SetElementAt(int pageIndex, PageSettings settings)
    {
        check_disposed();

        context.SetComponent(manifest.GetSections()[pageIndex - 1], settings);
        manifest.GetSections()[pageIndex - 1].AssignAppearance(settings);
    }

    /// <summary>
    /// Same lazy wrapping for one shape, addressed by 1-based page and shape indices.
    /// </summary>
    public StreamReaderWrapper GetNestedElement(int pageIndex, int shapeIndex)
    {
        XmlConfigCollection result = GetNestedElementAt(pageIndex, shapeIndex);
        if (result == null)
        {
            return null;
        }

        if (result is StreamReaderWrapper)
        {
            return (StreamReaderWrapper)result;
        }
        else
        {
            result = new StreamReaderWrapper(result);
            SetNestedElement(pageIndex, shapeIndex, (StreamReaderWrapper)result);
            return (StreamReaderWrapper)result;
        }
    }

    internal XmlConfigCollection GetNestedElementAt(int pageIndex, int shapeIndex)
    {
        check_disposed();

        return context.FindComponent(manifest.GetSections()[pageIndex - 1].GetEntries()[shapeIndex - 1]);
    }

    /// <summary>
    /// Stores the settings against the shape in the context and applies them to that shape.
    /// </summary>
    public void SetNestedElement(int pageIndex, int shapeIndex, StreamReaderWrapper settings)
    {
        check_disposed();

        context.SetComponent(manifest.GetSections()[pageIndex - 1].GetEntries()[shapeIndex - 1], settings);
        manifest.GetSections()[pageIndex - 1].GetEntries()[shapeIndex - 1].AssignAppearance(settings);
    }

    /// <summary>
    /// Reads from the current shape's root, so it depends on the current selection.
    /// </summary>
    public IElement GetFontAt(int index)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().GetFontAt(index);
    }

    /// <summary>
    /// Validates against the page count as it will be after adding. With select, the new page
    /// becomes current with an index equal to the new count; setting the current shape is left to
    /// the caller.
    /// </summary>
    private PackageManifest2 add_page(PackageManifest2 page, bool select)
    {
        check_disposed();

        context.ValidateDepth(manifest.GetSections().Count + 1);
        manifest.GetSections().Add(page);
        if (select)
        {
            context.SetCurrentScope(new KeyValuePair<int, PackageManifest2>(manifest.GetSections().Count, page));
        }

        return page;
    }

    /// <summary>
    /// 816 by 1056 is the default size shared by the blank-page and default-shape helpers.
    /// </summary>
    public void AddBlankPage(bool select)
    {
        AddPageWithSize(816f, 1056f, select);
    }

    /// <summary>
    /// Every new page gets exactly one shape with the given size. Only when select is true does
    /// that shape become current at index 1.
    /// </summary>
    public void AddPageWithSize(float width, float height, bool select)
    {
        PackageManifest2 page = add_page(new PackageManifest2(), select);
        PageDocument2 shape = new PageDocument2(context);
        shape.GetRoot().SetWidth(width);
        shape.GetRoot().SetHeight(height);
        page.GetEntries().Add(shape);
        if (select)
        {
            context.SetCurrentState(new KeyValuePair<int, PageDocument2>(1, shape));
        }
    }

    /// <summary>
    /// Keeps the current page selected by object, not by number. With page 3 current, inserting at
    /// 2 moves it to index 4 and the stored index is updated. Inserting at 4 leaves it at 3. With
    /// select, the inserted page becomes current instead.
    /// </summary>
    private PackageManifest2 insert_page(int page_index, PackageManifest2 page, bool select)
    {
        check_disposed();

        if (page_index < 1 || page_index > manifest.GetSections().Count)
        {
            throw new ArgumentException(string.Format(StringTable5.Lookup(-844221913), page_index));
        }

        context.ValidateDepth(manifest.GetSections().Count + 1);
        int current_index = context.GetCurrentScope().Key;
        int new_index = current_index;
        if (context.GetCurrentScope().Key >= page_index)
        {
            new_index++;
        }

        manifest.GetSections().Insert(page_index - 1, page);
        if (select)
        {
            context.SetCurrentScope(new KeyValuePair<int, PackageManifest2>(page_index, page));
        }
        else if (new_index != current_index)
        {
            context.SetCurrentScope(new KeyValuePair<int, PackageManifest2>(new_index, manifest.GetSections()[new_index - 1]));
        }

        return page;
    }

    public void InsertBlankPage(int page_index, bool select)
    {
        InsertPageWithSize(page_index, 816f, 1056f, select);
    }

    /// <summary>
    /// Valid positions are 1 to the page count, so insertion cannot go past the last page;
    /// AddPageWithSize appends instead.
    /// </summary>
    public void InsertPageWithSize(int page_index, float width, float height, bool select)
    {
        if (page_index < 1 || page_index > manifest.GetSections().Count)
        {
            throw new ArgumentException(string.Format(StringTable5.Lookup(-844221913), page_index));
        }

        PackageManifest2 page = insert_page(page_index, new PackageManifest2(), select);
        PageDocument2 shape = new PageDocument2(context);
        shape.GetRoot().SetWidth(width);
        shape.GetRoot().SetHeight(height);
        page.GetEntries().Add(shape);
        if (select)
        {
            context.SetCurrentState(new KeyValuePair<int, PageDocument2>(1, shape));
        }
    }

    /// <summary>
    /// Reads the page count before removal. With page 3 of 5 current, removing page 2 gives index
    /// 2. Removing the current last page (5 of 5) gives 4. Removing current page 3 keeps index 3,
    /// now the former page 4. Whenever the index changes or the current page is removed, shape 1 of
    /// the resulting page becomes current and is loaded.
    /// </summary>
    private PackageManifest2 remove_page(int page_index, PackageManifest2 page)
    {
        check_disposed();

        context.ValidateDepth(page_index);
        int current_index = context.GetCurrentScope().Key;
        int new_index = current_index;
        if (current_index > page_index || current_index == page_index && page_index == manifest.GetSections().Count)
        {
            new_index--;
        }

        manifest.GetSections().Remove(page);
        if (new_index != current_index || page_index == current_index)
        {
            context.SetCurrentScope(new KeyValuePair<int, PackageManifest2>(new_index, manifest.GetSections()[new_index - 1]));
            context.SetCurrentState(new KeyValuePair<int, PageDocument2>(1, context.GetCurrentScope().Value.GetEntries()[0]));
            load_current_shape();
        }

        return page;
    }

    /// <summary>
    /// A document always keeps at least one page, so deleting the only page is refused before the
    /// index is checked.
    /// </summary>
    public void DeletePage(int page_index)
    {
        if (manifest.GetSections().Count == 1)
        {
            throw new ArgumentException(StringTable5.Lookup(-844221808));
        }

        if (page_index < 1 || page_index > manifest.GetSections().Count)
        {
            throw new ArgumentException(string.Format(StringTable5.Lookup(-844221913), page_index));
        }

        remove_page(page_index, manifest.GetSections()[page_index - 1]);
    }

    /// <summary>
    /// Appends to the current page. With select, the new shape becomes current with an index equal
    /// to the new count.
    /// </summary>
    private PageDocument2 add_shape(PageDocument2 shape, bool select)
    {
        check_disposed();

        context.ValidateDepth(context.GetCurrentScope().Value.GetEntries().Count + 1);
        context.GetCurrentScope().Value.GetEntries().Add(shape);
        if (select)
        {
            context.SetCurrentState(new KeyValuePair<int, PageDocument2>(context.GetCurrentScope().Value.GetEntries().Count, shape));
        }

        return shape;
    }

    public PageContext4 AddRectangle(bool select)
    {
        return AddRectangleAt(816f, 1056f, select);
    }

    /// <summary>
    /// Sizes the new shape's root after adding it, so the size is set on the instance that is now
    /// part of the page.
    /// </summary>
    public PageContext4 AddRectangleAt(float width, float height, bool select)
    {
        PageContext4 shape = add_shape(new PageDocument2(context), select).GetRoot();
        shape.SetWidth(width);
        shape.SetHeight(height);
        return shape;
    }

    /// <summary>
    /// A shape from this context is copied through the PageDocument2 constructor; one from another
    /// context is cloned into this one with CloneFor.
    /// </summary>
    public PageContext4 AddShapeCopy(PageContext4 source, bool select)
    {
        PageDocument2 copy;
        if (source.Context == context)
        {
            copy = new PageDocument2(context, source);
        }
        else
        {
            copy = source.GetOwner().CloneFor(context);
        }

        return add_shape(copy, select).GetRoot();
    }

    public PageContext4 DuplicateShape(PageContext4 shape)
    {
        check_disposed();

        if (context.GetCurrentScope().Value.GetEntries().Count == 1)
        {
            throw new ArgumentException(StringTable5.Lookup(-844221626));
        }

        shape.SetActive(false);
        KeyValuePair<int, PackageManifest2> scope = context.GetCurrentScope();
        return remove_shape(scope.Value.GetEntries().IndexOf(shape.GetOwner()) + 1, shape.GetOwner()).GetRoot();
    }

    /// <summary>
    /// Keeps the current shape selected by object. With shape 2 current, inserting at 1 or 2 moves
    /// it to 3, while inserting at 3 leaves it at 2. With select, the inserted shape becomes
    /// current instead.
    /// </summary>
    private PageDocument2 insert_shape(int shape_index, PageDocument2 shape, bool select)
    {
        check_disposed();

        if (shape_index < 1 || shape_index > context.GetCurrentScope().Value.GetEntries().Count)
        {
            throw new ArgumentException(string.Format(StringTable5.Lookup(-844221756), shape_index));
        }

        context.ValidateDepth(context.GetCurrentScope().Value.GetEntries().Count + 1);
        int current_index = context.GetCurrentState().Key;
        int new_index = current_index;
        if (current_index >= shape_index)
        {
            new_index++;
        }

        context.GetCurrentScope().Value.GetEntries().Insert(shape_index - 1, shape);
        if (select)
        {
            context.SetCurrentState(new KeyValuePair<int, PageDocument2>(shape_index, shape));
        }
        else if (new_index != current_index)
        {
            context.SetCurrentState(new KeyValuePair<int, PageDocument2>(new_index, context.GetCurrentScope().Value.GetEntries()[new_index - 1]));
        }

        return shape;
    }

    public PageContext4 AddShapeAt(int shape_index, bool select)
    {
        return AddSizedShapeAt(shape_index, 816f, 1056f, select);
    }

    /// <summary>
    /// Valid positions are 1 to the current shape count. The size is set on the inserted shape's
    /// root.
    /// </summary>
    public PageContext4 AddSizedShapeAt(int shape_index, float width, float height, bool select)
    {
        if (shape_index < 1 || shape_index > context.GetCurrentScope().Value.GetEntries().Count)
        {
            throw new ArgumentException(string.Format(StringTable5.Lookup(-844221756), shape_index));
        }

        PageContext4 shape = insert_shape(shape_index, new PageDocument2(context), select).GetRoot();
        shape.SetWidth(width);
        shape.SetHeight(height);
        return shape;
    }

    /// <summary>
    /// Copies the source the same way as AddShapeCopy, then inserts it at the given position.
    /// </summary>
    public PageContext4 InsertShapeCopy(int shape_index, PageContext4 source, bool select)
    {
        PageDocument2 copy;
        if (source.Context == context)
        {
            copy = new PageDocument2(context, source);
        }
        else
        {
            copy = source.GetOwner().CloneFor(context);
        }

        return insert_shape(shape_index, copy, select).GetRoot();
    }

    /// <summary>
    /// Reads the shape count before removal. With shape 3 of 4 current, removing 1 gives index 2.
    /// Removing the current last shape gives the one before it. Removing the current shape
    /// otherwise keeps its index, which now points at the next shape, and that shape is loaded.
    /// </summary>
    private PageDocument2 remove_shape(int shape_index, PageDocument2 shape)
    {
        check_disposed();

        context.ValidateDepth(shape_index);
        int current_index = context.GetCurrentState().Key;
        int new_index = current_index;
        if (current_index > shape_index || current_index == shape_index && shape_index == context.GetCurrentScope().Value.GetEntries().Count)
        {
            new_index--;
        }

        context.GetCurrentScope().Value.GetEntries().Remove(shape);
        if (new_index != current_index || shape_index == current_index)
        {
            context.SetCurrentState(new KeyValuePair<int, PageDocument2>(new_index, context.GetCurrentScope().Value.GetEntries()[new_index - 1]));
            load_current_shape();
        }

        return shape;
    }

    /// <summary>
    /// Refuses to remove the only shape on the current page, then checks that the 1-based index is
    /// in range.
    /// </summary>
    public PageContext4 DeleteShape(int shape_index)
    {
        if (context.GetCurrentScope().Value.GetEntries().Count == 1)
        {
            throw new ArgumentException(StringTable5.Lookup(-844221626));
        }

        if (shape_index < 1 || shape_index > context.GetCurrentScope().Value.GetEntries().Count)
        {
            throw new ArgumentException(string.Format(StringTable5.Lookup(-844221756), shape_index));
        }

        return remove_shape(shape_index, context.GetCurrentScope().Value.GetEntries()[shape_index - 1]).GetRoot();
    }

    /// <summary>
    /// This and the helpers below act on the root of the currently selected shape, so the last
    /// SetCurrentPage or SelectShape call decides where new elements go.
    /// </summary>
    public Container GetFillFormat()
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().CreateFillFormat(context);
    }

    public BrushedShape GetTextFrame(ClipElement clip)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().CreateTextFrame(context, clip);
    }

    public GlyphElement AddTextWithFont(string font_path, float font_size, FontStyle font_style, float pos_x, float pos_y, string text)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().AddText(context, font_path, font_size, font_style, pos_x, pos_y, text);
    }

    public GlyphElement AddTextFrame(EmbeddedFont font, float font_size, float pos_x, float pos_y, string text)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().AddText(context, font, font_size, pos_x, pos_y, text);
    }

    public ChildElement AddLine(float pos_x, float pos_y, float width, float height, float paragraph_spacing, float line_spacing)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().AddLine(context, pos_x, pos_y, width, height, paragraph_spacing, line_spacing);
    }

    public ClipElement GetTextBody(string pattern)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().CreateTextBody(context, pattern);
    }

    public ClipElement GetTextBodyDefault()
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().CreateTextBody(context);
    }

    public ClipElement GetTextBodyFromRuns(List<MoveSegment> segments)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().CreateTextBody(context, segments);
    }

    public MoveSegment AddPoint(PointF start, bool close_path)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().AddPoint(context, start, close_path);
    }

    public MoveSegment AddPointWithHandles(PointF start, List<TextFieldBase> segments, bool close_path)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().AddPoint(context, start, segments, close_path);
    }

    public ArcSegment AddArc(PointF point, SizeF size, float rotation, bool is_large_arc, Aspose.Page.XPS.XpsModel.XpsSweepDirection direction, bool is_stroked)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().AddArc(context, point, size, rotation, is_large_arc, direction, is_stroked);
    }

    public PolyLineSegment AddPolyline(PointF[] points, bool close_path)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().AddPolyline(context, points, close_path);
    }

    public CubicSegment AddPolygon(PointF[] points, bool close_path)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().AddPolygon(context, points, close_path);
    }

    public QuadraticSegment AddBezier(PointF[] points, bool close_path)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().AddBezier(context, points, close_path);
    }

    public Brush3 GetFillBrush(ColorValue3 color)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().CreateBrush(context, color);
    }

    public Brush3 GetColorBrush(Color color)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().CreateBrush(context, color);
    }

    public Pen2 GetPen(ColorValue3 color, float width)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().CreatePen(context, color, width);
    }

    /// <summary>
    /// Unlike GetPen, this overload passes no context to the root.
    /// </summary>
    public Pen2 GetColorPen(Color color, float width)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().CreatePen(color, width);
    }

    public ElementNodeC AddGradientLine(List<Pen2> pens, PointF start, PointF end)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().AddLineSegment(context, pens, start, end);
    }

    public ElementNodeC AddLineSegment(PointF start, PointF end)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().AddLineSegment(context, start, end);
    }

    public CurveSegment2 AddGradientCurve(List<Pen2> pens, PointF start, PointF end, float radius_x, float radius_y)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().AddCurveSegment(context, pens, start, end, radius_x, radius_y);
    }

    public CurveSegment2 AddCurveSegment(PointF start, PointF end, float radius_x, float radius_y)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().AddCurveSegment(context, start, end, radius_x, radius_y);
    }

    public BoundedGroup AddImageFill(IElement element, RectangleF viewbox, RectangleF viewport)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().AddImageFill(context, element, viewbox, viewport);
    }

    public ElementNodeA AddImage(AssemblySource image, RectangleF viewbox, RectangleF viewport)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().AddImage(context, image, viewbox, viewport);
    }

    public ElementNodeA AddImageFromPath(string image_path, RectangleF viewbox, RectangleF viewport)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().AddImage(context, image_path, viewbox, viewport);
    }

    /// <summary>
    /// The plain colour overloads pass no context; only the profile-based ones below hand the
    /// context to the root.
    /// </summary>
    public ColorValue3 CreateColor(Color color)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().CreateColor(color);
    }

    public ColorValue3 CreateArgbColor(int a, int r, int g, int b)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().CreateColor(a, r, g, b);
    }

    public ColorValue3 CreateRgbColor(int r, int g, int b)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().CreateColor(r, g, b);
    }

    public ColorValue3 CreateColorF(float a, float r, float g, float b)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().CreateColor(a, r, g, b);
    }

    public ColorValue3 CreateRgbColorF(float r, float g, float b)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().CreateColor(r, g, b);
    }

    public ColorValue3 CreateColorFromProfile(string iccprofilepath, float[] components)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().CreateColor(context, iccprofilepath, components);
    }

    public ColorValue3 CreateColorFromSpace(ModuleSource iccProfile, float[] components)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().CreateColor(context, iccProfile, components);
    }

    /// <summary>
    /// Font and image loaders also go through the current shape's root, passing the context along.
    /// </summary>
    public AssemblySource LoadFontFile(string file_path)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().LoadFontSource(context, file_path);
    }

    public AssemblySource LoadFontStream(Stream stream)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().LoadFontSource(context, stream);
    }

    public ModuleSource LoadImageFile(string file_path)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().LoadImageSource(context, file_path);
    }

    public ModuleSource LoadImageStream(Stream image_stream)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().LoadImageSource(context, image_stream);
    }

    public EmbeddedFont LoadFont(string font, FontStyle style)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().LoadEmbeddedFont(context, font, style);
    }

    public EmbeddedFont LoadFontFromStream(Stream fontFileStream)
    {
        check_disposed();
        return context.GetCurrentState().Value.GetRoot().LoadEmbeddedFont(context, fontFileStream);
    }

    /// <summary>
    /// Keeps a list of annotations per page in the context's bindings and creates the list the
    /// first time a page gets a hyperlink. When the binding is an ItemNode2, the annotation and the
    /// binding's resources are also registered on the current shape.
    /// </summary>
    public void AddHyperlink(string text, int index, BindingFactory binding)
    {
        check_disposed();

        Annotation7 annotation = new Annotation7(text, index, binding);
        Dictionary<PackageManifest2, IList<Annotation7>> bindings = context.GetScopeBindings();
        IList<Annotation7> annotations;
        if (!bindings.TryGetValue(context.GetCurrentScope().Value, out annotations))
        {
            Dictionary<PackageManifest2, IList<Annotation7>> bindings2 = context.GetScopeBindings();
            PackageManifest2 page = context.GetCurrentScope().Value;
            List<Annotation7> list = new List<Annotation7>();
            annotations = list;
            bindings2.Add(page, list);
        }
        annotations.Add(annotation);

        if (binding is ItemNode2)
        {
            context.GetCurrentState().Value.AddResource(new FlaggedNode2(ItemKind4.Annotation, annotation, true));
            context.GetCurrentState().Value.AddResource(new FlaggedNode2(ItemKind4.Resources, ((ItemNode2)binding).GetResources(), true));
        }
    }

    /// <summary>
    /// Guards most public members. Once the disposed flag is set, they throw
    /// InvalidOperationException.
    /// </summary>
    private void check_disposed()
    {
        if (disposed)
            throw new InvalidOperationException(StringTable5.Lookup(-844221582));
    }

    /// <summary>
    /// Chooses the file extension from the converter's runtime type, testing the types in the order
    /// shown. Any other converter type gets the last table entry.
    /// </summary>
    static string doc_img_extension(ConverterBase2 converter)
    {
        if (converter is RasterConverterA)
        {
            return StringTable5.Lookup(-844748990);
        }
        else if (converter is FlagFilter)
        {
            return StringTable5.Lookup(-844749150);
        }
        else if (converter is RasterConverterB)
        {
            return StringTable5.Lookup(-844735834);
        }
        else
        {
            return StringTable5.Lookup(-844749156);
        }
    }
}
