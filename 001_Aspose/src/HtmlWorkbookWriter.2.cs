/*
 * Writes a workbook as HTML through an HtmlDocumentWriter that it gets from the ExportContext6. It
 * produces one of three shapes: a minimal page when the sheet array is empty, a bare sheet body
 * with an optional second CSS stream in table mode, or a full page with head lines, properties,
 * styles and a body. The constructor caches the first sheet, a sheet exporter, the visible-sheet
 * count and the active sheet's array position, and Save and its helpers read these. With brzo set,
 * the body is a frameset or a tab strip, chosen by bsaf, that links per-sheet paths. Those paths
 * come from the brzt lookup, or from bsae when brzt has no entry. Styles added to the style table
 * while the body is written are found by comparing its count before and after, and they go into a
 * trailing style block.
 */
using System;
using System.IO;
using System.Globalization;
using Aspose.Cells;
using Aspose.Cells.Properties;

internal sealed class HtmlWorkbookWriter
{
    [FieldFlag] private Workbook workbook;
    /// <summary>
    /// Set only when the sheet array is non-empty and brzo is false; WriteWorkbookProperties reads
    /// it only on its non-brzo path.
    /// </summary>
    [FieldFlag] private Worksheet firstSheet;
    /// <summary>
    /// Position of the active sheet within context.brzg, not its workbook index. It stays 0 when no
    /// sheet in the array has the active index.
    /// </summary>
    private int activeSheetPosition = 0;
    /// <summary>
    /// Counts visible sheets in the exported array; WriteFrameScript writes one path line for each
    /// number from 1 to this value.
    /// </summary>
    private int visibleSheetCount = 0;
    /// <summary>
    /// Created only when there is at least one sheet and brzo is false. Every use in this class is
    /// reached only through branches that also require brzo to be false.
    /// </summary>
    private HtmlSheetExporter sheetExporter;
    /// <summary>
    /// When set, Save writes the minimal empty-workbook page and nothing else.
    /// </summary>
    private bool noSheets;
    /// <summary>
    /// Shared source of the workbook, sheet array, style table (brzv), path lookup (brzt) and the
    /// brzr flags that steer most optional output.
    /// </summary>
    [FieldFlag] private ExportContext6 context;
    internal HtmlWorkbookWriter(ExportContext6 writer, HtmlSaveOptions opts)
    {
        context = writer;
        workbook = context.brzc;
        Worksheet[] ary = context.brzg;
        if ((ary) .Length == 0)
        {
            noSheets = true;
        }
        else if (!writer.brzo)
        {
            // With brzo set, firstSheet and sheetExporter stay null, and the later steps use
            // per-sheet path keys instead.
            firstSheet = ary[0];
            sheetExporter = new HtmlSheetExporter(writer, 0, opts);
        }
        // Maps the workbook's active index to a position in the exported array, which may hold
        // only some sheets. For example, if the array holds sheets with Index 2 and 5 and the
        // active index is 5, activeSheetPosition becomes 1. Hidden sheets still take a position
        // but are not counted as visible.
        int activeSheetIndex = workbook.Worksheets.ActiveSheetIndex;
        for (int i = 0; i < (ary) .Length; i++)
        {
            Worksheet worksheet = ary[i];
            if (worksheet.IsVisible)
            {
                visibleSheetCount++;
            }
            if (worksheet.Index == activeSheetIndex)
            {
                activeSheetPosition = i;
            }
        }
    }
    /// <summary>
    /// Opens the main writer on the output stream and then picks a shape. In the full-page branch
    /// the steps run in document order: opening, header, head links, title, properties, styles,
    /// body, trailing styles and close.
    /// </summary>
    internal void Save(Stream outputStream, HtmlSaveOptions opts) {
        HtmlDocumentWriter htmlStreamWriter = context.bsae(outputStream);
        if (noSheets) {
            WriteEmptyWorkbook(htmlStreamWriter);
        } else {
            // Table mode with brzo false writes only the sheet body to the main stream. The CSS,
            // when enabled, goes to a second writer from bsag and is closed through
            // brzs.CloseStream with the same options object.
            if (!context.brzo && opts.ExportDataOptions == HtmlExportDataOptions.Table) {
                sheetExporter.WriteSheetBody(htmlStreamWriter, opts);
                if (!opts.DisableCss) {
                    Aspose.Cells.StreamProviderOptions opts2 = new Aspose.Cells.StreamProviderOptions();
                    HtmlDocumentWriter htmlStreamWriter2 = context.bsag(opts2);
                    // The three fixed lines and the page-setup CSS are left out for HTML5 output,
                    // as WriteStyles also does.
                    if (opts.HtmlVersion != HtmlVersion.Html5) {
                        htmlStreamWriter2.WriteLine(StringTable.xjd(-301234788));
                        htmlStreamWriter2.WriteLine(StringTable.xjd(-301234808));
                        htmlStreamWriter2.WriteLine(StringTable.xjd(-301234726));
                        sheetExporter.WritePageSetupCss(htmlStreamWriter2);
                    }
                    htmlStreamWriter2.WriteNewLine();
                    CssWriter cssWriter = new CssWriter(context);
                    cssWriter.lmg(htmlStreamWriter2);
                    context.brzs.CloseStream(opts2);
                }
            } else {
                // The opening string is chosen by bsaf first, and only then by brzo.
                if (context.bsaf()) {
                    htmlStreamWriter.Write(StringTable.xjd(-301234901));
                } else {
                    htmlStreamWriter.Write(context.brzo ? StringTable.xjd(-301229411) : StringTable.xjd(-301234915));
                }

                htmlStreamWriter.WriteNewLine();
                // Text direction is read from the workbook's first sheet (Worksheets[0]), not from
                // the exported array; the language comes from the workbook culture name.
                htmlStreamWriter.WriteHeader(workbook.Worksheets[0].DisplayRightToLeft, workbook.Settings.CultureInfo.Name);
                htmlStreamWriter.WriteNewLine();
                htmlStreamWriter.WriteCloseBlock();
                htmlStreamWriter.WriteGeneratorMeta(context.brzo);
                WriteFileLinks(htmlStreamWriter);
                WriteTitle(htmlStreamWriter);
                // Document properties are always written for single-page output, but for brzo
                // output only when ExportFrameScriptsAndProperties is on.
                if (opts.ExportFrameScriptsAndProperties || !context.brzo) {
                    WriteDocumentProperties(htmlStreamWriter);
                }

                // Both stay null unless worksheet CSS goes to a separate stream, and the trailing
                // style step tests both to decide where styles are written.
                Aspose.Cells.StreamProviderOptions opts3 = null;
                HtmlDocumentWriter innerStreamWriter = null;
                if (context.brzo) {
                    if (opts.ExportFrameScriptsAndProperties) {
                        WriteFrameScript(htmlStreamWriter);
                    }
                } else if (!opts.DisableCss) {
                    // A second stream is opened and only a link to its path is written now; the
                    // styles themselves go to that stream after the body.
                    if (opts.ExportWorksheetCSSSeparately) {
                        opts3 = new Aspose.Cells.StreamProviderOptions();
                        innerStreamWriter = context.bsag(opts3);
                        var linkFilePath = context.bsae(opts3);
                        htmlStreamWriter.WriteLine(StringTable.xjd(-301229531) + linkFilePath + StringTable.xjd(-301226311));
                    } else {
                        WriteStyleBlock(htmlStreamWriter);
                    }
                }

                // Style count taken before the body is written; comparing it with the count
                // afterwards shows which styles the body export added.
                int count = context.brzv.yao();
                if (opts.ExportFrameScriptsAndProperties || !context.brzo) {
                    WriteWorkbookProperties(htmlStreamWriter);
                }

                // The mobile CSS block is written only for bsaf with brzo set and CSS enabled.
                if (context.bsaf() && context.brzo && !opts.DisableCss) {
                    WriteMobileCss(htmlStreamWriter);
                }

                htmlStreamWriter.WriteSeparator();
                // brzo output has no sheet body of its own: bsaf picks a tab strip, otherwise a
                // frameset is written.
                if (context.brzo) {
                    if (context.bsaf()) {
                        WriteTabStrip(htmlStreamWriter);
                    } else {
                        WriteFrameset(htmlStreamWriter);
                    }
                } else {
                    sheetExporter.WriteSheetBody(htmlStreamWriter, opts);
                }

                if (!opts.DisableCss) {
                    // With a separate CSS stream, the full style set is written there after the
                    // body, so styles added during the body are included without a second block.
                    if (innerStreamWriter != null && opts3 != null) {
                        WriteStyles(innerStreamWriter);
                        context.brzs.CloseStream(opts3);
                    } else {
                        // True when some index is set in bryz but clear in brza; the scan stops at
                        // the first such index.
                        bool hasAbsoluteSheetSource = false;
                        if (context.bryz != null) {
                            for (int i = 0; i < context.bryz.ajsv(); i++) {
                                if (context.bryz[i] && !context.brza[i]) {
                                    hasAbsoluteSheetSource = true;
                                    break;
                                }
                            }
                        }

                        // For example, a count of 40 before the body and 43 after gives styles 40,
                        // 41 and 42 below. With no new styles and no flagged index, the extra
                        // block is skipped.
                        int countx = context.brzv.yao();
                        if (countx != count || hasAbsoluteSheetSource) {
                            htmlStreamWriter.WriteLine(StringTable.xjd(-301229447));
                            htmlStreamWriter.WriteLine(StringTable.xjd(-301229461));
                            CssWriter cssWriter = new CssWriter(context);
                            StyleTable styleTable = context.brzv;
                            // Styles at flagged indices are written first, each taken from the
                            // style table by its index.
                            if (hasAbsoluteSheetSource) {
                                for (int j = 0; j < context.bryz.ajsv(); j++) {
                                    if (context.bryz[j] && !context.brza[j]) {
                                        // workbook.cisg.aocy(100) is checked before each flagged
                                        // style. When it returns true, Save returns at once,
                                        // without the closing lines, the comment output,
                                        // WriteOpenBlock or Flush.
                                        if (workbook.cisg.aocy(100)) {
                                            return;
                                        }

                                        cssWriter.lme(htmlStreamWriter, styleTable.yan(j), j);
                                    }
                                }
                            }

                            for (int i = count; i < countx; i++) {
                                cssWriter.lme(htmlStreamWriter, styleTable.yan(i), i);
                            }

                            htmlStreamWriter.WriteLine(StringTable.xjd(-301229472));
                            htmlStreamWriter.WriteLine(StringTable.xjd(-301229474));
                        }

                        // Comment output and the brzx block belong only to single-page output, and
                        // the brzx block also needs opts.cfoz().
                        if (!context.brzo) {
                            CommentWriter.bjlf(htmlStreamWriter, context);
                            if (opts.cfoz()) {
                                htmlStreamWriter.WriteLine(StringTable.xjd(-301229447));
                                context.brzx.anyc(htmlStreamWriter);
                                htmlStreamWriter.WriteLine(StringTable.xjd(-301229474));
                            }
                        }
                    }
                }

                // The main writer is flushed here, not closed, whereas the empty-workbook path
                // calls Close.
                htmlStreamWriter.WriteOpenBlock();
                htmlStreamWriter.WriteNewLine();
                htmlStreamWriter.Flush();
            }
        }
    }
    /// <summary>
    /// With no sheet to read from, the header gets false for right-to-left, and the opening string
    /// is chosen by IsHtml5 rather than by bsaf.
    /// </summary>
    private void WriteEmptyWorkbook(HtmlDocumentWriter htmlStreamWriter)
    {
        if (htmlStreamWriter.IsHtml5())
        {
            htmlStreamWriter.Write(StringTable.xjd(-301234901));
        }
        else
        {
            htmlStreamWriter.Write(StringTable.xjd(-301234915));
        }
        htmlStreamWriter.WriteNewLine();
        htmlStreamWriter.WriteHeader(false, workbook.Settings.CultureInfo.Name);
        htmlStreamWriter.WriteNewLine();
        htmlStreamWriter.WriteCloseBlock();
        htmlStreamWriter.WriteGeneratorMeta(false);
        WriteTitle(htmlStreamWriter);
        WriteDocumentProperties(htmlStreamWriter);
        htmlStreamWriter.WriteSeparator();
        htmlStreamWriter.WriteLine(StringTable.xjd(-301229489));
        htmlStreamWriter.WriteLine(StringTable.xjd(-301229145));
        htmlStreamWriter.WriteLine(StringTable.xjd(-301229181));
        htmlStreamWriter.WriteOpenBlock();
        htmlStreamWriter.WriteNewLine();
        htmlStreamWriter.Close();
    }
    /// <summary>
    /// With brzb null or empty, the title is the file name of brzr.chpc without its extension, such
    /// as "book" for "out/book.html". It is written only when bsae() or bsaf() is true, and
    /// otherwise nothing is written. A non-empty brzb is placed between the same prefix and suffix.
    /// </summary>
    private void WriteTitle(HtmlDocumentWriter htmlStreamWriter)
    {
        if (context.brzb == null || context.brzb.Length == 0)
        {
            if (context.bsae() || context.bsaf())
            {
                htmlStreamWriter.WriteLine(StringTable.xjd(-301229059));
                htmlStreamWriter.Write(Path.GetFileNameWithoutExtension(context.brzr.chpc));
                htmlStreamWriter.Write(StringTable.xjd(-301229073));
            }
        }
        else
        {
            string s = StringTable.xjd(-301229059) + context.brzb + StringTable.xjd(-301229073);
            htmlStreamWriter.WriteLine(s);
        }
    }
    /// <summary>
    /// Wraps WriteStyles in two fixed opening lines and two fixed closing lines; Save uses the same
    /// pairs around its trailing style block.
    /// </summary>
    private void WriteStyleBlock(HtmlDocumentWriter htmlStreamWriter)
    {
        htmlStreamWriter.WriteLine(StringTable.xjd(-301229447));
        htmlStreamWriter.WriteLine(StringTable.xjd(-301229461));
        WriteStyles(htmlStreamWriter);
        htmlStreamWriter.WriteLine(StringTable.xjd(-301229472));
        htmlStreamWriter.WriteLine(StringTable.xjd(-301229474));
    }
    /// <summary>
    /// Starts with one fixed string, or with a different fixed prefix followed by brzr.TableCssId
    /// when that is set. It then adds page-setup CSS for non-HTML5 output and finally every style
    /// through CssWriter.lmg.
    /// </summary>
    private void WriteStyles(HtmlDocumentWriter htmlStreamWriter)
    {
        if (string.IsNullOrEmpty(context.brzr.TableCssId))
        {
            htmlStreamWriter.Write(StringTable.xjd(-301234788));
        }
        else
        {
            htmlStreamWriter.Write(StringTable.xjd(-301229096) + context.brzr.TableCssId);
        }
        if (!htmlStreamWriter.IsHtml5())
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301234808));
            htmlStreamWriter.WriteLine(StringTable.xjd(-301234726));
            // sheetExporter is non-null here because both callers run only with brzo false and at
            // least one sheet.
            sheetExporter.WritePageSetupCss(htmlStreamWriter);
        }
        htmlStreamWriter.WriteNewLine();
        CssWriter cssWriter = new CssWriter(context);
        cssWriter.lmg(htmlStreamWriter);
    }
    /// <summary>
    /// Writes a fixed run of lines that opens with the first style-block opening line and ends with
    /// the last closing line. Output from CssWriter.lmf is added before the close only when
    /// brzr.IsMobileCompatible is set.
    /// </summary>
    internal void WriteMobileCss(HtmlDocumentWriter innerStreamWriter)
    {
        innerStreamWriter.WriteLine(StringTable.xjd(-301229447));
        innerStreamWriter.WriteLine(StringTable.xjd(-301229109));
        innerStreamWriter.WriteLine(StringTable.xjd(-301229114));
        innerStreamWriter.WriteLine(StringTable.xjd(-301229267));
        innerStreamWriter.WriteLine(StringTable.xjd(-301229309));
        innerStreamWriter.WriteLine(StringTable.xjd(-301229206));
        innerStreamWriter.WriteLine(StringTable.xjd(-301353898));
        innerStreamWriter.WriteLine(StringTable.xjd(-301229219));
        innerStreamWriter.WriteLine(StringTable.xjd(-301229893));
        innerStreamWriter.WriteLine(StringTable.xjd(-301229912));
        innerStreamWriter.WriteLine(StringTable.xjd(-301353898));
        innerStreamWriter.WriteLine(StringTable.xjd(-301229930));
        innerStreamWriter.WriteLine(StringTable.xjd(-301229114));
        innerStreamWriter.WriteLine(StringTable.xjd(-301229952));
        innerStreamWriter.WriteLine(StringTable.xjd(-301229843));
        innerStreamWriter.WriteLine(StringTable.xjd(-301229888));
        innerStreamWriter.WriteLine(StringTable.xjd(-301230040));
        innerStreamWriter.WriteLine(StringTable.xjd(-301230060));
        innerStreamWriter.WriteLine(StringTable.xjd(-301229955));
        innerStreamWriter.WriteLine(StringTable.xjd(-301229984));
        innerStreamWriter.WriteLine(StringTable.xjd(-301230015));
        innerStreamWriter.WriteLine(StringTable.xjd(-301353898));
        innerStreamWriter.WriteLine(StringTable.xjd(-301229668));
        innerStreamWriter.WriteLine(StringTable.xjd(-301229681));
        innerStreamWriter.WriteLine(StringTable.xjd(-301229590));
        innerStreamWriter.WriteLine(StringTable.xjd(-301229609));
        innerStreamWriter.WriteLine(StringTable.xjd(-301353898));
        innerStreamWriter.WriteLine(StringTable.xjd(-301229771));
        innerStreamWriter.WriteLine(StringTable.xjd(-301229798));
        innerStreamWriter.WriteLine(StringTable.xjd(-301229818));
        innerStreamWriter.WriteLine(StringTable.xjd(-301353898));
        innerStreamWriter.WriteLine(StringTable.xjd(-301229727));
        innerStreamWriter.WriteLine(StringTable.xjd(-301229818));
        innerStreamWriter.WriteLine(StringTable.xjd(-301353898));
        innerStreamWriter.WriteLine(StringTable.xjd(-301229737));
        innerStreamWriter.WriteLine(StringTable.xjd(-301230060));
        innerStreamWriter.WriteLine(StringTable.xjd(-301228357));
        innerStreamWriter.WriteLine(StringTable.xjd(-301228387));
        innerStreamWriter.WriteLine(StringTable.xjd(-301228415));
        innerStreamWriter.WriteLine(StringTable.xjd(-301353898));
        if (context.brzr.IsMobileCompatible)
        {
            CssWriter.lmf(innerStreamWriter);
        }
        innerStreamWriter.WriteLine(StringTable.xjd(-301229474));
    }
    private void WriteFileLinks(HtmlDocumentWriter htmlStreamWriter)
    {
        // Each link path is looked up in brzt by key first, and bsae(key) supplies it when the
        // entry is missing.
        var titleStr = (string)context.brzt[StringTable.xjd(-301226358)];
        if (context.bsaf())
        {
            // The per-sheet key joins a fixed prefix, the 1-based position padded by PadNumber to
            // width 3, and a fixed suffix. Every per-sheet key in this class uses position + 1, so
            // the keys match.
            var id = StringTable.xjd(-301226494) + CssValueFormatter.PadNumber(activeSheetPosition + 1, 3) + StringTable.xjd(-301357703);
            var idPath = (string)context.brzt[id];
            if (idPath == null)
            {
                idPath = context.bsae(id);
            }
            // Only the directory part of the active sheet's path is written here.
            htmlStreamWriter.WriteLine(StringTable.xjd(-301228320) + Path.GetDirectoryName(idPath) + StringTable.xjd(-301228331));
            if (titleStr != null)
            {
                htmlStreamWriter.WriteLine(StringTable.xjd(-301228349) + titleStr + StringTable.xjd(-301376888));
            }
            else
            {
                htmlStreamWriter.WriteLine(StringTable.xjd(-301228349) + context.bsae(StringTable.xjd(-301226358)) + StringTable.xjd(-301376888));
            }
            htmlStreamWriter.WriteLine(StringTable.xjd(-301228512) + context.bsae(StringTable.xjd(-301228424)) + StringTable.xjd(-301376888));
            htmlStreamWriter.WriteLine(StringTable.xjd(-301228435) + context.bsae(StringTable.xjd(-301228476)) + StringTable.xjd(-301376888));
        }
        else if (titleStr != null)
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301228349) + titleStr + StringTable.xjd(-301226311));
        }
        else
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301228349) + context.bsae(StringTable.xjd(-301226358)) + StringTable.xjd(-301226311));
        }
        // Both branches write the same two trailing links and differ only in the closing string.
        if (!context.bsaf())
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301228512) + context.bsae(StringTable.xjd(-301228424)) + StringTable.xjd(-301226311));
            htmlStreamWriter.WriteLine(StringTable.xjd(-301228435) + context.bsae(StringTable.xjd(-301228476)) + StringTable.xjd(-301226311));
        }
    }
    /// <summary>
    /// Does nothing unless brzr.ExportDocumentProperties is set. A property is written only when it
    /// carries a value: non-empty strings, which are HTML-escaped; counts and editing time above
    /// zero; and dates later than DateTime.MinValue.
    /// </summary>
    private void WriteDocumentProperties(HtmlDocumentWriter htmlStreamWriter)
    {
        if (!context.brzr.ExportDocumentProperties)
        {
            return;
        }
        htmlStreamWriter.WriteLine(StringTable.xjd(-301228118));
        htmlStreamWriter.WriteLine(StringTable.xjd(-301228149));
        BuiltInDocumentPropertyCollection builtInDocumentProperties = context.brzc.Worksheets.BuiltInDocumentProperties;
        string title = builtInDocumentProperties.Title;
        // The title variable is reused for each string property and for the formatted dates.
        if (title.Length > 0)
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301228043) + CssValueFormatter.EscapeHtmlText(title) + StringTable.xjd(-301228069));
        }
        title = builtInDocumentProperties.Subject;
        if (title.Length > 0)
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301228086) + CssValueFormatter.EscapeHtmlText(title) + StringTable.xjd(-301228226));
        }
        title = builtInDocumentProperties.Author;
        if (title.Length > 0)
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301228253) + CssValueFormatter.EscapeHtmlText(title) + StringTable.xjd(-301228272));
        }
        title = builtInDocumentProperties.Keywords;
        if (title.Length > 0)
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301228282) + CssValueFormatter.EscapeHtmlText(title) + StringTable.xjd(-301228183));
        }
        string cgtl = builtInDocumentProperties.cgtl();
        // cgtl() is written unless it equals one fixed table string.
        if (cgtl != StringTable.xjd(-301355666))
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301228195) + cgtl + StringTable.xjd(-301228224));
        }
        double totalEditingTime = builtInDocumentProperties.TotalEditingTime;
        if (totalEditingTime > 0.0)
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301228876) + EnumStringConverter.adaz(totalEditingTime) + StringTable.xjd(-301228898));
        }
        DateTime lastPrintedUniversalTime = builtInDocumentProperties.LastPrintedUniversalTime;
        if (lastPrintedUniversalTime > DateTime.MinValue)
        {
            // Formatting with the invariant culture keeps the date text the same whatever culture
            // the machine uses.
            title = lastPrintedUniversalTime.ToString(StringTable.xjd(-301449587), CultureInfo.InvariantCulture);
            htmlStreamWriter.WriteLine(StringTable.xjd(-301228927) + title + StringTable.xjd(-301228823));
        }
        lastPrintedUniversalTime = builtInDocumentProperties.CreatedUniversalTime;
        if (lastPrintedUniversalTime > DateTime.MinValue)
        {
            title = lastPrintedUniversalTime.ToString(StringTable.xjd(-301449587), CultureInfo.InvariantCulture);
            htmlStreamWriter.WriteLine(StringTable.xjd(-301228846) + title + StringTable.xjd(-301228858));
        }
        lastPrintedUniversalTime = builtInDocumentProperties.LastSavedUniversalTime;
        if (lastPrintedUniversalTime > DateTime.MinValue)
        {
            title = lastPrintedUniversalTime.ToString(StringTable.xjd(-301449587), CultureInfo.InvariantCulture);
            htmlStreamWriter.WriteLine(StringTable.xjd(-301229013) + title + StringTable.xjd(-301229027));
        }
        int num = builtInDocumentProperties.Pages;
        if (num > 0)
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301229056) + EnumStringConverter.adba(num) + StringTable.xjd(-301228938));
        }
        num = builtInDocumentProperties.Words;
        if (num > 0)
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301228955) + EnumStringConverter.adba(num) + StringTable.xjd(-301228981));
        }
        num = builtInDocumentProperties.Characters;
        if (num > 0)
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301228614) + EnumStringConverter.adba(num) + StringTable.xjd(-301228637));
        }
        title = builtInDocumentProperties.Category;
        if (title.Length > 0)
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301228651) + CssValueFormatter.EscapeHtmlText(title) + StringTable.xjd(-301228552));
        }
        title = builtInDocumentProperties.Manager;
        if (title.Length > 0)
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301228564) + CssValueFormatter.EscapeHtmlText(title) + StringTable.xjd(-301228592));
        }
        title = builtInDocumentProperties.Company;
        if (title.Length > 0)
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301228603) + CssValueFormatter.EscapeHtmlText(title) + StringTable.xjd(-301228759));
        }
        num = builtInDocumentProperties.Bytes;
        if (num > 0)
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301228770) + EnumStringConverter.adba(num) + StringTable.xjd(-301228788));
        }
        num = builtInDocumentProperties.Lines;
        if (num > 0)
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301228685) + EnumStringConverter.adba(num) + StringTable.xjd(-301228703));
        }
        num = builtInDocumentProperties.Paragraphs;
        if (num > 0)
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301228720) + EnumStringConverter.adba(num) + StringTable.xjd(-301231431));
        }
        num = builtInDocumentProperties.CharactersWithSpaces;
        if (num > 0)
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301231453) + EnumStringConverter.adba(num) + StringTable.xjd(-301231486));
        }
        htmlStreamWriter.WriteLine(StringTable.xjd(-301231390));
        htmlStreamWriter.WriteLine(StringTable.xjd(-301231412));
    }
    /// <summary>
    /// Writes nothing for XHTML output. When DisableDownlevelRevealedComments is off and bsaf is
    /// false, the block is wrapped in a fixed opening line and closing line.
    /// </summary>
    private void WriteFrameScript(HtmlDocumentWriter htmlStreamWriter)
    {
        if (htmlStreamWriter.IsXHtml())
        {
            return;
        }
        if (!context.brzr.DisableDownlevelRevealedComments && !context.bsaf())
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301231573));
        }
        if (!context.bsaf())
        {
            // Writes one path line for each 1-based number up to visibleSheetCount, each path
            // taken from brzt or else from bsae.
            for (int i = 1; i <= visibleSheetCount; i++)
            {
                var path = (string)context.brzt[StringTable.xjd(-301226494) + CssValueFormatter.PadNumber(i, 3) + StringTable.xjd(-301357703)];
                if (path != null)
                {
                    htmlStreamWriter.WriteLine(StringTable.xjd(-301231596) + path + StringTable.xjd(-301226311));
                }
                else
                {
                    htmlStreamWriter.WriteLine(StringTable.xjd(-301231596) + context.bsae(StringTable.xjd(-301226494) + CssValueFormatter.PadNumber(i, 3) + StringTable.xjd(-301357703)) + StringTable.xjd(-301226311));
                }
            }
            htmlStreamWriter.WriteNewLine();
            htmlStreamWriter.WriteLine(StringTable.xjd(-301231499));
        }
        htmlStreamWriter.WriteNewLine();
        if (htmlStreamWriter.IsHtml5())
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301231533));
        }
        else
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301231540));
        }
        htmlStreamWriter.WriteLine(StringTable.xjd(-301229461));
        // bsaf output gets only fixed script lines; the other branch writes the sheet count, one
        // entry per sheet and the generated script.
        if (context.bsaf())
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301231224));
            htmlStreamWriter.WriteLine(StringTable.xjd(-301231326));
            htmlStreamWriter.WriteLine(StringTable.xjd(-301231248));
            htmlStreamWriter.WriteLine(StringTable.xjd(-301231976));
            htmlStreamWriter.WriteLine(StringTable.xjd(-301231888));
            htmlStreamWriter.WriteLine(StringTable.xjd(-301232067));
            htmlStreamWriter.WriteLine(StringTable.xjd(-301232015));
        }
        else
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301232032) + EnumStringConverter.adba(visibleSheetCount) + StringTable.xjd(-301351693));
            htmlStreamWriter.WriteNewLine();
            htmlStreamWriter.WriteLine(StringTable.xjd(-301232044));
            for (int i = 0; i < context.brzg.Length; i++)
            {
                Worksheet worksheet = context.brzg[i];
                if (!worksheet.IsVisible)
                {
                    break;
                }
                // Each entry carries the sheet's 0-based array position and its attribute-encoded
                // name.
                htmlStreamWriter.WriteLine(StringTable.xjd(-301231700) + EnumStringConverter.adba(i) + StringTable.xjd(-301231725) + CssValueFormatter.EncodeAttributeValue(worksheet.Name) + StringTable.xjd(-301231735));
            }
            htmlStreamWriter.WriteNewLine();
            htmlStreamWriter.WriteNewLine();
            htmlStreamWriter.WriteNewLine();
            // activeSheetPosition is also 0-based, matching the positions in the entries above.
            ScriptWriter.achg(htmlStreamWriter, activeSheetPosition, context.brzr.IsIECompatible);
        }
        htmlStreamWriter.WriteLine(StringTable.xjd(-301231744));
        if (!context.brzr.DisableDownlevelRevealedComments && !context.bsaf())
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301231632));
        }
    }
    /// <summary>
    /// Does nothing unless brzr.ExportWorkbookProperties is set. With brzo, each sheet in the array
    /// gets an entry with a 1-based number; otherwise a single entry for firstSheet holds the sheet
    /// exporter's CSS and conditional formats.
    /// </summary>
    private void WriteWorkbookProperties(HtmlDocumentWriter innerStreamWriter)
    {
        if (!context.brzr.ExportWorkbookProperties)
        {
            return;
        }
        innerStreamWriter.WriteLine(StringTable.xjd(-301228118));
        innerStreamWriter.WriteLine(StringTable.xjd(-301231641));
        innerStreamWriter.WriteLine(StringTable.xjd(-301231666));
        if (context.brzo)
        {
            for (int i = 0; i < context.brzg.Length; i++)
            {
                Worksheet worksheet = context.brzg[i];
                WriteWorksheetEntry(innerStreamWriter, worksheet, i + 1);
            }
        }
        else
        {
            innerStreamWriter.WriteLine(StringTable.xjd(-301231830));
            innerStreamWriter.WriteLine(StringTable.xjd(-301231850) + Escape(firstSheet.Name) + StringTable.xjd(-301231749));
            sheetExporter.WriteSheetCss(innerStreamWriter);
            sheetExporter.WriteConditionalFormats(innerStreamWriter);
            innerStreamWriter.WriteLine(StringTable.xjd(-301231765));
        }
        innerStreamWriter.WriteLine(StringTable.xjd(-301231786));
        // && binds tighter than ||, so this reads brzo || ((ExportActiveWorksheetOnly || one
        // sheet) && ExportWorksheetCSSSeparately). For example, brzo false, two sheets,
        // active-only on and separate CSS on gives true.
        if (context.brzo || (context.brzr.ExportActiveWorksheetOnly || context.brzg.Length == 1) && context.brzr.ExportWorksheetCSSSeparately)
        {
            var linkPath = (string)context.brzt[StringTable.xjd(-301428144)];
            if (linkPath != null)
            {
                innerStreamWriter.WriteLine(StringTable.xjd(-301230415) + linkPath + StringTable.xjd(-301226311));
            }
            else
            {
                innerStreamWriter.WriteLine(StringTable.xjd(-301230415) + context.bsae(StringTable.xjd(-301428144)) + StringTable.xjd(-301226311));
            }
        }
        // Window settings come first, then a fixed line and then the defined names, before the
        // closing line.
        WriteWindowSettings(innerStreamWriter);
        innerStreamWriter.WriteLine(StringTable.xjd(-301230436));
        WriteDefinedNames(innerStreamWriter);
        innerStreamWriter.WriteLine(StringTable.xjd(-301231412));
    }
    /// <summary>
    /// i is the 1-based number used in the path key, so it finds the same brzt entry that the
    /// frameset and tab strip use for that position.
    /// </summary>
    private void WriteWorksheetEntry(HtmlDocumentWriter htmlStreamWriter, Worksheet worksheet, int i)
    {
        htmlStreamWriter.WriteLine(StringTable.xjd(-301231830));
        htmlStreamWriter.WriteLine(StringTable.xjd(-301231850) + Escape(worksheet.Name) + StringTable.xjd(-301231749));
        var path = (string)context.brzt[StringTable.xjd(-301226494) + CssValueFormatter.PadNumber(i, 3) + StringTable.xjd(-301357703)];
        if (path != null)
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301230342) + path + StringTable.xjd(-301226311));
        }
        else
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301230342) + context.bsae(StringTable.xjd(-301226494) + CssValueFormatter.PadNumber(i, 3) + StringTable.xjd(-301357703)) + StringTable.xjd(-301226311));
        }
        htmlStreamWriter.WriteLine(StringTable.xjd(-301231765));
    }
    /// <summary>
    /// Writes four cix* settings, the tab bar width and activeSheetPosition as integers, calling
    /// cjet() again for each value. The active value is the array position, not the workbook index.
    /// Each of the three final lines is added only when its scroll bar or the tab bar is hidden.
    /// </summary>
    private void WriteWindowSettings(HtmlDocumentWriter innerStreamWriter)
    {
        WorksheetCollection worksheets = context.brzc.Worksheets;
        innerStreamWriter.WriteLine(StringTable.xjd(-301230370) + EnumStringConverter.adba(worksheets.cjet().Settings.cixk()) + StringTable.xjd(-301230395));
        innerStreamWriter.WriteLine(StringTable.xjd(-301230547) + EnumStringConverter.adba(worksheets.cjet().Settings.cixj()) + StringTable.xjd(-301230571));
        innerStreamWriter.WriteLine(StringTable.xjd(-301230466) + EnumStringConverter.adba(worksheets.cjet().Settings.cixg()) + StringTable.xjd(-301230489));
        innerStreamWriter.WriteLine(StringTable.xjd(-301230519) + EnumStringConverter.adba(worksheets.cjet().Settings.cixi()) + StringTable.xjd(-301230158));
        innerStreamWriter.WriteLine(StringTable.xjd(-301230172));
        innerStreamWriter.WriteLine(StringTable.xjd(-301230205) + EnumStringConverter.adba(worksheets.cjet().Settings.SheetTabBarWidth) + StringTable.xjd(-301230090));
        innerStreamWriter.WriteLine(StringTable.xjd(-301230118) + EnumStringConverter.adba(activeSheetPosition) + StringTable.xjd(-301230142));
        if (!worksheets.cjet().Settings.IsHScrollBarVisible)
        {
            innerStreamWriter.WriteLine(StringTable.xjd(-301230293));
        }
        if (!worksheets.cjet().Settings.IsVScrollBarVisible)
        {
            innerStreamWriter.WriteLine(StringTable.xjd(-301230322));
        }
        if (!worksheets.cjet().Settings.ShowTabs)
        {
            innerStreamWriter.WriteLine(StringTable.xjd(-301230237));
        }
    }
    /// <summary>
    /// The first frame points at the active sheet's path, from brzt or else bsae. The second frame
    /// takes brzt's entry for another fixed key, and a null entry adds nothing to the line because
    /// string concatenation treats null as empty.
    /// </summary>
    private void WriteFrameset(HtmlDocumentWriter htmlStreamWriter)
    {
        htmlStreamWriter.WriteLine(StringTable.xjd(-301230259));
        var path = StringTable.xjd(-301226494) + CssValueFormatter.PadNumber(activeSheetPosition + 1, 3) + StringTable.xjd(-301357703);
        var linkPath = (string)context.brzt[path];
        if (linkPath != null)
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301230932) + linkPath + StringTable.xjd(-301230956));
        }
        else
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301230932) + context.bsae(path) + StringTable.xjd(-301230956));
        }
        htmlStreamWriter.WriteLine(StringTable.xjd(-301230932) + (string)context.brzt[StringTable.xjd(-301226241)] + StringTable.xjd(-301230861));
        htmlStreamWriter.WriteLine(StringTable.xjd(-301231046));
        htmlStreamWriter.WriteLine(StringTable.xjd(-301231060));
        htmlStreamWriter.WriteLine(StringTable.xjd(-301231087));
        htmlStreamWriter.WriteLine(StringTable.xjd(-301231033));
        htmlStreamWriter.WriteLine(StringTable.xjd(-301230677));
        htmlStreamWriter.WriteLine(StringTable.xjd(-301230692));
    }
    /// <summary>
    /// Links every sheet in the array, hidden ones included. The first lines point at the active
    /// sheet's bare key, which is not looked up in brzt.
    /// </summary>
    private void WriteTabStrip(HtmlDocumentWriter frameStreamWriter)
    {
        string path = StringTable.xjd(-301226494) + CssValueFormatter.PadNumber(activeSheetPosition + 1, 3) + StringTable.xjd(-301357703);
        frameStreamWriter.WriteLine(StringTable.xjd(-301230714));
        frameStreamWriter.WriteLine(StringTable.xjd(-301230607));
        frameStreamWriter.WriteLine(StringTable.xjd(-301230646) + path + StringTable.xjd(-301230838));
        frameStreamWriter.WriteLine(StringTable.xjd(-301230722));
        frameStreamWriter.WriteLine(StringTable.xjd(-301230737));
        for (int i = 0; i < context.brzg.Length; i++)
        {
            var sheet = context.brzg[i];
            var item = StringTable.xjd(-301226494) + CssValueFormatter.PadNumber(i + 1, 3) + StringTable.xjd(-301357703);
            var path2 = (string)context.brzt[item];
            // The brzt path is used only when it exists and brzr.IsFullPathLink is set; otherwise
            // the bare key is the link text.
            var text = path2 != null && context.brzr.IsFullPathLink ? path2 : item;
            // The active tab is chosen by comparing the array position with
            // activeSheetPosition.
            if (i == activeSheetPosition)
            {
                frameStreamWriter.WriteLine(StringTable.xjd(-301230764) + text + StringTable.xjd(-301208922) + Escape(sheet.Name) + StringTable.xjd(-301208938));
            }
            else
            {
                frameStreamWriter.WriteLine(StringTable.xjd(-301208840) + text + StringTable.xjd(-301208922) + Escape(sheet.Name) + StringTable.xjd(-301208938));
            }
        }
        frameStreamWriter.WriteLine(StringTable.xjd(-301230722));
        frameStreamWriter.WriteLine(StringTable.xjd(-301229181));
    }
    /// <summary>
    /// Walks the workbook's names and skips those with Internal scope. Names that bfha matches to
    /// either of two fixed strings go to WriteSpecialName with their RefersTo unchanged. Every
    /// other name needs a RefersTo of at least two characters, or nothing is written for it.
    /// </summary>
    private void WriteDefinedNames(HtmlDocumentWriter htmlStreamWriter)
    {
        foreach (Aspose.Cells.Name name in workbook.Worksheets.cjcq)
        {
            if (name.cfzs() == NameScope.Internal)
            {
                continue;
            }

            if (StringHelper.bfha(name.Text, StringTable.xjd(-301208879)) || StringHelper.bfha(name.Text, StringTable.xjd(-301208896)))
            {
                WriteSpecialName(htmlStreamWriter, name.Text, name.SheetIndex, name.RefersTo);
                continue;
            }

            string text = name.RefersTo;
            if (text != null && text.Length > 1)
            {
                // Drops the first character, so a five-character RefersTo keeps four. Text that
                // contains one fixed string, or equals another, is replaced whole by the first
                // fixed string.
                text = text.Substring(1);
                if (text.IndexOf(StringTable.xjd(-301374369)) != -1 || text.Equals(StringTable.xjd(-301464405)))
                {
                    text = StringTable.xjd(-301374369);
                }
                int num = -1;
                // SheetIndex 0 means workbook scope. Otherwise it is one more than the worksheet's
                // Index, so SheetIndex 3 matches Index 2, and num becomes that sheet's array
                // position, or stays -1 if the sheet is not exported.
                if (name.SheetIndex != 0)
                {
                    for (int i = 0; i < context.brzg.Length; i++)
                    {
                        Worksheet worksheet = context.brzg[i];
                        if (name.SheetIndex - 1 == worksheet.Index)
                        {
                            num = i;
                            break;
                        }
                    }
                    // In active-only export, names scoped to any other sheet are left out
                    // entirely.
                    if (context.brzr.ExportActiveWorksheetOnly && workbook.Worksheets.ActiveSheetIndex != name.SheetIndex - 1)
                    {
                        continue;
                    }
                }

                htmlStreamWriter.WriteLine(StringTable.xjd(-301209035));
                htmlStreamWriter.WriteLine(StringTable.xjd(-301209064) + Escape(name.Text) + StringTable.xjd(-301231749));
                if (name.cfzj())
                {
                    htmlStreamWriter.WriteLine(StringTable.xjd(-301209073));
                }
                // The position is written only when the sheet was found and the export is not
                // active-only; the formula text is written only when ExportFormula is on.
                if (num != -1 && !context.brzr.ExportActiveWorksheetOnly)
                {
                    htmlStreamWriter.WriteLine(StringTable.xjd(-301208973) + num.ToString() + StringTable.xjd(-301208988));
                }
                if (context.brzr.ExportFormula)
                {
                    htmlStreamWriter.WriteLine(StringTable.xjd(-301209010) + Escape(text) + StringTable.xjd(-301208654));
                }
                htmlStreamWriter.WriteLine(StringTable.xjd(-301208665));
            }
        }
    }
    /// <summary>
    /// Writes nothing when the formula is null, empty or equal to one fixed string. Unlike regular
    /// names, the raw sheetIndex is written without mapping to an array position, and the formula
    /// keeps its first character.
    /// </summary>
    private void WriteSpecialName(HtmlDocumentWriter htmlStreamWriter, string definedName, int sheetIndex, string formula)
    {
        if (string.IsNullOrEmpty(formula) || StringTable.xjd(-301362347) == formula)
        {
            return;
        }
        htmlStreamWriter.WriteLine(StringTable.xjd(-301209035));
        htmlStreamWriter.WriteLine(StringTable.xjd(-301209064) + Escape(definedName) + StringTable.xjd(-301231749));
        if (!context.brzr.ExportActiveWorksheetOnly)
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301208973) + sheetIndex.ToString() + StringTable.xjd(-301208988));
        }
        if (context.brzr.ExportFormula)
        {
            htmlStreamWriter.WriteLine(StringTable.xjd(-301209010) + Escape(formula) + StringTable.xjd(-301208654));
        }
        htmlStreamWriter.WriteLine(StringTable.xjd(-301208665));
    }
    /// <summary>
    /// Used for name, formula and sheet-name text; the frame script encodes sheet names with
    /// EncodeAttributeValue instead.
    /// </summary>
    private string Escape(string text)
    {
        return CssValueFormatter.EscapeHtml(text, false);
    }
}
