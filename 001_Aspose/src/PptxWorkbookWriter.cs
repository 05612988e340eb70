/*
 * Converts a workbook into a PPTX package. Each worksheet is paged through SheetRender and becomes
 * slides in one of two ways. When saveOptions.cgsz is set, each page is rendered to an image and
 * written at once as a picture slide built from slideTemplateXml. Otherwise each page becomes a
 * SheetLayoutCache, and its drawings are exported as media, chart or OLE parts. BuildDocumentParts
 * later turns each cached layout into slide XML: a table of cells plus graphic frames, pictures or
 * auto shapes for the placements. Counters for images, charts, embedded workbooks, OLE payloads,
 * slides and slide relationships are shared by all these methods, so part names stay unique and
 * relationship ids line up.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Writes PPTX output through afgk and collects package entries in afgn and relationships in afgm.
/// LoadTemplateParts opens afgj and sets slideTemplateXml; BuildDocumentParts reads afgj and calls
/// ExportSheets before any slide is written.
/// </summary>
internal sealed class PptxWorkbookWriter : ExporterBase
{
    /// <summary>
    /// Taken from the constructor's options by a reference cast, so an options object of another
    /// type throws InvalidCastException there.
    /// </summary>
    internal PptxSaveOptions saveOptions;

    /// <summary>
    /// Cells with ColumnSpan above 1 that are still being written on later rows, kept in column
    /// order. WriteTableRows adds and removes entries. BuildDocumentParts clears the list before
    /// each slide, so spans never leak between slides.
    /// </summary>
    private List<ShapeTextState> spanningCells;

    /// <summary>
    /// Numbers chart, chart-relationship and related part names. Starts at 1 and goes up by one at
    /// the end of each WriteChart call.
    /// </summary>
    internal int chartCounter;

    internal int shapeCounter;

    /// <summary>
    /// Numbers the embedded workbook name built in WriteChart. The constructor never sets it, so it
    /// starts at 0 while chartCounter starts at 1. It still goes up for every chart, even when cgtc
    /// is off and no workbook is saved.
    /// </summary>
    internal int embeddedWorkbookCounter;

    /// <summary>
    /// Seeds the shared counters. nextSlideRelationshipId starts at 7 because BuildDocumentParts
    /// lists slides by looping from 7 up to its final value. That loop gives slide ids of 249 plus
    /// the counter, so the first slide gets 256.
    /// </summary>
    public PptxWorkbookWriter(Workbook workbook, SaveOptions options):
        base(workbook)
    {
        imageCounter = 1;
        chartCounter = 1;
        slideNumber = 1;
        nextSlideRelationshipId = 7;
        sheetLayouts = new ArrayList();
        // The cast through object succeeds for null and yields null. Any other non-PptxSaveOptions
        // value throws here.
        saveOptions = (PptxSaveOptions)((object)options);
        spanningCells = new List<ShapeTextState>();
        afgq = StringTable.xjd(-300968358);
        afgr = StringTable.xjd(-300968004);
        // afgv is the export context that ExportSheets, WriteOleObject and WriteChart read and
        // extend. It receives the workbook, the Pptx format, these options and the worksheet
        // count, with no archive.
        afgv = new ExportContext7(workbook, (ZipArchive)null, false, FileFormatType.Pptx, saveOptions, workbook.Worksheets.Count);
    }

    /// <summary>
    /// When cgtf is set, the package is built in a MemoryStream. PackageCopier then combines it
    /// with afgn and writes the result to the caller's stream. Otherwise afgk writes straight into
    /// the caller's stream.
    /// </summary>
    public override void WriteStream(Stream stream)
    {
        Stream target = stream;
        if (saveOptions.cgtf)
        {
            target = new MemoryStream();
        }
        // afgk must exist before afgw() runs, because every package write in this class goes
        // through afgk.
        afgk = new ArchiveEntryStream(target);
        afgw();
        // Only the temporary MemoryStream is closed. The caller's stream is flushed and left open
        // in both modes.
        if (saveOptions.cgtf)
        {
            PackageCopier copier = new PackageCopier(afgn, target);
            copier.oqg(stream);
            stream.Flush();
            target.Close();
        }
    }

    /// <summary>
    /// Runs once per worksheet in workbook order. For each sheet it registers a SheetSaveWriter in
    /// afgv.camz, renders every page, and either writes picture slides at once (cgsz) or caches one
    /// SheetLayoutCache per page in sheetLayouts. In the cached mode it also exports each page's
    /// drawing placements as parts. afgo and afgp end up as the largest first-page width and height
    /// over all sheets.
    /// </summary>
    internal void ExportSheets()
    {
        foreach (Worksheet worksheet in afgl.Worksheets)
        {
            SheetSaveWriter sheetWriter = new SheetSaveWriter(afgv, worksheet);
            afgv.camz.Add(sheetWriter);
            // The DrawingExporter attached here is later given to each layout as its formatting
            // and passed to WriteDrawingObject for every placement.
            sheetWriter.FormControls = new DrawingExporter(sheetWriter, false);
            // Render options come from saveOptions.cgfa. Without options, a new
            // ImageOrPrintOptions set to PNG is used.
            ImageOrPrintOptions imageOrPrintOptions = null;
            if (saveOptions != null)
            {
                imageOrPrintOptions = saveOptions.cgfa;
            }
            else
            {
                imageOrPrintOptions = new ImageOrPrintOptions();
                imageOrPrintOptions.ImageType = ImageType.Png;
            }
            SheetRender sheetRender = new SheetRender(worksheet, imageOrPrintOptions);
            int pageCount = sheetRender.PageCount;
            // Holds the width and height measured on page 0 only. Later pages of the same sheet
            // reuse these values, so all picture slides of one sheet share the first page's size.
            float[] array = new float[2];
            for (int j = 0; j < pageCount; j++)
            {
                if (j == 0)
                {
                    float[] array2 = afgw(sheetRender, imageOrPrintOptions, j);
                    array[0] = array2[0];
                    array[1] = array2[1];
                    // afgo and afgp keep the running maximum over sheets. For example, first pages
                    // of 800 by 600 and 1000 by 500 leave afgo at 1000 and afgp at 600;
                    // BuildDocumentParts and WriteTableTransform use these for sizes.
                    if (array[0] > afgo)
                    {
                        afgo = array[0];
                    }
                    if (array[1] > afgp)
                    {
                        afgp = array[1];
                    }
                }
                // Picture mode: the page image is written as a full slide right away, and the
                // continue skips layout building. The finally block still disposes the buffer
                // after WriteSlideImage has copied its bytes with GetBuffer.
                if (saveOptions.cgsz)
                {
                    MemoryStream memoryStream = new MemoryStream();
                    try
                    {
                        sheetRender.ToImage(j, memoryStream);
                        WriteSlideImage(memoryStream, (int)array[0], (int)array[1]);
                        continue;
                    }
                    finally
                    {
                        memoryStream.Dispose();
                    }
                }
                MemoryStream memoryStream2 = new MemoryStream();
                try
                {
                    // Table mode: chga renders page j and fills the layout. The rendered bytes in
                    // memoryStream2 are discarded afterwards; only the layout is kept.
                    SheetLayoutCache layout = new SheetLayoutCache(worksheet, this);
                    layout.formatting = sheetWriter.FormControls;
                    sheetRender.chga(j, memoryStream2, layout);
                    // With CaptureShape.DimensionsAndGradientFill, alzx on the layout is replaced
                    // by two ones after rendering has filled it.
                    if (saveOptions.cgte == CaptureShape.DimensionsAndGradientFill)
                    {
                        layout.alzx = new double[]
                        {
                            1.0,
                            1.0
                        };
                    }
                    // The layout is stored before BuildColumns runs. The order of sheetLayouts is
                    // the slide order that BuildDocumentParts later follows.
                    sheetLayouts.Add(layout);
                    layout.BuildColumns();
                    int num = 2;
                    // Each placement on the page is exported now, so the media, chart and OLE
                    // parts and the names stored on the placement exist before WriteSlide refers
                    // to them.
                    foreach (ChartPlacement placement in layout.amah)
                    {
                        WriteDrawingObject(placement, num++, sheetWriter.FormControls);
                    }
                }
                finally
                {
                    if (memoryStream2 != null)
                    {
                        memoryStream2.Dispose();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes an OLE object's preview image and, for embedded objects, its payload into the
    /// package. It records on the placement the names that WritePlacement later turns into two
    /// relationships: absy for the image, TargetName and Tooltip for the object.
    /// </summary>
    private void WriteOleObject(ChartPlacement placement, DrawingExporter exporter)
    {
        OleObject oleObject = (OleObject)placement.abtc;
        byte[] array = null;
        string text2 = null;
        string text3;
        // Preview images are cached by the cebm key in afgv.canc. A second object with the same
        // key reuses the stored name and writes no new image. A key of zero skips the image step,
        // so absy is not set here.
        if (oleObject.cebm() != 0)
        {
            string text = (string)afgv.canc[oleObject.cebm()];
            if (text == null)
            {
                ImageType imageType = oleObject.cebl().cjra;
                string text4 = ImageLoader.GetImageTypeName(imageType);
                // The extension text from GetImageTypeName starts with a character that
                // Substring(1) drops before the type is registered with afgv.capd.
                afgv.capd(text4.Substring(1), imageType);
                // New image names take a fixed prefix, then imageCounter, then the type's
                // extension. imageCounter is shared with WriteDrawingObject, so images from both
                // paths never get the same number.
                text = StringTable.xjd(-301379246) + NumberFormatter.aped(imageCounter) + text4;
                afgv.canc[oleObject.cebm()] = text;
                array = oleObject.ImageData;
                PackageWriter3.qpl(afgk, StringTable.xjd(-300968039) + text, array, 0, array.Length);
                imageCounter++;
            }
            placement.absy = text;
        }
        // Linked objects get no payload, no part name and no tooltip. Only embedded ones go
        // through the naming below.
        if (!oleObject.IsLink)
        {
            array = oleObject.cebp();
            // Default value stored in placement.Tooltip, which WritePlacement passes as the second
            // FilePathInfo argument of the object relationship. It switches to aevx when cebo
            // reports true.
            string text5 = afgv.caoq.aevw();
            text3 = null;
            // Both this branch and the PPT-package branch set no embedded name in text2. For
            // those, a numbered name ending in text3 is generated further down.
            if (oleObject.cebt())
            {
                text3 = StringTable.xjd(-301419340);
            }
            else
            {
                // Reads three inputs: flag (from cebo), the object's own name in ceba, and its
                // file format from cebu. These choose text2 (the part name) and text3 (the
                // extension).
                bool flag = oleObject.cebo();
                text2 = oleObject.ceba;
                FileFormatType fileFormatType = oleObject.cebu();
                if (fileFormatType == FileFormatType.Ppt && oleObject.cecd().Equals(PackageKind.bgjx))
                {
                    text3 = StringTable.xjd(-301419340);
                    text2 = null;
                }
                else if (string.IsNullOrEmpty(text2))
                {
                    if (fileFormatType == FileFormatType.Pdf)
                    {
                        text3 = StringTable.xjd(-301419340);
                    }
                    else if (fileFormatType == FileFormatType.Doc && oleObject.ceax)
                    {
                        text3 = StringTable.xjd(-301419340);
                    }
                    else
                    {
                        text3 = FileFormatUtil.cfcl(fileFormatType, StringTable.xjd(-301419340));
                    }
                }
                else
                {
                    // A stored name keeps its own extension from amcb. For PDF, one specific
                    // extension is swapped in both the name and text3 for the fixed extension used
                    // by the other branches.
                    text3 = ExtensionParser.amcb(text2);
                    if (fileFormatType == FileFormatType.Pdf && text3 == StringTable.xjd(-301402857))
                    {
                        text2 = text2.Replace(StringTable.xjd(-301402857), StringTable.xjd(-301419340));
                        text3 = StringTable.xjd(-301419340);
                    }
                    // The kept name is rebuilt as the fixed directory prefix plus the ltr result
                    // applied to the amca of the name.
                    text2 = StringTable.xjd(-300968056) + FormulaParser5.ltr(ExtensionParser.amca(text2));
                }
                if (flag)
                {
                    text5 = afgv.caoq.aevx();
                }
            }
            // Generated names join the directory prefix, a fixed stem, oleObjectCounter and the
            // extension. The counter starts at 1 and is read before it is increased, so the first
            // two such objects get numbers 1 and 2.
            if (string.IsNullOrEmpty(text2))
            {
                text2 = StringTable.xjd(-300968056) + StringTable.xjd(-301100637) + NumberFormatter.aped(oleObjectCounter++) + text3;
            }
            placement.Tooltip = text5;
        }
        // array here is the payload from cebp. The preview bytes assigned earlier are replaced,
        // since this branch is reached only for embedded objects.
        if (array != null && !oleObject.IsLink)
        {
            PackageWriter3.qpl(afgk, text2, array, 0, array.Length);
            // amca of the part name becomes placement.TargetName, the target of the object
            // relationship in WritePlacement.
            string text6 = ExtensionParser.amca(text2);
            placement.TargetName = text6;
            string text7 = null;
            string text8 = null;
            if (!string.IsNullOrEmpty(text6))
            {
                // The extension is everything after the last dot. For a name "a.b.bin" it is
                // "bin". If there is no dot, LastIndexOf returns -1 and Substring(0) returns the
                // whole name.
                int num = text6.LastIndexOf('.');
                text7 = text6.Substring(num + 1);
                text8 = FileFormatUtil.cfcl(StringTable.xjd(-301356944) + text7, 0);
            }
            // When cfcl maps the extension to a content type, that type is registered once per
            // extension through afgw. capd returning true means it is already known, and nothing
            // is added. Without a mapping, afgx records a fixed type for this one part path.
            if (text8 != null)
            {
                if (!afgv.capd(text7))
                {
                    afgw(text7, text8);
                    return;
                }
            }
            else if (!oleObject.IsLink)
            {
                afgx(StringTable.xjd(-300967950) + text6, StringTable.xjd(-301412614));
            }
        }
    }

    /// <summary>
    /// Exports one chart as package parts, numbered by chartCounter. It writes optional parts for
    /// cbsw and cbsx, the chart part through a builder, the chart's relationship list from
    /// context.resolver, and, when cgtc is set, an embedded Xlsx workbook. placement.absy receives
    /// the chart name that WritePlacement links to.
    /// </summary>
    private void WriteChart(ChartPlacement placement, DrawingExporter exporter)
    {
        Aspose.Cells.Charts.Chart chart = ((ChartShape)placement.abtc).Chart;
        // The support check chooses the type string in afgx and which builder writes the chart
        // part. WritePlacement makes the same choice again with IsSupportedChart.
        bool flag = ChartWriter3.IsChartSupported(chart, chart.Type);
        ChartExportContext context = new ChartExportContext(exporter.sheetRef, chart, false);
        // chartPath and placement.absy share the number and suffix but use different prefixes. For
        // chartCounter 3, both end in 3 plus the same suffix.
        string chartPath = StringTable.xjd(-300967973) + NumberFormatter.aped(chartCounter) + StringTable.xjd(-301373174);
        placement.absy = StringTable.xjd(-301333261) + NumberFormatter.aped(chartCounter) + StringTable.xjd(-301373174);
        afgx(StringTable.xjd(-300967992) + chartPath, flag ? StringTable.xjd(-301098117) : StringTable.xjd(-301098045));
        RelationshipItem item = null;
        // The cbsw and cbsx parts each follow the same three steps: register an entry in
        // context.resolver, register the part with afgx, then write the data through
        // PackageWriter3 under a name numbered by chartCounter.
        if (chart.cbsw != null)
        {
            context.resolver.ahyb(StringTable.xjd(-301103991), StringTable.xjd(-301208447) + NumberFormatter.aped(chartCounter) + StringTable.xjd(-301373174), null);
            afgx(StringTable.xjd(-300967996) + NumberFormatter.aped(chartCounter) + StringTable.xjd(-301373174), StringTable.xjd(-301104086));
            item = new PackageWriter3(chart.cbsw);
            item.tvg = StringTable.xjd(-300968148) + NumberFormatter.aped(chartCounter) + StringTable.xjd(-301373174);
            item.lwx(afgk);
        }
        if (chart.cbsx != null)
        {
            context.resolver.ahyb(StringTable.xjd(-301104019), StringTable.xjd(-301432167) + NumberFormatter.aped(chartCounter) + StringTable.xjd(-301373174), null);
            afgx(StringTable.xjd(-300968171) + NumberFormatter.aped(chartCounter) + StringTable.xjd(-301373174), StringTable.xjd(-301103744));
            item = new PackageWriter3(chart.cbsx);
            item.tvg = StringTable.xjd(-300968068) + NumberFormatter.aped(chartCounter) + StringTable.xjd(-301373174);
            item.lwx(afgk);
        }
        // An empty workbook is given to the builder. When cgtc is set, it is saved as the embedded
        // workbook only after item.lwx has run with it.
        Workbook workbook = new Workbook();
        if (flag)
        {
            item = new SeriesSheetBuilder(workbook, context, saveOptions.cgtc);
        }
        else
        {
            item = new ChartSeriesDataSource(workbook, context, saveOptions.cgtc);
        }
        // Embedded workbook name, numbered by embeddedWorkbookCounter rather than chartCounter.
        // For the first chart the two numbers are 0 and 1.
        string text = StringTable.xjd(-300968092) + NumberFormatter.aped(embeddedWorkbookCounter) + StringTable.xjd(-301402783);
        if (saveOptions.cgtc)
        {
            // When cgtc is set, the resolver records a link to the embedded workbook. The
            // resulting rootPath is stored in context.ChartTitle and the workbook in
            // context.SourceBook, both before the chart part is written.
            context.ChartTitle = context.resolver.ahya(StringTable.xjd(-301087457), StringTable.xjd(-301100659) + text).rootPath;
            context.SourceBook = workbook;
        }
        item.tvg = StringTable.xjd(-300968124) + chartPath;
        item.lwx(afgk);
        // The relationship list is built from context.resolver after the chart part is written, so
        // it holds every entry registered up to that point.
        item = new EntryListWriter(context.resolver);
        item.tvg = StringTable.xjd(-300968783) + NumberFormatter.aped(chartCounter) + StringTable.xjd(-301098843);
        item.lwx(afgk);
        if (saveOptions.cgtc)
        {
            MemoryStream memoryStream = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
            try
            {
                afgw(StringTable.xjd(-300968804), StringTable.xjd(-301413422));
                // GetBuffer can return more bytes than were written, so the Length bound keeps
                // only the saved workbook. The Seek does not affect what GetBuffer returns.
                workbook.Save(memoryStream, SaveFormat.Xlsx);
                memoryStream.Seek(0L, SeekOrigin.Begin);
                PackageWriter3.qpl(afgk, StringTable.xjd(-300968056) + text, memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
            }
            finally
            {
                if (memoryStream != null)
                {
                    memoryStream.Dispose();
                }
            }
        }
        // Both counters go up only when WriteChart finishes. An exception partway leaves them
        // unchanged, and the next chart reuses the same numbers.
        embeddedWorkbookCounter++;
        chartCounter++;
    }

    /// <summary>
    /// Decides how one placement is stored before any slide XML exists. With SaveAsEditableShapes,
    /// charts and OLE objects get their own parts, and rectangles, ovals, arcs, text boxes and
    /// cells drawings get nothing here. Every other case is rendered to a PNG media part whose name
    /// goes into placement.absy. The index argument is not read.
    /// </summary>
    private void WriteDrawingObject(ChartPlacement placement, int index, DrawingExporter exporter)
    {
        if (saveOptions.SaveAsEditableShapes)
        {
            switch (placement.absr.caum().MsoDrawingType)
            {
                case MsoDrawingType.Chart:
                    // The ShapeContext kept in placement.abtd is the one WritePlacement later
                    // hands to ShapeWriter when it writes the chart's graphic frame.
                    placement.abtd = new ShapeContext(exporter, placement.absr.caum(), false);
                    WriteChart(placement, exporter);
                    return;
                case MsoDrawingType.OleObject:
                    WriteOleObject(placement, exporter);
                    return;
                // These types are drawn as shapes in the slide XML, so no part is written for them
                // here.
                case MsoDrawingType.Rectangle:
                case MsoDrawingType.Oval:
                case MsoDrawingType.Arc:
                case MsoDrawingType.TextBox:
                case MsoDrawingType.CellsDrawing:
                    return;
            }
        }
        MemoryStream memoryStream = new MemoryStream();
        placement.abtc.ToImage(memoryStream, ImageType.Png);
        memoryStream.Seek(0L, SeekOrigin.Begin);
        // PNG names use the same prefix and shared imageCounter as OLE preview images, with a
        // fixed PNG suffix.
        string text2 = StringTable.xjd(-301379246) + NumberFormatter.aped(imageCounter) + StringTable.xjd(-301357779);
        placement.absy = text2;
        imageCounter++;
        PackageWriter3.qpl(afgk, StringTable.xjd(-300968039) + text2, memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
        memoryStream.Dispose();
        memoryStream = null;
    }

    /// <summary>
    /// Builds everything after the template parts. It registers one entry in afgn, exports all
    /// sheets, and writes one slide per cached layout unless picture mode already wrote them. It
    /// then writes the presentation part named afgr, listing every slide and both sizes, and copies
    /// one template entry's XML into it verbatim.
    /// </summary>
    internal override void BuildDocumentParts()
    {
        LabelData labelData = new LabelData(false, StringTable.xjd(-300968823), StringTable.xjd(-301402588), null);
        afgn.Add(labelData);
        // ExportSheets must finish before any WriteSlide call. Table frame sizes use afgo and
        // afgp, which are final only once every sheet has been measured.
        ExportSheets();
        if (!saveOptions.cgsz)
        {
            foreach (SheetLayoutCache layout in sheetLayouts)
            {
                // Each slide starts with no pending spanning cells.
                spanningCells.Clear();
                WriteSlide(layout);
            }
        }
        XmlStreamWriter writer = StreamHelper.CreateEntryWriter(StringTable.xjd(-300968004), afgk, true);
        writer.WriteDeclaration();
        writer.WriteSimpleElement(StringTable.xjd(-300968715));
        writer.WriteEscapedAttribute(StringTable.xjd(-301087034), StringTable.xjd(-301087184));
        writer.WriteEscapedAttribute(StringTable.xjd(-301104747), ConstantsHolder.bmjt);
        writer.WriteEscapedAttribute(StringTable.xjd(-300968744), StringTable.xjd(-300968758));
        writer.WriteEscapedAttribute(StringTable.xjd(-300968951), StringTable.xjd(-301362082));
        writer.WriteSimpleElement(StringTable.xjd(-300968845));
        writer.WriteSimpleElement(StringTable.xjd(-300968860));
        writer.WriteEscapedAttribute(StringTable.xjd(-301379500), StringTable.xjd(-300968888));
        writer.WriteEscapedAttribute(StringTable.xjd(-301105037), StringTable.xjd(-301380632));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-300968513));
        // One entry per slide registered by WriteSlide or WriteSlideImage. With three slides, the
        // counter ends at 10, i runs 7 to 9, ids are 256 to 258, and relationship names end in 7
        // to 9, matching the names used when each slide was registered.
        for (int i = 7; i < nextSlideRelationshipId; i++)
        {
            writer.WriteSimpleElement(StringTable.xjd(-300968530));
            writer.WriteEscapedAttribute(StringTable.xjd(-301379500), NumberFormatter.aped(249 + i));
            writer.WriteEscapedAttribute(StringTable.xjd(-301105037), StringTable.xjd(-301383331) + NumberFormatter.aped(i));
            writer.WriteFullEndElement();
        }
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-300968552));
        // Slide size in EMU from the largest first-page size in pixels. When no page was measured,
        // 720 is used for the first value and 1280 for the second before conversion.
        writer.WriteEscapedAttribute(StringTable.xjd(-301136309), EnumStringConverter.adba(UnitConverter3.PixelsToEmu(afgo == 0.0 ? 720.0 : afgo)));
        writer.WriteEscapedAttribute(StringTable.xjd(-301408356), EnumStringConverter.adba(UnitConverter3.PixelsToEmu(afgp == 0.0 ? 1280.0 : afgp)));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-300968566));
        writer.WriteEscapedAttribute(StringTable.xjd(-301136309), StringTable.xjd(-300968454));
        writer.WriteEscapedAttribute(StringTable.xjd(-301408356), StringTable.xjd(-300968460));
        writer.WriteFullEndElement();
        // The bytes come from afgj, so LoadTemplateParts must have run first. They are decoded as
        // UTF-8 and written raw, without escaping, as the last child before the root closes.
        byte[] bytes = PackageEntryHelper.ReadEntryBytesByName(afgj, StringTable.xjd(-300968823), false);
        string @string = System.Text.Encoding.UTF8.GetString(bytes);
        writer.WriteRawString(@string);
        writer.WriteFullEndElement();
        writer.WriteNewLineIfIndented();
        writer.Flush();
    }

    /// <summary>
    /// Calls the base first, then opens the embedded template archive as afgj and keeps its slide
    /// template text for WriteSlideImage. It then copies fixed template parts into afgk with
    /// TryCopyParts, adding their afgn entries and afgm relationships as it goes.
    /// </summary>
    internal override void LoadTemplateParts()
    {
        base.LoadTemplateParts();
        Stream stream = ResourceLoader3.bmwv(StringTable.xjd(-300968474));
        afgj = ZipArchive.Open(stream);
        byte[] bytes = PackageEntryHelper.ReadEntryBytesByName(afgj, StringTable.xjd(-300968504), false);
        // slideTemplateXml holds placeholder tokens that WriteSlideImage replaces for each picture
        // slide.
        slideTemplateXml = System.Text.Encoding.UTF8.GetString(bytes);
        LabelData labelData = null;
        labelData = new LabelData(true, null, StringTable.xjd(-301427823), StringTable.xjd(-301261853));
        afgn.Add(labelData);
        WorkbookWriter2.TryCopyParts(afgj, afgk, StringTable.xjd(-300968661), StringTable.xjd(-300968661), true);
        // Registers eleven numbered template parts, 1 through 11. Each gets an afgn entry and an
        // afgw registration that uses the same number.
        for (int i = 1; i <= 11; i++)
        {
            labelData = new LabelData(false, StringTable.xjd(-300968696) + NumberFormatter.aped(i) + StringTable.xjd(-301373174), StringTable.xjd(-300968596), null);
            afgn.Add(labelData);
            afgw(StringTable.xjd(-300946799) + NumberFormatter.aped(i) + StringTable.xjd(-301098843), StringTable.xjd(-301380632), StringTable.xjd(-300969588), StringTable.xjd(-300946712));
        }
        WorkbookWriter2.TryCopyParts(afgj, afgk, StringTable.xjd(-300946751), StringTable.xjd(-300946751), true);
        labelData = new LabelData(false, StringTable.xjd(-300946902), StringTable.xjd(-300946943), null);
        afgn.Add(labelData);
        WorkbookWriter2.TryCopyParts(afgj, afgk, StringTable.xjd(-300946506), StringTable.xjd(-300946506), false);
        afgm.ahya(StringTable.xjd(-301380632), StringTable.xjd(-300969588), StringTable.xjd(-300946438), null);
        WorkbookWriter2.TryCopyParts(afgj, afgk, StringTable.xjd(-300946466), StringTable.xjd(-300946466), false);
        labelData = new LabelData(false, StringTable.xjd(-300946629), StringTable.xjd(-301079659), null);
        afgn.Add(labelData);
        afgm.ahya(StringTable.xjd(-300946649), StringTable.xjd(-301102106), StringTable.xjd(-300946660), null);
        WorkbookWriter2.TryCopyParts(afgj, afgk, StringTable.xjd(-300946683), StringTable.xjd(-300946683), false);
        labelData = new LabelData(false, StringTable.xjd(-300946579), StringTable.xjd(-300946604), null);
        afgn.Add(labelData);
        afgm.ahya(StringTable.xjd(-301077765), StringTable.xjd(-300947205), StringTable.xjd(-300947409), null);
        WorkbookWriter2.TryCopyParts(afgj, afgk, StringTable.xjd(-300947437), StringTable.xjd(-300947437), false);
        labelData = new LabelData(false, StringTable.xjd(-300947333), StringTable.xjd(-300947358), null);
        afgn.Add(labelData);
        afgm.ahya(StringTable.xjd(-300947055), StringTable.xjd(-300947058), StringTable.xjd(-300947150), null);
        WorkbookWriter2.TryCopyParts(afgj, afgk, StringTable.xjd(-300947162), StringTable.xjd(-300947162), false);
        labelData = new LabelData(false, StringTable.xjd(-300947188), StringTable.xjd(-300947095), null);
        afgn.Add(labelData);
        afgm.ahya(StringTable.xjd(-300945762), StringTable.xjd(-300945781), StringTable.xjd(-300969574), null);
    }

    /// <summary>
    /// Takes the next slide number, writes that slide's XML, then writes its relationship part. The
    /// relationship list starts with one fixed entry, and WriteSlideXml appends one or two entries
    /// per placement. The slide is then added to afgm with the next slide relationship id. The list
    /// must be complete before ContentTypeWriter.buwz writes it.
    /// </summary>
    private void WriteSlide(SheetLayoutCache layout)
    {
        // slideNumber is shared with WriteSlideImage, so slides are numbered 1, 2, 3 and so on
        // across both modes.
        int num = slideNumber++;
        string text = EnumStringConverter.adba(num);
        string text2 = StringTable.xjd(-300945859) + text + StringTable.xjd(-301373174);
        ArrayList arrayList = new ArrayList();
        FilePathInfo info = new FilePathInfo(StringTable.xjd(-301380632), StringTable.xjd(-300969674), StringTable.xjd(-300945882), null);
        arrayList.Add(info);
        WriteSlideXml(layout, text2, text, arrayList);
        LabelData labelData = new LabelData(false, StringTable.xjd(-301357307) + text2, StringTable.xjd(-300945793), null);
        afgn.Add(labelData);
        XmlStreamWriter writer = StreamHelper.CreateEntryWriter(StringTable.xjd(-300945494) + text + StringTable.xjd(-301098843), afgk, true);
        ContentTypeWriter.buwz(writer, arrayList);
        writer.Flush();
        // The id built from nextSlideRelationshipId must match the ids BuildDocumentParts later
        // lists from 7 upward. Both rely on this post-increment.
        afgm.ahya(StringTable.xjd(-301383331) + NumberFormatter.aped(nextSlideRelationshipId++), StringTable.xjd(-300945515), StringTable.xjd(-300945467) + text + StringTable.xjd(-301373174), null);
    }

    /// <summary>
    /// Adds a first table row only when afgl.cirv.auxr returns non-empty text. The row is 12.75
    /// high and holds one red, bold, italic, 10-point cell. Because it is inserted at index 0 of
    /// layout.amag, calling this twice on one layout would add two such rows.
    /// </summary>
    private void InsertNoticeRow(SheetLayoutCache layout)
    {
        string text = afgl.cirv.auxr(256, FileFormatType.Pptx, (ICountable)null);
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        CellOverflowFitter row = new CellOverflowFitter(0, 12.75f);
        ShapeTextState cell = new ShapeTextState();
        row.avel.Add(cell);
        Aspose.Cells.Style style = new Aspose.Cells.Style(afgl.Worksheets);
        style.Font.Name = StringTable.xjd(-301358822);
        style.Font.Size = 10;
        style.Font.Color = System.Drawing.Color.Red;
        style.Font.IsBold = true;
        style.Font.IsItalic = true;
        cell.Text = text;
        // RowSpan is computed from the layout's range: with auab 0 and auad 4 it is 5.
        // WriteCellRows writes that many copies of the cell in this row.
        cell.RowSpan = layout.RenderContext.auad - layout.RenderContext.auab + 1;
        cell.ColumnSpan = 1;
        cell.Style = style;
        // Thin black side borders are added only when the sheet prints gridlines, which matches
        // the table-level handling in WriteTable.
        if (layout.Sheet.cjaf().PrintGridlines)
        {
            style.SetBorder(BorderType.SideBorders, CellBorderType.Thin, System.Drawing.Color.Black);
        }
        // An empty fill color has ARGB 0, so WriteCellFill writes no fill for this cell.
        cell.FillColor = System.Drawing.Color.Empty;
        layout.amag.Insert(0, row);
    }

    /// <summary>
    /// Writes one slide part. A table frame is written only when the sheet has data (MaxDataRow is
    /// not -1); the placements' frames and pictures follow it. Relationship numbering for
    /// placements starts at 2, and the relationships they need are appended to the caller's list.
    /// </summary>
    private void WriteSlideXml(SheetLayoutCache layout, string path, string slideName, ArrayList relationships)
    {
        int j = 2;
        XmlStreamWriter writer = StreamHelper.CreateEntryWriter(path, afgk, true);
        writer.WriteStandalone(true);
        writer.WriteSimpleElement(StringTable.xjd(-300945622));
        writer.WriteEscapedAttribute(StringTable.xjd(-301087034), StringTable.xjd(-301087184));
        writer.WriteEscapedAttribute(StringTable.xjd(-301104747), StringTable.xjd(-301082292));
        writer.WriteEscapedAttribute(StringTable.xjd(-300968744), StringTable.xjd(-300968758));
        writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301131073), null, StringTable.xjd(-301104939));
        writer.WriteSimpleElement(StringTable.xjd(-300945626));
        writer.WriteSimpleElement(StringTable.xjd(-300945647));
        WriteGroupShapeNonVisual(writer);
        WriteGroupShapeProperties(writer);
        if (layout.Sheet.Cells.MaxDataRow != -1)
        {
            writer.WriteSimpleElement(StringTable.xjd(-300945662));
            WriteTableFrameProperties(writer, slideName);
            WriteTableTransform(writer, layout);
            WriteTableGraphic(writer, layout);
            writer.WriteFullEndElement();
        }
        // Shapes are written after the table, so they come later in the shape tree than the table
        // frame.
        j = WriteShapes(writer, layout, relationships, j);
        writer.WriteFullEndElement();
        WriteEmptyExtension(writer);
        writer.WriteFullEndElement();
        WriteColorMapOverride(writer);
        writer.WriteFullEndElement();
        writer.WriteNewLineIfIndented();
        writer.Flush();
    }

    /// <summary>
    /// Gives each placement on the slide a shape id starting at 1001 and passes the relationship
    /// counter along. For a chart then a picture: ids 1001 and 1002, relationships 2 and 3, return
    /// value 4. An OLE object uses two relationship numbers.
    /// </summary>
    private int WriteShapes(XmlStreamWriter writer, SheetLayoutCache layout, ArrayList relationships, int relationshipId)
    {
        int num = 1001;
        foreach (ChartPlacement placement in layout.amah)
        {
            relationshipId = WritePlacement(writer, placement, num++, layout, relationships, relationshipId);
        }
        return relationshipId;
    }

    /// <summary>
    /// Writes the non-visual block (shape id and drawing name plus two fixed raw fragments) and the
    /// position and size block. The graphic frame is opened and closed by the caller. Left, top,
    /// width and height all come from the placement measured against this layout.
    /// </summary>
    private void WriteGraphicFrameHeader(XmlStreamWriter writer, ChartPlacement placement, int shapeId, SheetLayoutCache layout)
    {
        writer.WriteSimpleElement(StringTable.xjd(-300945547));
        writer.WriteSimpleElement(StringTable.xjd(-300945572));
        writer.WriteEscapedAttribute(StringTable.xjd(-301379500), EnumStringConverter.adba(shapeId));
        writer.WriteEscapedAttribute(StringTable.xjd(-301357850), placement.absr.caum().Name);
        writer.WriteFullEndElement();
        writer.WriteRawString(StringTable.xjd(-300945586));
        writer.WriteRawString(StringTable.xjd(-300946263));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-300946279));
        writer.WriteSimpleElement(StringTable.xjd(-301136289));
        writer.WriteEscapedAttribute(StringTable.xjd(-301208323), EnumStringConverter.adba(placement.ComputeLeft(layout)));
        writer.WriteEscapedAttribute(StringTable.xjd(-301255337), EnumStringConverter.adba(placement.ComputeTop(layout)));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301137520));
        writer.WriteEscapedAttribute(StringTable.xjd(-301136309), EnumStringConverter.adba(placement.ComputeWidth(layout)));
        writer.WriteEscapedAttribute(StringTable.xjd(-301408356), EnumStringConverter.adba(placement.ComputeHeight(layout)));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes one OLE object element carrying the object relationship name, size and ProgID. Unless
    /// skipPicture is set, it nests a picture that uses the next relationship number,
    /// relationshipId + 1, which is the image relationship that WritePlacement adds second.
    /// </summary>
    private void WriteOleObjectElement(XmlStreamWriter writer, ChartPlacement placement, SheetLayoutCache layout, int shapeId, bool skipPicture, int relationshipId)
    {
        string text = StringTable.xjd(-301383331) + NumberFormatter.aped(relationshipId);
        writer.WriteSimpleElement(StringTable.xjd(-300946284));
        writer.WriteEscapedAttribute(StringTable.xjd(-301357850), placement.abtc.Name);
        writer.WriteEscapedAttribute(StringTable.xjd(-301105037), text);
        writer.WriteEscapedAttribute(StringTable.xjd(-300946299), EnumStringConverter.adba(placement.ComputeWidth(layout)));
        writer.WriteEscapedAttribute(StringTable.xjd(-300946190), EnumStringConverter.adba(placement.ComputeHeight(layout)));
        writer.WriteEscapedAttribute(StringTable.xjd(-301133138), ((OleObject)placement.abtc).ProgID);
        writer.WriteRawString(StringTable.xjd(-300946193));
        if (!skipPicture)
        {
            text = StringTable.xjd(-301383331) + NumberFormatter.aped(relationshipId + 1);
            WritePicture(writer, placement, layout, shapeId, text);
        }
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes the OLE object twice in nested wrappers. The first copy has no picture and the second
    /// has one; both use the same relationship numbers. The wrappers are closed in reverse order of
    /// opening.
    /// </summary>
    private void WriteOleGraphic(XmlStreamWriter writer, ChartPlacement placement, int shapeId, SheetLayoutCache layout, int relationshipId)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301109608));
        writer.WriteSimpleElement(StringTable.xjd(-301109624));
        writer.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-300946210));
        writer.WriteSimpleElement(StringTable.xjd(-301080756));
        writer.WriteEscapedAttribute(StringTable.xjd(-301081430), StringTable.xjd(-301081445));
        writer.WriteSimpleElement(StringTable.xjd(-301081383));
        writer.WriteEscapedAttribute(StringTable.xjd(-301153748), StringTable.xjd(-301167442));
        writer.WriteEscapedAttribute(StringTable.xjd(-301081399), StringTable.xjd(-301452720));
        WriteOleObjectElement(writer, placement, layout, shapeId, true, relationshipId);
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301081497));
        WriteOleObjectElement(writer, placement, layout, shapeId, false, relationshipId);
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes the XML for one placement and adds its slide relationships. It returns the next free
    /// relationship number: +1 for charts and pictures, +2 for OLE objects, unchanged for auto
    /// shapes. The choice depends on cgtb and the drawing type; every other case is written as a
    /// picture linked to placement.absy.
    /// </summary>
    private int WritePlacement(XmlStreamWriter writer, ChartPlacement placement, int shapeId, SheetLayoutCache layout, ArrayList relationships, int relationshipId)
    {
        string text = StringTable.xjd(-301383331) + NumberFormatter.aped(relationshipId);
        FilePathInfo info = null;
        if (saveOptions.cgtb)
        {
            MsoDrawingType msoDrawingType = placement.abtc.MsoDrawingType;
            switch (msoDrawingType)
            {
                case MsoDrawingType.Chart:
                    {
                        bool flag = placement.IsSupportedChart();
                        if (flag)
                        {
                            Aspose.Cells.Charts.Chart chart = placement.GetChart();
                            // Supported charts are wrapped in one of three fixed raw openings: one
                            // for map charts or when cbwa has entries, one for funnel charts, and
                            // one for the rest. The three raw closings written after the frame
                            // balance these openings.
                            bool flag2 = chart.cbwa() != null && chart.cbwa().Count > 0;
                            writer.WriteRawString(StringTable.xjd(-301110773));
                            if (chart.Type == Aspose.Cells.Charts.ChartType.Map || flag2)
                            {
                                writer.WriteRawString(StringTable.xjd(-301105274));
                            }
                            else if (chart.Type == Aspose.Cells.Charts.ChartType.Funnel)
                            {
                                writer.WriteRawString(StringTable.xjd(-301105389));
                            }
                            else
                            {
                                writer.WriteRawString(StringTable.xjd(-301106001));
                            }
                        }
                        writer.WriteSimpleElement(StringTable.xjd(-300945662));
                        WriteGraphicFrameHeader(writer, placement, shapeId, layout);
                        ShapeContext shapeContext = placement.abtd;
                        // Sets the relationship name on the ShapeContext saved by
                        // WriteDrawingObject, so the frame points to the relationship added just
                        // below.
                        shapeContext.bhsg = text;
                        ShapeWriter shapeWriter = new ShapeWriter(shapeContext, false);
                        shapeWriter.WriteShape(writer);
                        writer.WriteFullEndElement();
                        // The type depends on chart support, and the target joins a fixed prefix
                        // with the chart name that WriteChart stored in placement.absy.
                        info = new FilePathInfo(text, placement.IsSupportedChart() ? StringTable.xjd(-301104323) : StringTable.xjd(-301087249), StringTable.xjd(-300946402) + placement.absy, null);
                        relationshipId++;
                        relationships.Add(info);
                        if (flag)
                        {
                            writer.WriteRawString(StringTable.xjd(-301110572));
                            writer.WriteRawString(StringTable.xjd(-301111061));
                            writer.WriteRawString(StringTable.xjd(-301110727));
                        }
                        return relationshipId;
                    }
                case MsoDrawingType.OleObject:
                    writer.WriteSimpleElement(StringTable.xjd(-300945662));
                    WriteGraphicFrameHeader(writer, placement, shapeId, layout);
                    WriteOleGraphic(writer, placement, shapeId, layout, relationshipId);
                    // Two relationships in a fixed order: first the object (type from Tooltip,
                    // target TargetName), then the preview image (absy). WriteOleObjectElement
                    // expects the image at relationshipId + 1.
                    info = new FilePathInfo(text, placement.Tooltip, StringTable.xjd(-301100659) + placement.TargetName, null);
                    relationships.Add(info);
                    relationshipId++;
                    text = StringTable.xjd(-301383331) + NumberFormatter.aped(relationshipId);
                    info = new FilePathInfo(text, StringTable.xjd(-301431865), StringTable.xjd(-301432809) + placement.absy, null);
                    relationships.Add(info);
                    relationshipId++;
                    writer.WriteFullEndElement();
                    return relationshipId;
                case MsoDrawingType.Rectangle:
                case MsoDrawingType.Oval:
                case MsoDrawingType.Arc:
                case MsoDrawingType.TextBox:
                case MsoDrawingType.CellsDrawing:
                    // Auto shapes are written straight from the drawing with a fixed ahea value,
                    // and need no relationship.
                    new ShapeWriter(new ShapeContext(layout.formatting, placement.abtc, false), false)
                    {
                        ahea = StringTable.xjd(-301225878)
                    }.WriteAutoShape(writer);
                    return relationshipId;
            }
        }
        info = new FilePathInfo(text, StringTable.xjd(-301431865), StringTable.xjd(-301432809) + placement.absy, null);
        relationships.Add(info);
        WritePicture(writer, placement, layout, shapeId, text);
        return relationshipId + 1;
    }

    /// <summary>
    /// Writes a complete picture element. It holds the shape id and drawing name, fixed non-visual
    /// settings, an element carrying relationshipName that links the image, position and size from
    /// the placement, and fixed geometry. Elements are closed in reverse order of opening.
    /// </summary>
    private void WritePicture(XmlStreamWriter writer, ChartPlacement placement, SheetLayoutCache layout, int shapeId, string relationshipName)
    {
        writer.WriteSimpleElement(StringTable.xjd(-300946419));
        writer.WriteSimpleElement(StringTable.xjd(-300946311));
        writer.WriteSimpleElement(StringTable.xjd(-300945572));
        writer.WriteEscapedAttribute(StringTable.xjd(-301379500), EnumStringConverter.adba(shapeId));
        writer.WriteEscapedAttribute(StringTable.xjd(-301357850), placement.absr.caum().Name);
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-300946327));
        writer.WriteSimpleElement(StringTable.xjd(-301112469));
        writer.WriteEscapedAttribute(StringTable.xjd(-301113221), StringTable.xjd(-301362082));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-300946344));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-300946357));
        writer.WriteSimpleElement(StringTable.xjd(-301112104));
        writer.WriteEscapedAttribute(StringTable.xjd(-301112117), relationshipName);
        writer.WriteSimpleElement(StringTable.xjd(-301112870));
        writer.WriteSimpleElement(StringTable.xjd(-301137520));
        writer.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301112225));
        writer.WriteSimpleElement(StringTable.xjd(-301111894));
        writer.WriteEscapedAttribute(StringTable.xjd(-301110923), StringTable.xjd(-301104939));
        writer.WriteEscapedAttribute(StringTable.xjd(-301377566), StringTable.xjd(-301355666));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301112061));
        writer.WriteSimpleElement(StringTable.xjd(-301111949));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-300945990));
        writer.WriteSimpleElement(StringTable.xjd(-301106568));
        writer.WriteSimpleElement(StringTable.xjd(-301136289));
        writer.WriteEscapedAttribute(StringTable.xjd(-301208323), EnumStringConverter.adba(placement.ComputeLeft(layout)));
        writer.WriteEscapedAttribute(StringTable.xjd(-301255337), EnumStringConverter.adba(placement.ComputeTop(layout)));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301137520));
        writer.WriteEscapedAttribute(StringTable.xjd(-301136309), EnumStringConverter.adba(placement.ComputeWidth(layout)));
        writer.WriteEscapedAttribute(StringTable.xjd(-301408356), EnumStringConverter.adba(placement.ComputeHeight(layout)));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301127173));
        writer.WriteEscapedAttribute(StringTable.xjd(-301127190), StringTable.xjd(-301286114));
        writer.WriteSimpleElement(StringTable.xjd(-301127193));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Wraps the table in two elements, one carrying a fixed attribute, around WriteTable.
    /// </summary>
    private void WriteTableGraphic(XmlStreamWriter writer, SheetLayoutCache layout)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301109608));
        writer.WriteSimpleElement(StringTable.xjd(-301109624));
        writer.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-300945995));
        WriteTable(writer, layout);
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// InsertNoticeRow changes layout.amag before the grid and rows are read, so the notice row is
    /// written as the first table row. When the sheet does not print gridlines, a fixed raw
    /// fragment is written into the table properties.
    /// </summary>
    private void WriteTable(XmlStreamWriter writer, SheetLayoutCache layout)
    {
        InsertNoticeRow(layout);
        writer.WriteSimpleElement(StringTable.xjd(-300945936));
        writer.WriteSimpleElement(StringTable.xjd(-300945940));
        if (!layout.Sheet.cjaf().PrintGridlines)
        {
            writer.WriteRawString(StringTable.xjd(-300945954));
        }
        writer.WriteFullEndElement();
        WriteTableGrid(writer, layout);
        WriteTableRows(writer, layout);
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes one grid column per layout.amae entry, using its bekr as the width. Each column gets
    /// an extension id of 2000 plus its index, which stays below the 10000 base used for rows while
    /// there are fewer than 8000 columns.
    /// </summary>
    private void WriteTableGrid(XmlStreamWriter writer, SheetLayoutCache layout)
    {
        writer.WriteSimpleElement(StringTable.xjd(-300946168));
        ArrayList columns = layout.amae;
        int count = columns.Count;
        for (int i = 0; i < count; i++)
        {
            RowHeight column = (RowHeight)columns[i];
            writer.WriteSimpleElement(StringTable.xjd(-300946056));
            writer.WriteEscapedAttribute(StringTable.xjd(-301377936), EnumStringConverter.adba(column.bekr));
            WriteRensaViotension(writer, 2000 + i);
            writer.WriteFullEndElement();
        }
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes each row after FitColumns has set its height, which is converted from points. Cells
    /// that span several rows through ColumnSpan are written again on later rows. spanningCells
    /// keeps them in column order, so they slot in before the first current cell with a higher
    /// ColumnIndex, and any left over go at the end of the row.
    /// </summary>
    private void WriteTableRows(XmlStreamWriter writer, SheetLayoutCache layout)
    {
        List<CellOverflowFitter> rows = layout.amag;
        int count = rows.Count;
        for (int num = 0; num < count; num++)
        {
            // num3 is the position in spanningCells for this row. It moves forward as pending
            // cells are written and new spanning cells are inserted, which keeps the list sorted
            // by column.
            int num3 = 0;
            writer.WriteSimpleElement(StringTable.xjd(-300946072));
            CellOverflowFitter row = rows[num];
            row.FitColumns(layout, this);
            writer.WriteEscapedAttribute(StringTable.xjd(-301377944), EnumStringConverter.adba(UnitConverter3.PointsToEmu((double)row.aven)));
            List<ShapeTextState> cells = row.avel;
            int count2 = cells.Count;
            for (int num2 = 0; num2 < count2; num2++)
            {
                ShapeTextState current = cells[num2];
                if (spanningCells.Count > 0 && num3 < spanningCells.Count)
                {
                    ShapeTextState pending = spanningCells[num3];
                    while (pending.ColumnIndex < current.ColumnIndex)
                    {
                        // When a pending cell ends on this row, it is removed. The decrement
                        // cancels the increment that follows, so the entry shifted into this index
                        // is checked next.
                        if (WriteCellRows(writer, row, pending))
                        {
                            spanningCells.RemoveAt(num3);
                            num3--;
                        }
                        num3++;
                        if (num3 >= spanningCells.Count)
                        {
                            break;
                        }
                        pending = spanningCells[num3];
                    }
                }
                // The return value is ignored for a cell on its own row. A new cell with
                // ColumnSpan 1 ends here; larger spans are queued just below.
                WriteCellRows(writer, row, current);
                if (current.ColumnSpan > 1)
                {
                    // Example: a cell at RowIndex 3 with ColumnSpan 2 is queued on row 3. On row 4
                    // it is written as a continuation, and 3 + 2 - 1 <= 4 is true, so it is
                    // removed.
                    spanningCells.Insert(num3, current);
                    num3++;
                }
            }
            if (spanningCells.Count > 0 && num3 < spanningCells.Count)
            {
                for (; num3 < spanningCells.Count; num3++)
                {
                    ShapeTextState remaining = spanningCells[num3];
                    if (WriteCellRows(writer, row, remaining))
                    {
                        spanningCells.RemoveAt(num3);
                        num3--;
                    }
                }
            }
            // Row extension ids are 10000 plus the row's index, counted after InsertNoticeRow has
            // run.
            WriteRowExtension(writer, 10000 + num);
            writer.WriteFullEndElement();
        }
    }

    /// <summary>
    /// Writes RowSpan copies of the cell in the current row (index 0 up to RowSpan - 1), or one
    /// copy when RowSpan is 1 or less. It returns true when the cell's ColumnSpan ends at or before
    /// this row's avem.
    /// </summary>
    private bool WriteCellRows(XmlStreamWriter writer, CellOverflowFitter row, ShapeTextState cell)
    {
        if (cell.RowSpan > 1)
        {
            for (int i = 0; i < cell.RowSpan; i++)
            {
                WriteTableCell(writer, row, cell, i);
            }
        }
        else
        {
            WriteTableCell(writer, row, cell, 0);
        }
        return cell.RowIndex + cell.ColumnSpan - 1 <= row.avem;
    }

    /// <summary>
    /// Writes span and merge attributes right after a cell element opens, before any child, as an
    /// XML writer requires. It returns true only for the first copy on the cell's own row, which is
    /// the only copy that gets text and properties. Later copies, and all copies on later rows, get
    /// fixed continuation attributes.
    /// </summary>
    private bool WriteSpanAttributes(XmlStreamWriter writer, CellOverflowFitter row, ShapeTextState cell, int index)
    {
        // On the cell's own row: copy 0 carries the ColumnSpan and RowSpan counts when they are
        // above 1. Later copies repeat ColumnSpan and get a fixed continuation attribute.
        if (row.avem == cell.RowIndex)
        {
            if (index == 0)
            {
                if (cell.ColumnSpan > 1)
                {
                    writer.WriteEscapedAttribute(StringTable.xjd(-300946075), EnumStringConverter.adba(cell.ColumnSpan));
                    if (cell.RowSpan > 1)
                    {
                        writer.WriteEscapedAttribute(StringTable.xjd(-300946089), EnumStringConverter.adba(cell.RowSpan));
                    }
                }
                else if (cell.RowSpan > 1)
                {
                    writer.WriteEscapedAttribute(StringTable.xjd(-300946089), EnumStringConverter.adba(cell.RowSpan));
                }
                return true;
            }
            if (cell.ColumnSpan > 1)
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-300946075), EnumStringConverter.adba(cell.ColumnSpan));
            }
            writer.WriteEscapedAttribute(StringTable.xjd(-300946112), StringTable.xjd(-301362082));
            return false;
        }
        else
        {
            // On later rows: copy 0 keeps the RowSpan count and gets a fixed continuation
            // attribute. Later copies get that attribute too, plus the other continuation
            // attribute when RowSpan is above 1.
            if (index == 0)
            {
                if (cell.RowSpan > 1)
                {
                    writer.WriteEscapedAttribute(StringTable.xjd(-300946089), EnumStringConverter.adba(cell.RowSpan));
                }
                writer.WriteEscapedAttribute(StringTable.xjd(-300948813), StringTable.xjd(-301362082));
            }
            else
            {
                if (cell.RowSpan > 1)
                {
                    writer.WriteEscapedAttribute(StringTable.xjd(-300946112), StringTable.xjd(-301362082));
                }
                writer.WriteEscapedAttribute(StringTable.xjd(-300948813), StringTable.xjd(-301362082));
            }
            return false;
        }
    }

    /// <summary>
    /// Writes one cell copy. With no Style, only the span attributes are written. When
    /// WriteSpanAttributes returns false, the element closes as a placeholder. Otherwise the text,
    /// paragraph alignment, runs, end-of-paragraph font, then margins, vertical alignment, borders
    /// and fill are written.
    /// </summary>
    private void WriteTableCell(XmlStreamWriter writer, CellOverflowFitter row, ShapeTextState cell, int index)
    {
        if (cell.Style == null)
        {
            writer.WriteSimpleElement(StringTable.xjd(-300948818));
            WriteSpanAttributes(writer, row, cell, index);
            writer.WriteFullEndElement();
            return;
        }
        writer.WriteSimpleElement(StringTable.xjd(-300948818));
        if (!WriteSpanAttributes(writer, row, cell, index))
        {
            writer.WriteFullEndElement();
            return;
        }
        writer.WriteSimpleElement(StringTable.xjd(-300948837));
        writer.WriteSimpleElement(StringTable.xjd(-301129056));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301126436));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301128819));
        writer.WriteSimpleElement(StringTable.xjd(-301128776));
        string text = BlankStyle.bmvh(cell.Style.HorizontalAlignment);
        // A numeric cell with General alignment gets a fixed alignment value instead of the mapped
        // one.
        if (cell.Cell != null && cell.Cell.IsNumericValue && cell.Style.HorizontalAlignment == TextAlignmentType.General)
        {
            text = StringTable.xjd(-301432573);
        }
        writer.WriteEscapedAttribute(StringTable.xjd(-301128780), text);
        writer.WriteFullEndElement();
        WriteCellParagraph(writer, cell);
        writer.WriteSimpleElement(StringTable.xjd(-301128709));
        writer.WriteEscapedAttribute(StringTable.xjd(-301080801), StringTable.xjd(-301368362));
        writer.WriteEscapedAttribute(StringTable.xjd(-301158581), StringTable.xjd(-301355666));
        WriteFontAttributes(writer, cell.Style.Font);
        WriteFontColor(writer, cell.Style.Font);
        WriteFontTypeface(writer, cell.Style.Font);
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-300948844));
        writer.WriteEscapedAttribute(StringTable.xjd(-301158751), StringTable.xjd(-301355666));
        writer.WriteEscapedAttribute(StringTable.xjd(-301158754), StringTable.xjd(-301355666));
        writer.WriteEscapedAttribute(StringTable.xjd(-300948857), StringTable.xjd(-301355666));
        writer.WriteEscapedAttribute(StringTable.xjd(-300948740), StringTable.xjd(-301355666));
        string text2 = BlankStyle.bmvg(cell.Style.VerticalAlignment);
        // Vertical alignment is written only when it maps to a value and the cell is neither
        // wrapped nor merged.
        if (!string.IsNullOrEmpty(text2) && !cell.IsWrapped && !cell.IsMerged)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301129197), text2);
        }
        WriteCellBorders(writer, cell);
        WriteCellFill(writer, cell);
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Rich text cells write one run per RichTextRun, each with its own font. All other cells write
    /// a single run of cell.Text in the style's font.
    /// </summary>
    private void WriteCellParagraph(XmlStreamWriter writer, ShapeTextState cell)
    {
        if (cell.Cell != null && cell.Cell.IsRichText())
        {
            WriteRichTextRuns(writer, cell);
            return;
        }
        WritePlainRun(writer, cell);
    }

    private void WritePlainRun(XmlStreamWriter writer, ShapeTextState cell)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301113011));
        writer.WriteSimpleElement(StringTable.xjd(-301129552));
        writer.WriteEscapedAttribute(StringTable.xjd(-301080801), StringTable.xjd(-301368362));
        writer.WriteEscapedAttribute(StringTable.xjd(-301158581), StringTable.xjd(-301355666));
        writer.WriteEscapedAttribute(StringTable.xjd(-301149622), StringTable.xjd(-301355666));
        WriteFontAttributes(writer, cell.Style.Font);
        WriteFontColor(writer, cell.Style.Font);
        WriteFontTypeface(writer, cell.Style.Font);
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301111766));
        writer.WriteText(cell.Text);
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Each run repeats the three fixed run attributes and then takes size, color and typeface from
    /// its own font (buxz), not from the cell style.
    /// </summary>
    private void WriteRichTextRuns(XmlStreamWriter writer, ShapeTextState cell)
    {
        int count = cell.RichTextRuns.Count;
        for (int i = 0; i < count; i++)
        {
            RichTextRun run = (RichTextRun)cell.RichTextRuns[i];
            string runText = run.buxy;
            writer.WriteSimpleElement(StringTable.xjd(-301113011));
            writer.WriteSimpleElement(StringTable.xjd(-301129552));
            writer.WriteEscapedAttribute(StringTable.xjd(-301080801), StringTable.xjd(-301368362));
            writer.WriteEscapedAttribute(StringTable.xjd(-301158581), StringTable.xjd(-301355666));
            writer.WriteEscapedAttribute(StringTable.xjd(-301149622), StringTable.xjd(-301355666));
            WriteFontAttributes(writer, run.buxz);
            WriteFontColor(writer, run.buxz);
            WriteFontTypeface(writer, run.buxz);
            writer.WriteFullEndElement();
            writer.WriteSimpleElement(StringTable.xjd(-301111766));
            writer.WriteText(runText);
            writer.WriteFullEndElement();
            writer.WriteFullEndElement();
        }
    }

    /// <summary>
    /// Size is the point size times 100, so 10 gives "1000" and 11.5 would not fit the int
    /// arithmetic. Bold and italic are written only when set, and underline and strike only when
    /// not None.
    /// </summary>
    private void WriteFontAttributes(XmlStreamWriter writer, Aspose.Cells.Font font)
    {
        string value = EnumStringConverter.adba(font.Size * 100);
        writer.WriteEscapedAttribute(StringTable.xjd(-301129556), value);
        if (font.IsBold)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301371544), StringTable.xjd(-301362082));
        }
        if (font.IsItalic)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301453147), StringTable.xjd(-301362082));
        }
        if (font.Underline != FontUnderlineType.None)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301285214), BlankStyle.bmvg(font.Underline));
        }
        if (font.StrikeType != TextStrikeType.None)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301242212), BlankStyle.bmvg(font.StrikeType));
        }
    }

    /// <summary>
    /// A color with ARGB 0 (Color.Empty, or fully transparent black) writes no color element at
    /// all.
    /// </summary>
    private void WriteFontColor(XmlStreamWriter writer, Aspose.Cells.Font font)
    {
        if (font.Color.ToArgb() != 0)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301083272));
            writer.WriteSimpleElement(StringTable.xjd(-301111583));
            writer.WriteEscapedAttribute(StringTable.xjd(-301377566), EnumStringConverter.adba(font.Color));
            writer.WriteFullEndElement();
            writer.WriteFullEndElement();
        }
    }

    /// <summary>
    /// The same font name is written under two elements.
    /// </summary>
    private void WriteFontTypeface(XmlStreamWriter writer, Aspose.Cells.Font font)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301111613));
        writer.WriteEscapedAttribute(StringTable.xjd(-301129666), font.Name);
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301159235));
        writer.WriteEscapedAttribute(StringTable.xjd(-301129666), font.Name);
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Same ARGB-0 rule as font color: a zero fill color writes no fill element.
    /// </summary>
    private void WriteCellFill(XmlStreamWriter writer, ShapeTextState cell)
    {
        if (cell.FillColor.ToArgb() != 0)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301083272));
            writer.WriteSimpleElement(StringTable.xjd(-301111583));
            writer.WriteEscapedAttribute(StringTable.xjd(-301377566), EnumStringConverter.adba(cell.FillColor));
            writer.WriteFullEndElement();
            writer.WriteFullEndElement();
        }
    }

    /// <summary>
    /// Both paths write six borders in the same order: left, right, top, bottom, diagonal down,
    /// diagonal up. When no border is applied, all six are written as empty borders.
    /// </summary>
    private void WriteCellBorders(XmlStreamWriter writer, ShapeTextState cell)
    {
        if (!cell.Style.IsBorderApplied)
        {
            WriteEmptyBorder(writer, BorderType.LeftBorder);
            WriteEmptyBorder(writer, BorderType.RightBorder);
            WriteEmptyBorder(writer, BorderType.TopBorder);
            WriteEmptyBorder(writer, BorderType.BottomBorder);
            WriteEmptyBorder(writer, BorderType.DiagonalDown);
            WriteEmptyBorder(writer, BorderType.DiagonalUp);
            return;
        }
        WriteBorder(writer, cell, BorderType.LeftBorder);
        WriteBorder(writer, cell, BorderType.RightBorder);
        WriteBorder(writer, cell, BorderType.TopBorder);
        WriteBorder(writer, cell, BorderType.BottomBorder);
        WriteBorder(writer, cell, BorderType.DiagonalDown);
        WriteBorder(writer, cell, BorderType.DiagonalUp);
    }

    /// <summary>
    /// A side whose line style maps to empty text is written as an empty border. A side whose type
    /// maps to no element name is skipped entirely. Otherwise the border gets a width from the line
    /// style, fixed attributes, a color, a dash style from the line style, and fixed end settings.
    /// </summary>
    private static void WriteBorder(XmlStreamWriter writer, ShapeTextState cell, BorderType borderType)
    {
        Border border = cell.Style.Borders[borderType];
        if (string.IsNullOrEmpty(BlankStyle.bmvh(border.LineStyle)))
        {
            WriteEmptyBorder(writer, borderType);
            return;
        }
        string text = BlankStyle.bmvg(borderType);
        if (!string.IsNullOrEmpty(text))
        {
            writer.WriteSimpleElement(text);
            writer.WriteEscapedAttribute(StringTable.xjd(-301377936), BlankStyle.bmvg(border.LineStyle));
            writer.WriteEscapedAttribute(StringTable.xjd(-301318955), StringTable.xjd(-301306943));
            writer.WriteEscapedAttribute(StringTable.xjd(-301131118), StringTable.xjd(-301191914));
            writer.WriteEscapedAttribute(StringTable.xjd(-301128780), StringTable.xjd(-301432547));
            writer.WriteSimpleElement(StringTable.xjd(-301083272));
            string text2 = EnumStringConverter.adba(border.Color);
            // When the color text equals one fixed constant, a different color element and a fixed
            // replacement value are written instead.
            if (text2 == StringTable.xjd(-301449528))
            {
                writer.WriteSimpleElement(StringTable.xjd(-300948759));
                text2 = StringTable.xjd(-301194328);
            }
            else
            {
                writer.WriteSimpleElement(StringTable.xjd(-301111583));
            }
            writer.WriteEscapedAttribute(StringTable.xjd(-301377566), text2);
            writer.WriteFullEndElement();
            writer.WriteFullEndElement();
            writer.WriteSimpleElement(StringTable.xjd(-301159426));
            writer.WriteEscapedAttribute(StringTable.xjd(-301377566), BlankStyle.bmvh(border.LineStyle));
            writer.WriteFullEndElement();
            writer.WriteSimpleElement(StringTable.xjd(-301131232));
            writer.WriteFullEndElement();
            writer.WriteSimpleElement(StringTable.xjd(-301159443));
            writer.WriteEscapedAttribute(StringTable.xjd(-301357884), StringTable.xjd(-301365065));
            writer.WriteEscapedAttribute(StringTable.xjd(-301377936), StringTable.xjd(-301194309));
            writer.WriteEscapedAttribute(StringTable.xjd(-301131053), StringTable.xjd(-301194309));
            writer.WriteFullEndElement();
            writer.WriteSimpleElement(StringTable.xjd(-301159459));
            writer.WriteEscapedAttribute(StringTable.xjd(-301357884), StringTable.xjd(-301365065));
            writer.WriteEscapedAttribute(StringTable.xjd(-301377936), StringTable.xjd(-301194309));
            writer.WriteEscapedAttribute(StringTable.xjd(-301131053), StringTable.xjd(-301194309));
            writer.WriteFullEndElement();
            writer.WriteFullEndElement();
        }
    }

    /// <summary>
    /// Writes a border with a fixed width, an empty no-value child and a fixed dash value. Sides
    /// whose type maps to no element name are skipped.
    /// </summary>
    private static void WriteEmptyBorder(XmlStreamWriter writer, BorderType borderType)
    {
        string text = BlankStyle.bmvg(borderType);
        if (!string.IsNullOrEmpty(text))
        {
            writer.WriteSimpleElement(text);
            writer.WriteEscapedAttribute(StringTable.xjd(-301377936), StringTable.xjd(-301193890));
            writer.WriteEscapedAttribute(StringTable.xjd(-301131118), StringTable.xjd(-301191914));
            writer.WriteSimpleElement(StringTable.xjd(-301129507));
            writer.WriteFullEndElement();
            writer.WriteSimpleElement(StringTable.xjd(-301159426));
            writer.WriteEscapedAttribute(StringTable.xjd(-301377566), StringTable.xjd(-301364864));
            writer.WriteFullEndElement();
            writer.WriteFullEndElement();
        }
    }

    /// <summary>
    /// Row extension carrying a numeric id. It differs from WriteRensaViotension only in its
    /// constants and in its id range, starting at 10000 instead of 2000.
    /// </summary>
    private static void WriteRowExtension(XmlStreamWriter writer, int id)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301112870));
        writer.WriteSimpleElement(StringTable.xjd(-301137520));
        writer.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-300948769));
        writer.WriteSimpleElement(StringTable.xjd(-300948950));
        writer.WriteEscapedAttribute(StringTable.xjd(-301106737), StringTable.xjd(-301106881));
        writer.WriteEscapedAttribute(StringTable.xjd(-301377566), EnumStringConverter.adba(id));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }

    private static void WriteRensaViotension(XmlStreamWriter writer, int id)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301112870));
        writer.WriteSimpleElement(StringTable.xjd(-301137520));
        writer.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-300948966));
        writer.WriteSimpleElement(StringTable.xjd(-300948875));
        writer.WriteEscapedAttribute(StringTable.xjd(-301106737), StringTable.xjd(-301106881));
        writer.WriteEscapedAttribute(StringTable.xjd(-301377566), EnumStringConverter.adba(id));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Position comes from layout.alzy and alzz in points. Size comes from afgo and afgp in pixels,
    /// which are the same for every slide. When those are 0, the numbers 1.2192E+07 and 6.858E+06
    /// are passed to PixelsToEmu instead; these differ from the 720 and 1280 used in
    /// BuildDocumentParts.
    /// </summary>
    private void WriteTableTransform(XmlStreamWriter writer, SheetLayoutCache layout)
    {
        writer.WriteSimpleElement(StringTable.xjd(-300946279));
        writer.WriteSimpleElement(StringTable.xjd(-301136289));
        writer.WriteEscapedAttribute(StringTable.xjd(-301208323), EnumStringConverter.adba(UnitConverter3.PointsToEmu(layout.alzy)));
        writer.WriteEscapedAttribute(StringTable.xjd(-301255337), EnumStringConverter.adba(UnitConverter3.PointsToEmu(layout.alzz)));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301137520));
        writer.WriteEscapedAttribute(StringTable.xjd(-301136309), EnumStringConverter.adba(UnitConverter3.PixelsToEmu((afgo == 0.0) ? 1.2192E+07 : afgo)));
        writer.WriteEscapedAttribute(StringTable.xjd(-301408356), EnumStringConverter.adba(UnitConverter3.PixelsToEmu((afgp == 0.0) ? 6.858E+06 : afgp)));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// The table frame's id is the slide number text, and its name is a fixed prefix followed by
    /// that number. Slide 3 gets id "3", below the 1001 where WriteShapes starts.
    /// </summary>
    private void WriteTableFrameProperties(XmlStreamWriter writer, string slideName)
    {
        writer.WriteSimpleElement(StringTable.xjd(-300945547));
        writer.WriteSimpleElement(StringTable.xjd(-300945572));
        string value = StringTable.xjd(-300948891) + slideName;
        writer.WriteEscapedAttribute(StringTable.xjd(-301379500), slideName);
        writer.WriteEscapedAttribute(StringTable.xjd(-301357850), value);
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-300948912));
        writer.WriteSimpleElement(StringTable.xjd(-301106963));
        writer.WriteEscapedAttribute(StringTable.xjd(-301112901), StringTable.xjd(-301362082));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-300946344));
        writer.WriteSimpleElement(StringTable.xjd(-300948546));
        writer.WriteSimpleElement(StringTable.xjd(-300948561));
        writer.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-300948581));
        writer.WriteSimpleElement(StringTable.xjd(-300948490));
        writer.WriteEscapedAttribute(StringTable.xjd(-300948506), StringTable.xjd(-300948522));
        writer.WriteEscapedAttribute(StringTable.xjd(-301377566), StringTable.xjd(-300948713));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }

    private static void WriteColorMapOverride(XmlStreamWriter writer)
    {
        writer.WriteSimpleElement(StringTable.xjd(-300948730));
        writer.WriteSimpleElement(StringTable.xjd(-300948620));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }

    private static void WriteEmptyExtension(XmlStreamWriter writer)
    {
        writer.WriteSimpleElement(StringTable.xjd(-300948546));
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Every offset and size in the group's transform is set to the same fixed value.
    /// </summary>
    private static void WriteGroupShapeProperties(XmlStreamWriter writer)
    {
        writer.WriteSimpleElement(StringTable.xjd(-300948653));
        writer.WriteSimpleElement(StringTable.xjd(-301106568));
        writer.WriteSimpleElement(StringTable.xjd(-301136289));
        writer.WriteEscapedAttribute(StringTable.xjd(-301208323), StringTable.xjd(-301355666));
        writer.WriteEscapedAttribute(StringTable.xjd(-301255337), StringTable.xjd(-301355666));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301137520));
        writer.WriteEscapedAttribute(StringTable.xjd(-301136309), StringTable.xjd(-301355666));
        writer.WriteEscapedAttribute(StringTable.xjd(-301408356), StringTable.xjd(-301355666));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301106605));
        writer.WriteEscapedAttribute(StringTable.xjd(-301208323), StringTable.xjd(-301355666));
        writer.WriteEscapedAttribute(StringTable.xjd(-301255337), StringTable.xjd(-301355666));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301106611));
        writer.WriteEscapedAttribute(StringTable.xjd(-301136309), StringTable.xjd(-301355666));
        writer.WriteEscapedAttribute(StringTable.xjd(-301408356), StringTable.xjd(-301355666));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Group non-visual block with a fixed id and an empty name.
    /// </summary>
    private static void WriteGroupShapeNonVisual(XmlStreamWriter writer)
    {
        writer.WriteSimpleElement(StringTable.xjd(-300948669));
        writer.WriteSimpleElement(StringTable.xjd(-300945572));
        writer.WriteEscapedAttribute(StringTable.xjd(-301379500), StringTable.xjd(-301362082));
        writer.WriteEscapedAttribute(StringTable.xjd(-301357850), string.Empty);
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-300949327));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-300946344));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Builds a picture slide from slideTemplateXml by replacing four tokens: the slide number, a
    /// prefixed number, and width and height converted from pixels. It stores the slide and the
    /// image under names that use the same number, writes a relationship part with the fixed layout
    /// entry and the image, and registers the slide with the next slide relationship id.
    /// </summary>
    internal override void WriteSlideImage(MemoryStream imageStream, int width, int height)
    {
        string text = slideTemplateXml;
        string text2;
        int num = slideNumber++;
        text2 = EnumStringConverter.adba(num);
        text = text.Replace(StringTable.xjd(-300949338), text2);
        text = text.Replace(StringTable.xjd(-300949365), StringTable.xjd(-301350973) + text2);
        text = text.Replace(StringTable.xjd(-300949256), EnumStringConverter.adba(UnitConverter3.PixelsToEmu((double)width)));
        text = text.Replace(StringTable.xjd(-300949267), EnumStringConverter.adba(UnitConverter3.PixelsToEmu((double)height)));
        string text3 = StringTable.xjd(-300945859) + text2 + StringTable.xjd(-301373174);
        byte[] bytes;
        LabelData labelData = new LabelData(false, StringTable.xjd(-301357307) + text3, StringTable.xjd(-300945793), null);
        afgn.Add(labelData);
        bytes = System.Text.Encoding.UTF8.GetBytes(text);
        PackageWriter3.qpl(afgk, text3, bytes, 0, bytes.Length);
        bytes = null;
        string text4 = StringTable.xjd(-301426464) + text2 + StringTable.xjd(-301418786);
        // GetBuffer with the stream's Length copies just the rendered bytes without rewinding. The
        // caller must keep imageStream open until this returns.
        PackageWriter3.qpl(afgk, StringTable.xjd(-300968039) + text4, imageStream.GetBuffer(), 0, (int)imageStream.Length);
        ArrayList arrayList = new ArrayList();
        FilePathInfo info = new FilePathInfo(StringTable.xjd(-301380632), StringTable.xjd(-300969674), StringTable.xjd(-300945882), null);
        arrayList.Add(info);
        info = new FilePathInfo(StringTable.xjd(-300949294), StringTable.xjd(-301431865), StringTable.xjd(-301432809) + text4, null);
        arrayList.Add(info);
        XmlStreamWriter writer = StreamHelper.CreateEntryWriter(StringTable.xjd(-300945494) + text2 + StringTable.xjd(-301098843), afgk, true);
        ContentTypeWriter.buwz(writer, arrayList);
        writer.Flush();
        afgm.ahya(StringTable.xjd(-301383331) + NumberFormatter.aped(nextSlideRelationshipId++), StringTable.xjd(-300945515), StringTable.xjd(-300945467) + text2 + StringTable.xjd(-301373174), null);
    }

    /// <summary>
    /// Writes afgn as it is when called, so entries added afterwards, such as those from WriteSlide
    /// or WriteSlideImage, would be missing from this part.
    /// </summary>
    private void WriteContentTypes()
    {
        XmlStreamWriter writer = StreamHelper.CreateEntryWriter(StringTable.xjd(-301381422), afgk, true);
        iiq.bngg(writer, afgn);
        writer.Flush();
    }

    /// <summary>
    /// Starts at 1 and is shared by OLE preview images and PNG placements, so media names never
    /// repeat.
    /// </summary>
    private int imageCounter;

    /// <summary>
    /// Starts at 1 and is shared by WriteSlide and WriteSlideImage to number slide parts.
    /// </summary>
    private int slideNumber;

    /// <summary>
    /// Starts at 7. Each slide takes the current value, and BuildDocumentParts lists every value
    /// from 7 up to the final one.
    /// </summary>
    private int nextSlideRelationshipId;

    /// <summary>
    /// Set from the template archive in LoadTemplateParts and used only as the starting text of
    /// each picture slide.
    /// </summary>
    private string slideTemplateXml;

    /// <summary>
    /// Numbers generated OLE payload names, starting at 1.
    /// </summary>
    private int oleObjectCounter = 1;

    /// <summary>
    /// One SheetLayoutCache per rendered page in table mode, in sheet and page order, written out
    /// as slides by BuildDocumentParts.
    /// </summary>
    private ArrayList sheetLayouts;
}
