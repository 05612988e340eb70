/*
 * Writes every document held by an export source to files or streams, taking one of two routes
 * chosen by the source's runtime type. The ObjectNameProvider route saves whole documents through
 * DocumentExporter.SaveToStream. The ilw route renders pages to byte arrays with
 * ImageExportOptions, then either keeps them in memory or writes one file per page. Both routes
 * pair document i with the i-th resource holder and return an ItemCollection11 recording where
 * each output went.
 */
using System;
using System.IO;

internal sealed class AttachmentExtractor : IObjectFactory, IDisposable
{
    public ItemCollection11 Export(ExportSource source)
    {
        // A null source raises ArgumentException, not ArgumentNullException; a source of neither
        // supported type reaches the InvalidOperationException below.
        if (source == null)
        {
            throw new ArgumentException(StringTable5.Lookup(-844222678), StringTable5.Lookup(-844222526));
        }

        ObjectNameProvider documentSource = source as ObjectNameProvider;
        if (documentSource != null)
        {
            return this.ExportDocuments(documentSource);
        }

        ilw imageSource = source as ilw;
        if (imageSource != null)
        {
            return this.ExportDocuments(imageSource);
        }

        throw new InvalidOperationException(StringTable5.Lookup(-844222505));
    }

    private ItemCollection11 ExportDocuments(ObjectNameProvider source)
    {
        var objectCollection = new ItemCollection11();
        for (var i = 0; i < source.__nb7ed4f2e1eb0fdcdbf3b5fb2().Count; i++)
        {
            string ext = string.Empty;
            var exporter = new DocumentExporter(source.ajyv(i));
            exporter.edfr(Annotation4.Include);
            // Options are rebuilt from the source's settings for every document, so nothing
            // carries over between iterations.
            ndp options = CreateSaveOptions(source);

            IResourceHolder repository = source.__n787a132688705c38418558e9()[i];
            Stream stream = null;
            // A File holder supplies a path, and the file there is created or truncated with its
            // path recorded in the result; a Stream holder supplies the caller's own stream, which
            // is recorded as it is.
            if (repository.GetFontSource() == ProviderKind.File)
            {
                ext = (repository as TextNode5).GetText();
                objectCollection.GetItems().Add(new wsm(ext));
                stream = new FileStream(ext, FileMode.Create);
            }
            else if (repository.GetFontSource() == ProviderKind.Stream)
            {
                stream = ((aacu)(object)repository).gsbg();
                objectCollection.GetItems().Add(new rff(stream));
            }
            else
            {
                // Any other holder kind stops the loop with an exception, so files already written
                // for earlier documents stay on disk and no collection is returned.
                throw new ArgumentException(StringTable5.Lookup(-844222568), StringTable5.Lookup(-844224443));
            }
            try
            {
                exporter.SaveToStream(stream, options);
            }
            finally
            {
                // The condition holds only for File, so only a stream this method opened is
                // disposed, even when saving throws; a caller-supplied stream stays open.
                if (source.__n787a132688705c38418558e9()[i].GetFontSource() != ProviderKind.Stream && source.__n787a132688705c38418558e9()[i].GetFontSource() == ProviderKind.File)
                {
                    stream.Dispose();
                }
            }
        }

        return objectCollection;
    }

    private ndp CreateSaveOptions(ObjectNameProvider source)
    {
        var exporterOption = new ndp();
        // This call and the last one pass values taken from the new options into the source, the
        // opposite direction to the three calls between them.
        source.ajys(exporterOption.amte());
        exporterOption.amth(source.ajyt());
        exporterOption.__ne2fbeb8acb10b04c9609fd86(source.ajyp());
        exporterOption.__ndf81611c2406483c432976d4(source.__n441ec752ff95dfbe5b559b0f());
        source.__n50e6e16f79db96716f826a19(exporterOption.__nd3d79b132358db183f85e6a5());
        return exporterOption;
    }

    private ItemCollection11 ExportDocuments(ilw source)
    {
        var objectCollection = new ItemCollection11();
        for (var i = 0; i < source.__nb7ed4f2e1eb0fdcdbf3b5fb2().Count; i++)
        {
            string ext = string.Empty;
            var exporter = new DocumentExporter(source.ajyv(i));
            exporter.edfr(Annotation4.Include);
            ImageExportOptions options = CreateImageOptions(source);

            IResourceHolder repository = source.__n787a132688705c38418558e9()[i];
            // Only File and Memory holders are accepted here; any other kind throws before a page
            // is rendered.
            if (repository.GetFontSource() == ProviderKind.File)
            {
                ext = (repository as TextNode5).GetText();
            }
            else if (repository.GetFontSource() != ProviderKind.Memory)
            {
                throw new ArgumentException(StringTable5.Lookup(-844222568), StringTable5.Lookup(-844224438));
            }

            byte[][] pages = exporter.ExportPageBytes(options);
            if (source.__n787a132688705c38418558e9()[i].GetFontSource() == ProviderKind.Memory)
            {
                objectCollection.GetItems().Add(new ByteChunkSource(pages));
            }
            else
            {
                // The result records only the base path, not the per-page file names built from
                // it.
                objectCollection.GetItems().Add(new wsm(ext));
                int pageIndex = 0;
                foreach (byte[] page in pages)
                {
                    if (source.__n787a132688705c38418558e9()[i].GetFontSource() == ProviderKind.File)
                    {
                        // The page path is formatted from the base path's directory, the
                        // separator, the name without extension, the zero-based page index and the
                        // original extension; for out/doc.png and the first page the arguments are
                        // out, the separator, doc, 0 and .png.
                        string pagePath = string.Format(StringTable5.Lookup(-844224417), Path.GetDirectoryName(ext), Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(ext), pageIndex, Path.GetExtension(ext));
                        using (FileStream stream = new FileStream(pagePath, FileMode.Create))
                        {
                            stream.Write(page, 0, page.Length);
                        }
                    }
                    else
                    {
                        throw new ArgumentException(StringTable5.Lookup(-844222568), StringTable5.Lookup(-844224393));
                    }
                    pageIndex++;
                }
            }
        }

        return objectCollection;
    }

    private ImageExportOptions CreateImageOptions(ilw source)
    {
        var exporterOption = new ImageExportOptions();
        exporterOption.amtd(source.cdzl());
        exporterOption.SetFormat(source.cdzj());
        exporterOption.SetDpi(source.cdzn());
        exporterOption.SetOptionalBounds(source.cdzp());
        exporterOption.amtf(source.ajyr());
        exporterOption.amth(source.ajyt());
        exporterOption.__ne2fbeb8acb10b04c9609fd86(source.ajyp());
        exporterOption.__ndf81611c2406483c432976d4(source.__n441ec752ff95dfbe5b559b0f());
        source.__n50e6e16f79db96716f826a19(exporterOption.__nd3d79b132358db183f85e6a5());
        return exporterOption;
    }

    /// <summary>
    /// There is nothing to release: the class has no fields, and every file stream it opens is
    /// closed inside the export loops.
    /// </summary>
    public void Dispose()
    {
    }
}
