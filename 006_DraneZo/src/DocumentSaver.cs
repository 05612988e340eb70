/*
 * Converts a batch of PostScript inputs either into PostScript output or into page images, chosen
 * by the runtime type of the options object given to Evaluate. For each input index the options
 * supply a read stream and an output holder at the same index in Outputs(). The document is loaded
 * and published silently, then given freshly built writer or export settings and saved or
 * rendered. The returned ItemBucket gets one entry per input, in input order, recording where that
 * result went.
 */
using System;
using System.IO;

internal sealed class DocumentSaver : IExpressionEvaluator2, IDisposable
{
    /// <summary>
    /// Null options throw ArgumentException. NameProvider is tested before ImageOptions4, so an
    /// object of both types is saved as PostScript, and any other type throws
    /// InvalidOperationException.
    /// </summary>
    public ItemBucket Evaluate(ModuleBase2 options)
    {
        if (options == null)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581225380), StringDecoder2.GetString(1581225036));
        }

        NameProvider postScriptOptions = options as NameProvider;
        if (postScriptOptions != null)
        {
            return SaveToPostScript(postScriptOptions);
        }

        ImageOptions4 imageOptions = options as ImageOptions4;
        if (imageOptions != null)
        {
            return SaveToImages(imageOptions);
        }

        throw new InvalidOperationException(StringDecoder2.GetString(1581225025));
    }

    private ItemBucket SaveToPostScript(NameProvider options)
    {
        ItemBucket result = new ItemBucket();
        // Outputs() is indexed with the same i as GetItems(), so it needs at least as many entries
        // as there are items.
        for (int i = 0; i < options.GetItems().Count; i++)
        {
            string fileName = string.Empty;
            Stream input = options.OpenReadStream(i);
            PostScriptDocument document = new PostScriptDocument(input);
            document.Publish(ExecutionMode.Silent);
            // Settings are rebuilt for every input, so SetErrors on the options is called again
            // for each one.
            PsWriterOptions saveOptions = CreateSaveOptions(options);

            IItemHolder output = options.Outputs()[i];
            Stream target = null;
            if (output.StreamKind == NodeKind6.File)
            {
                fileName = ((NamedSource)output).GetSourceName();
                result.GetItems().Add(new InlineContent(fileName));
                // FileMode.Create replaces any existing file at that path.
                target = new FileStream(fileName, FileMode.Create);
            }
            else if (output.StreamKind == NodeKind6.Stream)
            {
                // A caller-supplied stream is written to but left open for the caller.
                target = ((StreamSource3)output).GetStream();
                result.GetItems().Add(new StreamSource(target));
            }
            else
            {
                throw new ArgumentException(StringDecoder2.GetString(1581224982), StringDecoder2.GetString(1581225011));
            }

            try
            {
                document.SaveStreamWithSettings(target, saveOptions);
            }
            finally
            {
                // Only streams this method opened are disposed, and the finally block closes the
                // file even when saving throws.
                if (options.Outputs()[i].StreamKind == NodeKind6.File)
                {
                    target.Dispose();
                }
            }
        }
        return result;
    }

    private PsWriterOptions CreateSaveOptions(NameProvider options)
    {
        PsWriterOptions saveOptions = new PsWriterOptions();
        // Copies the labels, the progress-percent value and the suppressed and running flags into
        // the writer settings, then hands the settings' error object to the options through
        // SetErrors.
        saveOptions.SetPaths(options.GetLabels());
        saveOptions.SetMaxErrors(options.GetProgressPercent());
        saveOptions.SetStrictMode(options.IsSuppressed());
        saveOptions.SetContinueOnError(options.IsRunning());
        options.SetErrors(saveOptions.GetErrors());
        return saveOptions;
    }

    private ItemBucket SaveToImages(ImageOptions4 options)
    {
        ItemBucket result = new ItemBucket();
        for (int i = 0; i < options.GetItems().Count; i++)
        {
            string fileName = string.Empty;
            Stream input = options.OpenReadStream(i);
            PostScriptDocument document = new PostScriptDocument(input);
            document.Publish(ExecutionMode.Silent);
            ImageExportOptions2 exportOptions = CreateImageOptions(options);

            IItemHolder output = options.Outputs()[i];
            // Only file and memory outputs are accepted; any other kind throws before the document
            // is rendered.
            if (output.StreamKind == NodeKind6.File)
            {
                fileName = ((NamedSource)output).GetSourceName();
            }
            else if (output.StreamKind != NodeKind6.Memory)
            {
                throw new ArgumentException(StringDecoder2.GetString(1581224982), StringDecoder2.GetString(1581225156));
            }

            // Each element of the returned array is handled as one page below.
            byte[][] pages = document.RenderPages(exportOptions);

            if (options.Outputs()[i].StreamKind == NodeKind6.Memory)
            {
                // Memory output keeps all page buffers together as a single bucket entry.
                result.GetItems().Add(new ByteChunkSource(pages));
            }
            else
            {
                // For file output the bucket records the base file name once, while the pages go
                // to separate files derived from it.
                result.GetItems().Add(new InlineContent(fileName));
                int pageIndex = 0;
                foreach (byte[] page in pages)
                {
                    if (options.Outputs()[i].StreamKind == NodeKind6.File)
                    {
                        // The page path is formatted from the directory, the separator, the base
                        // name, a zero-based page index and the extension; for three pages the
                        // index runs 0, 1, 2.
                        string pagePath = string.Format(StringDecoder2.GetString(1581225177), new object[]
                        {
                            Path.GetDirectoryName(fileName),
                            Path.DirectorySeparatorChar,
                            Path.GetFileNameWithoutExtension(fileName),
                            pageIndex,
                            Path.GetExtension(fileName)
                        });
                        // Each page file is created or overwritten and is closed as soon as its
                        // bytes are written.
                        using (FileStream pageStream = new FileStream(pagePath, FileMode.Create, FileAccess.Write))
                        {
                            pageStream.Write(page, 0, page.Length);
                        }
                    }
                    else
                    {
                        throw new ArgumentException(StringDecoder2.GetString(1581224982), StringDecoder2.GetString(1581225185));
                    }
                    pageIndex++;
                }
            }
        }
        return result;
    }

    private ImageExportOptions2 CreateImageOptions(ImageOptions4 options)
    {
        ImageExportOptions2 exportOptions = new ImageExportOptions2();
        // Same pattern as CreateSaveOptions, plus the GetSource, GetFormat, GetResolution and
        // GetTransparentColor values copied into the export settings.
        exportOptions.SetLogger(options.GetSource());
        exportOptions.SetFormat(options.GetFormat());
        exportOptions.SetResolution(options.GetResolution());
        exportOptions.SetClipRegion(options.GetTransparentColor());
        exportOptions.SetPaths(options.GetLabels());
        exportOptions.SetMaxErrors(options.GetProgressPercent());
        exportOptions.SetStrictMode(options.IsSuppressed());
        exportOptions.SetContinueOnError(options.IsRunning());
        options.SetErrors(exportOptions.GetErrors());
        return exportOptions;
    }

    /// <summary>
    /// The class holds no fields, so there is nothing to release.
    /// </summary>
    public void Dispose()
    {
    }
}
