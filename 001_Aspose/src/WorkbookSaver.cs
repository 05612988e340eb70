/*
 * Picks a saver object for a workbook by save format and, for page-rendered formats such as PDF,
 * XPS, PCL, OFD and images, writes the rendered output itself. CreateSaver settles the format,
 * falling back to the file format type, and returns one of many IStreamFinalizer implementations;
 * the render formats get a WorkbookSaver. Close stores the value from auxr, calls auxq for
 * rendering access, then renders into the stream. Finish or Dispose later passes the complement of
 * that stored value to auxq and drops the references, so Close has to come first for its recorded
 * value to be used.
 */
using System;
using System.Diagnostics;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Rendering;

/// <summary>
/// Count always reports zero.
/// </summary>
internal sealed class WorkbookSaver : IStreamFinalizer, IDisposable, ICountable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private AccessCacheOptions accessOptions;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)][FieldFlag]
    private Workbook workbook;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)][FieldFlag]
    private SaveOptions saveOptions;

    /// <summary>
    /// accessOptions stays None until Close records a value.
    /// </summary>
    internal WorkbookSaver(Workbook c, SaveOptions n)
    {
        workbook = c;
        saveOptions = n;
        accessOptions = AccessCacheOptions.None;
    }

    public int Count()
    {
        return 0;
    }

    /// <summary>
    /// When the options say Unknown but e is known, e is mapped to a save format and, only if that
    /// mapping succeeds, passed to o.cdfm, so the caller's options object is changed. The switch
    /// then reads o.SaveFormat, and any format not listed falls through to WorksheetSaver.
    /// </summary>
    internal static IStreamFinalizer CreateSaver(Workbook c, FileFormatType e, SaveOptions o)
    {
        SaveFormat saveFormat = o.SaveFormat;
        if (saveFormat == SaveFormat.Unknown && e != FileFormatType.Unknown)
        {
            saveFormat = FileFormatUtil.FileFormatToSaveFormat(e);
            if (saveFormat != SaveFormat.Unknown)
            {
                o.cdfm(saveFormat);
            }
        }
        switch (o.SaveFormat)
        {
            case SaveFormat.Dbf:
                return new DbfWriter(c, o);
            case SaveFormat.Dif:
                return new DifSaver(c);
            case SaveFormat.Csv:
            case SaveFormat.Tsv:
                return new TextExporter(c, o);
            case SaveFormat.Xlsx:
            case SaveFormat.Xlsm:
            case SaveFormat.Xltx:
            case SaveFormat.Xltm:
            case SaveFormat.Xlam:
                // The whole Xlsx family shares one writer, the only one here that also receives
                // the file format type e.
                return new ShapeWriter2(c, e, o);
            case SaveFormat.Pdf:
            case SaveFormat.Xps:
            case SaveFormat.Tiff:
            case SaveFormat.Svg:
            case SaveFormat.Emf:
            case SaveFormat.Jpg:
            case SaveFormat.Png:
            case SaveFormat.Bmp:
            case SaveFormat.Gif:
            case SaveFormat.Pcl:
            case SaveFormat.Ofd:
                // These render formats are written by this class's own Close.
                return new WorkbookSaver(c, o);
            case SaveFormat.Json:
                return new JsonExporter(c, o);
            case SaveFormat.Xml:
                return new XmlWorkbookExporter(c, o);
            case SaveFormat.SqlScript:
                return new SqlScriptExporter(c, o);
            case SaveFormat.Ods:
            case SaveFormat.Ots:
            case SaveFormat.Sxc:
                return new OdsWorkbookWriter(c, o);
            case SaveFormat.Fods:
                return new FodsSaver(c, o);
            case SaveFormat.SpreadsheetML:
                return new WorkbookSheetWriter(c, o);
            case SaveFormat.Html:
            case SaveFormat.XHtml:
                return new CommentWriter(c, o);
            case SaveFormat.MHtml:
                return new WorkbookMhtmlExporter(c, o);
            case SaveFormat.Xlsb:
                // The Xlsb writer also gets the workbook's HasMacro flag.
                return new XlsbWorkbookWriter(c, c.HasMacro, o);
            case SaveFormat.Markdown:
                return new MarkdownSaver(c, o);
            case SaveFormat.Pptx:
                return new PptxWorkbookWriter(c, o);
            case SaveFormat.Docx:
                return new DocxHtmlExporter(c, o);
            case SaveFormat.Epub:
                return new EpubSaver(c, o);
            case SaveFormat.Azw3:
                return new EbookExporter(c, o);
            case SaveFormat.Numbers:
                return new NumbersWorkbookSaver(c, o);
            default:
                return new WorksheetSaver(c, o);
        }
    }

    /// <summary>
    /// Same as Finish; because workbook is nulled, auxq runs at most once across both calls.
    /// </summary>
    public void Dispose()
    {
        if (workbook != null)
        {
            workbook.cirv.auxq(~accessOptions, syncWorksheetStatus: true);
            workbook = null;
        }
        saveOptions = null;
    }

    public void Finish()
    {
        if (workbook != null)
        {
            workbook.cirv.auxq(~accessOptions, syncWorksheetStatus: true);
            workbook = null;
        }
        saveOptions = null;
    }

    /// <summary>
    /// Reads saveOptions, so it must run before Finish or Dispose, which set it to null. Formats
    /// outside the cases below write nothing to the stream.
    /// </summary>
    public void Close(Stream c)
    {
        SaveFormat saveFormat = saveOptions.SaveFormat;
        switch (saveFormat)
        {
            case SaveFormat.Pcl:
            {
                // auxr is read before auxq changes anything, so the earlier value is kept for
                // Finish or Dispose.
                accessOptions = workbook.cirv.auxr();
                workbook.cirv.auxq(AccessFlags.Combine(AccessFlag.RenderingAccess, CacheMode.None), CellFlags2.Rendering);
                new WorkbookRenderer(workbook).SaveAsPcl(c, saveOptions);
                return;
            }
            case SaveFormat.Ofd:
            {
                accessOptions = workbook.cirv.auxr();
                workbook.cirv.auxq(AccessFlags.Combine(AccessFlag.RenderingAccess, CacheMode.None), CellFlags2.Rendering);
                new WorkbookRenderer(workbook).SaveAsOfd(c, saveOptions);
                return;
            }
            case SaveFormat.Pdf:
            {
                accessOptions = workbook.cirv.auxr();
                workbook.cirv.auxq(AccessFlags.Combine(AccessFlag.RenderingAccess, CacheMode.None), CellFlags2.Rendering);
                new WorkbookRenderer(workbook).SaveAsPdf(c, saveOptions);
                return;
            }
            case SaveFormat.Xps:
            {
                accessOptions = workbook.cirv.auxr();
                workbook.cirv.auxq(AccessFlags.Combine(AccessFlag.RenderingAccess, CacheMode.None), CellFlags2.Rendering);
                new WorkbookRenderer(workbook).SaveAsXps(c, saveOptions);
                return;
            }
            case SaveFormat.Tiff:
            {
                accessOptions = workbook.cirv.auxr();
                workbook.cirv.auxq(AccessFlags.Combine(AccessFlag.RenderingAccess, CacheMode.None), CellFlags2.Rendering);
                // TIFF passes every page to one ToImage(c) call, unlike the single-image formats
                // below.
                ImageSaveOptions imageSaveOptions = ImageSaveOptions.cfqt(saveOptions);
                WorkbookRender workbookRender = new WorkbookRender(workbook, imageSaveOptions.ImageOrPrintOptions);
                workbookRender.ToImage(c);
                return;
            }
            case SaveFormat.Svg:
            case SaveFormat.Emf:
            case SaveFormat.Jpg:
            case SaveFormat.Png:
            case SaveFormat.Bmp:
            case SaveFormat.Gif:
            {
                accessOptions = workbook.cirv.auxr();
                workbook.cirv.auxq(AccessFlags.Combine(AccessFlag.RenderingAccess, CacheMode.None), CellFlags2.Rendering);
                ImageSaveOptions imageSaveOptions = ImageSaveOptions.cfqt(saveOptions);
                WorkbookRender workbookRender = new WorkbookRender(workbook, imageSaveOptions.ImageOrPrintOptions);
                // The first page goes to c only when at least one page exists; with zero pages c
                // receives nothing.
                int pageCount = workbookRender.PageCount;
                if (pageCount > 0)
                {
                    workbookRender.ToImage(0, c);
                }
                // Without a StreamProvider, pages after the first are not written anywhere.
                if (imageSaveOptions.StreamProvider != null)
                {
                    string extension = FileFormatUtil.SaveFormatToExtension(saveOptions.SaveFormat);
                    // Uses workbook.cisx() when chpc is empty; otherwise the directory part of
                    // chpc plus a suffix from the string table.
                    string directory = (string.IsNullOrEmpty(saveOptions.chpc) ? workbook.cisx() : (Path.GetDirectoryName(saveOptions.chpc) + StringTable.xjd(-301357307)));
                    // Starts at 1 because page 0 already went to c; with three PNG pages, pages 1
                    // and 2 get names made of FormatInt(1) or FormatInt(2) followed by the PNG
                    // extension.
                    for (int i = 1; i < pageCount; i++)
                    {
                        string fileName = NumberFormatter.FormatInt(i) + extension;
                        StreamProviderOptions streamProviderOptions = new StreamProviderOptions();
                        // A null directory leaves just the bare file name.
                        streamProviderOptions.chxo = ((directory == null) ? fileName : (directory + fileName));
                        imageSaveOptions.StreamProvider.InitStream(streamProviderOptions);
                        Stream stream = streamProviderOptions.chxq;
                        // The provider may leave the stream null, in which case that page is
                        // skipped and chxt is not called.
                        if (stream != null)
                        {
                            workbookRender.ToImage(i, stream);
                            streamProviderOptions.chxt();
                        }
                    }
                }
                break;
            }
        }
    }
}
