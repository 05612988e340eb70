/*
 * Converts between a document and EPUB. RenderToStream builds layout flags from the load options
 * (page size, four margins and a viewport flag), renders the source stream into the document, then
 * stamps document info. SaveEpub reloads fonts, runs the shared conversion into a page batch,
 * applies the save options and writes the package. Bitmap and graphics state are restored whether
 * or not that run succeeds. Two private helpers turn a font source collection into a list of
 * search folders and into a map of raw font bytes.
 */
using System;
using DraneZo.Text;
using System.IO;
using System.Drawing;
using System.Collections.Generic;

#pragma warning disable 1591

sealed partial class EpubExporter : DocumentConverter2
{
    internal static void RenderToStream(Stream source, DraneZo.Document document, DraneZo.EpubLoadOptions options)
    {
        IStyleSource styleSource = avrk();
        StreamRenderer renderer = new StreamRenderer();
        FlagHolder flags = new FlagHolder();
        // The page size is converted with UnitConverter4.egfp and set on the flags that the render
        // context is built from.
        flags.batl().cfhu().PageSize = new Frame2(UnitConverter4.egfp(options.PageSize.Width), UnitConverter4.egfp(options.PageSize.Height));
        // Each margin side goes through the same float cast and egfp conversion and is applied to
        // its own component of Offset.
        flags.batl().cfhu().Offset
            .grfq()
            .fmul(UnitConverter4.egfp((float)options.Margin.Bottom));
        flags.batl().cfhu().Offset
            .grfs()
            .fmul(UnitConverter4.egfp((float)options.Margin.Left));
        flags.batl().cfhu().Offset
            .grfo()
            .fmul(UnitConverter4.egfp((float)options.Margin.Right));
        flags.batl().cfhu().Offset
            .grfm()
            .fmul(UnitConverter4.egfp((float)options.Margin.Top));
        // True only for the EnlargeRequiredViewportWidthAndDoConversionAgain mode; every other
        // mode passes false.
        flags.batl().cfho(options.PageSizeAdjustmentMode == DraneZo.LoadOptions.PageSizeAdjustmentModes.EnlargeRequiredViewportWidthAndDoConversionAgain);
        shr context = new shr(document, flags, true);
        document.hdrc(renderer);
        try
        {
            renderer.Render(context, source, styleSource);
        }
        catch (NullReferenceException ex)
        {
            // A null reference during rendering is checked against the default font. If asking the
            // default factory for a fixed font at size 8, regular style, throws ArgumentException,
            // a FontNotFoundException is raised instead. If the font loads, the original exception
            // is thrown again.
            try
            {
                FontFactory.GetDefault().bpwc(StringTable5.Lookup(-844735122), 8f, FontStyle.Regular);
            }
            catch(ArgumentException)
            {
                throw new DraneZo.FontNotFoundException(StringTable5.Lookup(-844311841));
            }

            throw ex;
        }
        
        // Reached only when rendering succeeds; stamps the document with a fixed string and the
        // current local time.
        DocumentConverter2.SetDocumentInfo(document, StringTable5.Lookup(-844167746), DateTime.Now);
    }

    /// <summary>
    /// A system source contributes every path from PdfUtilities.GetSearchPaths, a folder source its
    /// FolderPath, and other sources nothing. Order follows the collection, and duplicates are
    /// kept.
    /// </summary>
    private static string[] GetFontFolders(FontSourceCollection sources)
    {
        FontSource fontSource = default;
        List<string> result = new List<string>();
        foreach (FontSource item in sources)
        {
            fontSource = item;
            if (!(fontSource is SystemFontSource))
            {
                if (fontSource is FolderFontSource)
                {
                    result.Add((fontSource as FolderFontSource).FolderPath);
                }
                continue;
            }

            IList<string> list = PdfUtilities.GetSearchPaths();
            result.AddRange(list);
        }
        return result.ToArray();
    }

    /// <summary>
    /// Maps a key from each memory or file font source to that font's raw bytes, reading files
    /// wholly into memory. Returns null when the collection holds no such source. Dictionary.Add
    /// throws if two sources yield the same key.
    /// </summary>
    private static Dictionary<string, byte[]> LoadFontData(FontSourceCollection sources)
    {
        FontSource fontSource = default;
        Dictionary<string, byte[]> dictionary = null;
        foreach (FontSource item in sources)
        {
            fontSource = item;
            if (!(fontSource is MemoryFontSource) && !(fontSource is FileFontSource))
            {
                continue;
            }

            if (dictionary == null)
            {
                dictionary = new Dictionary<string, byte[]>();
            }

            MemoryFontSource memoryFontSource = fontSource as MemoryFontSource;
            if (memoryFontSource != null)
            {
                // The key comes from the first element of the returned list, so that list must not
                // be empty.
                string key = memoryFontSource.__nbbe7a3911920c6f56e7fb302()[0].__n0f4e64482fe0ab4145bbc732();
                dictionary.Add(key, memoryFontSource.FontBytes);
            }

            FileFontSource fileFontSource = fontSource as FileFontSource;
            if (fileFontSource != null)
            {
                string key2 = fileFontSource.__nbbe7a3911920c6f56e7fb302()[0].__n0f4e64482fe0ab4145bbc732();
                // The file is opened read-only and copied whole; both streams are disposed even if
                // the copy throws.
                using (FileStream fileStream = new FileStream(fileFontSource.FilePath, FileMode.Open, FileAccess.Read))
                {
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        fileStream.CopyTo(memoryStream);
                        dictionary.Add(key2, memoryStream.ToArray());
                    }
                }
            }
        }
        return dictionary;
    }

    /// <summary>
    /// bnhi on the bitmap factory is zeroed for the conversion and restored in finally. Graphics
    /// state handed back by RunConversion through ref is released there too, so both are undone
    /// even if conversion or writing throws.
    /// </summary>
    internal static void SaveEpub(DraneZo.Document document, Stream output, DraneZo.EpubSaveOptions options)
    {
        int savedValue = 0;
        BitmapFactory bitmapFactory = null;
        GraphicsState4 state = null;
        try
        {
            FontFactory.GetDefault().Reload();
            bitmapFactory = BitmapFactory.bnhw(document.coreDocument.__ncbd6926d3dff3920e619abe1().__n1374713867e8e3372998cc0d());
            savedValue = bitmapFactory.bnhi;
            bitmapFactory.bnhi = 0;
            int pageCount = 0;
            // The last argument is true only when document.hdqu() returns null.
            DocumentConverter2.PageBatch batch = DocumentConverter2.RunConversion(document, ref state, options, ref pageCount, document.hdqu() == null);
            DocumentConverter2.ApplySaveOptions((List<ResizableBox>)batch, options, true, null);
            PackageBuilder.WritePackage(batch, options.heaw(), output);
        }
        finally
        {
            if (state != null && state.ebvn())
            {
                state.ebwe();
            }

            // Text run caches are cleared on every exit path, success or failure.
            TextRunElement.ClearCaches();
            if (bitmapFactory != null)
            {
                bitmapFactory.bnhi = savedValue;
            }
        }
    }
}
