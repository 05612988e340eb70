/*
 * Turns a batch of source documents into output, either by exporting each document to a stream or
 * by rendering it to page images. Evaluate picks the path from the runtime type of the settings
 * and throws for any other type. Both paths pair the i-th entry of GetItems() with the i-th entry
 * of Outputs(). For each pair they open the source, publish it in batch mode, and add one entry
 * per source to the returned ItemBucket. Source streams are disposed unless the input kind is
 * Stream, and files created here are closed while caller-supplied output streams are left open.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;

sealed class ImageExporter : IExpressionEvaluator2, IDisposable
{
    public ItemBucket Evaluate(ModuleBase2 settings)
    {
        if (settings == null)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581225380), StringDecoder2.GetString(1581225758));
        }
        // IndexHolder2 is tested first, so settings that are also ImageExportOptions take the
        // stream-export path.
        IndexHolder2 tmpsettings = settings as IndexHolder2;
        if (tmpsettings != null)
        {
            return Export(tmpsettings);
        }

        ImageExportOptions tmpsetting = settings as ImageExportOptions;
        if (tmpsetting != null)
        {
            return Export(tmpsetting);
        }
        else
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1581225747));
        }
    }

    private ItemBucket Export(IndexHolder2 settings)
    {
        int i;
        Stream otptStream = null;
        ItemBucket result = new ItemBucket();
        // Outputs() is read with the same index, so it needs at least as many entries as
        // GetItems().
        for (i = 0; i < settings.GetItems().Count; i++)
        {

            String fileName = string.Empty;
            otptStream = settings.OpenSourceStream(i);
            PresentationDocument idv = new PresentationDocument(otptStream, (IResourceResolver)new ResourceResolver2());
            idv.Publish(ExecutionMode.Batch);
            // Fresh export options are built for every source from the same settings.
            ExportOptions2 converteroptions = CreateExportOptions(settings);
            IItemHolder output = settings.Outputs()[i];
            Stream target = null;
            // A File output is created with FileMode.Create, which overwrites an existing file,
            // and its name goes into the result. A Stream output writes into the caller's stream,
            // and that stream goes into the result. Any other kind throws before this source is
            // exported.
            if (output.get_StreamKind() == NodeKind6.File)
            {
                fileName = (output as NamedSource).GetSourceName();
                result.GetItems().Add(new InlineContent(fileName));
                target = new FileStream(fileName, FileMode.Create);
            }
            else if (output.get_StreamKind() == NodeKind6.Stream)
            {
                target = ((StreamSource3)output).GetStream();
                result.GetItems().Add(new StreamSource(target));
            }
            else
            {
                throw new ArgumentException(StringDecoder2.GetString(1581224982), StringDecoder2.GetString(1581225955));
            }
            idv.ExportToStream(target, converteroptions);
            // Only sources that were not handed in as streams are disposed here, so caller-owned
            // input streams stay open.
            if (settings.GetItems()[i].get_StreamKind() != NodeKind6.Stream)
            {
                otptStream.Dispose();
            }
            // Only the FileStream created above is closed; a caller's output stream stays open for
            // the caller to read.
            if (settings.Outputs()[i].get_StreamKind() == NodeKind6.File)
            {
                target.Dispose();
            }
        }

        return result;
    }

    /// <summary>
    /// Maps the settings' quality onto SetMaxErrors and its indices onto SetValues, returning a new
    /// instance on each call.
    /// </summary>
    private ExportOptions2 CreateExportOptions(IndexHolder2 settings)
    {
        ExportOptions2 converteroptions = new ExportOptions2();
        converteroptions.SetMaxErrors(settings.GetQuality());
        converteroptions.SetValues(settings.GetIndices());
        return converteroptions;
    }

    /// <summary>
    /// Renders each source with RenderPages and flattens the pages into one list of images in page
    /// order. A Bytes output receives all images as one ByteChunkSource. A File output writes each
    /// image to its own numbered file, and the result records only the base file name. Any other
    /// output kind throws at its first image.
    /// </summary>
    private ItemBucket Export(ImageExportOptions settings)
    {
        int i;
        Stream otptStream = null;
        ItemBucket result = new ItemBucket();
        for (i = 0; i < settings.GetItems().Count; i++)
        {
            String fileName = string.Empty;
            otptStream = settings.OpenSourceStream(i);
            PresentationDocument idv = new PresentationDocument(otptStream, (IResourceResolver)new ResourceResolver2());
            idv.Publish(ExecutionMode.Batch);
            DashedRenderBase renderOptions = CreateRenderOptions(settings);
            IItemHolder output = settings.Outputs()[i];
            if (output.get_StreamKind() == NodeKind6.File)
            {
                fileName = (output as NamedSource).GetSourceName();
            }
            // The page size is set after the format-specific options are built, so it applies to
            // every format.
            renderOptions.PageSize(settings.GetSize());
            byte[][][] pages = idv.RenderPages(renderOptions);
            // The source is released right after rendering, before any image is written.
            if (settings.GetItems()[i].get_StreamKind() != NodeKind6.Stream)
            {
                otptStream.Dispose();
            }
            List<byte[]> images = new List<byte[]>();
            // Pages holding 2 and 3 images flatten to 5 images, with the first page's images
            // first.
            foreach (byte[][] page in pages)
            {
                foreach (byte[] image in page)
                {
                    images.Add(image);
                }
            }
            byte[][] allImages = images.ToArray();
            if (settings.Outputs()[i].get_StreamKind() == NodeKind6.Bytes)
            {
                result.GetItems().Add(new ByteChunkSource(allImages));
            }
            else
            {
                result.GetItems().Add(new InlineContent(fileName));
                int index = 0;
                foreach (byte[] image in allImages)
                {
                    if (settings.Outputs()[i].get_StreamKind() == NodeKind6.File)
                    {
                        // The format receives the output's directory, the separator character, the
                        // base name, a 1-based image number (index + 1, so the first image is 1)
                        // and the extension.
                        string pageFileName = string.Format(StringDecoder2.GetString(1581225972), Path.GetDirectoryName(fileName), Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(fileName), index + 1, Path.GetExtension(fileName));
                        using (FileStream fileStream = new FileStream(pageFileName, FileMode.Create))
                        {
                            fileStream.Write(image, 0, image.Length);
                        }
                    }
                    else
                    {
                        throw new ArgumentException(StringDecoder2.GetString(1581224982), StringDecoder2.GetString(1581225887));
                    }
                    index++;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Chooses the render-option subclass from the format: Png, Jpeg, Tiff or Bmp. Only Jpeg also
    /// takes the quality. An unknown format throws with the format's text in the message. Raw data
    /// and resolution are then applied to every choice.
    /// </summary>
    private DashedRenderBase CreateRenderOptions(ImageExportOptions settings)
    {
        DashedRenderBase renderOptions = null;
        if (settings.GetFormat().Equals(BitmapFormat.Png))
        {
            renderOptions = new VersionOption();
        }
        else if (settings.GetFormat().Equals(BitmapFormat.Jpeg))
        {
            renderOptions = new FixedTypeInfo();
            renderOptions.SetMaxErrors(settings.GetQuality());
        }
        else if (settings.GetFormat().Equals(BitmapFormat.Tiff))
        {
            renderOptions = new BooleanOption();
        }
        else if (settings.GetFormat().Equals(BitmapFormat.Bmp))
        {
            renderOptions = new DefaultProfile();
        }
        else
        {
            throw new ArgumentException(StringDecoder2.GetString(1581225872) + settings.GetFormat().ToString() + StringDecoder2.GetString(1581225916));
        }
        renderOptions.SetValues(settings.GetRawData());
        renderOptions.Resolution(settings.GetResolution());
        SmoothingMode? smoothing = settings.GetSmoothingMode();
        // Smoothing is set only when the settings supply one; otherwise the option keeps its own
        // default.
        if (smoothing.HasValue)
        {
            renderOptions.SmoothingMode(settings.GetSmoothingMode().Value);
        }
        return renderOptions;
    }

    public void Dispose()
    {
    }
}
