/*
 * Exports a workbook as HTML in one of three forms: a body only, one file holding every sheet with
 * its script and styles, or separate per-sheet output plus a stylesheet, workbook page and links.
 * The constructor settles the HtmlSaveOptions and builds the ExportContext6 that every writer
 * shares. Close prepares cell values and then picks one of the three paths from context flags.
 * Helpers turn header and footer text, header and footer pictures, and font rules into markup.
 * Dispose or Finish releases the context afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using Aspose.Cells;

internal sealed class CommentWriter : IStreamFinalizer, IDisposable, ICountable
{
    /// <summary>
    /// Shared export state handed to every sheet, CSS, body and link writer. It is null after
    /// Dispose or Finish.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ExportContext6 Context;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private HtmlSaveOptions saveOptions;

    internal CommentWriter(Workbook workbook, SaveOptions options)
    {
        // Options of another type are copied into new HTML options through cdfm; null options
        // leave the SaveFormat.Html defaults.
        saveOptions = options as HtmlSaveOptions;
        if (saveOptions == null)
        {
            saveOptions = new HtmlSaveOptions(SaveFormat.Html);
            if (options != null)
            {
                saveOptions.cdfm(options);
            }
        }
        Context = new ExportContext6(workbook, saveOptions.chpc, saveOptions, this);
    }

    public int Count()
    {
        return 16777244;
    }

    public void Close(Stream stream)
    {
        // If the workbook has no significant-digits setting, 15 digits are used for this export.
        // The setting is cleared again at the end of each export path.
        bool significantDigitsSet = Context.brzc.cirt.cixl();
        if (!significantDigitsSet)
        {
            Context.brzc.cirt.SignificantDigitsType = SignificantDigitsType.Digits15;
        }

        int count = Context.brzc.Worksheets.Count;
        CalculationOptions calcOptions = new CalculationOptions
        {
            cbjc = new ExportFontResolver(Context.brys),
        };
        // The calculation chain setting is saved, turned off only around CalculateFormula, and
        // then put back to its earlier value.
        if (Context.brzr.CalculateFormula)
        {
            bool enableCalculationChain = Context.brzc.cirt.ciuu.EnableCalculationChain;
            Context.brzc.cirt.ciuu.EnableCalculationChain = false;
            Context.brzc.CalculateFormula(calcOptions);
            Context.brzc.cirt.ciuu.EnableCalculationChain = enableCalculationChain;
        }
        else
        {
            // Without full calculation, a non-recursive evaluation engine is built and the handler
            // walks each sheet's cell store. Sheets are visited from last to first, and any sheet
            // whose Type is not SheetType.Worksheet is skipped.
            calcOptions.Recursive = false;
            EvalContext3 calcEngine = Context.brzc.cirv.auxq(calcOptions);
            HyperlinkRecordHandler handler = new HyperlinkRecordHandler(Context.brys, calcEngine);
            handler.lrt(ActionKind.Prepare);
            for (int sheetIndex = count - 1; sheetIndex > -1; sheetIndex--)
            {
                Worksheet worksheet = Context.brzc.Worksheets[sheetIndex];
                if (worksheet.Type == SheetType.Worksheet)
                {
                    handler.lrt(worksheet);
                    worksheet.Cells.cbmg.befe(handler);
                }
            }
        }

        // When brzo is false, SaveBody alone produces the output and the method returns. The
        // digits setting is still cleared if this call set it.
        if (!Context.brzo)
        {
            SaveBody(stream);
            if (!significantDigitsSet)
            {
                Context.brzc.cirt.cixh();
            }

            return;
        }

        // When cfmz is set, the single-file writer puts all sheets, the script and the styles into
        // the one stream.
        if (Context.brzr.cfmz)
        {
            SaveSingleFile(stream);
            if (!significantDigitsSet)
            {
                Context.brzc.cirt.cixh();
            }

            return;
        }

        // Otherwise every sheet in brzg gets its own HtmlSheetExporter run before the shared
        // stylesheet, workbook page, links and body are written.
        for (int i = 0; i < Context.brzg.Length; i++)
        {
            HtmlSheetExporter sheetExporter = new HtmlSheetExporter(Context, i, saveOptions);
            sheetExporter.ExportSheet(saveOptions);
        }

        if (Context.brzo)
        {
            if (!saveOptions.DisableCss)
            {
                // The stylesheet goes to a writer obtained through bsag, and brzs.CloseStream
                // closes it using the same options object.
                StreamProviderOptions streamOptions = new StreamProviderOptions();
                HtmlDocumentWriter writer = Context.bsag(streamOptions);
                CssWriter cssWriter = new CssWriter(Context);
                cssWriter.lmg(writer);
                Context.brzs.CloseStream(streamOptions);
            }

            if (!Context.bsaf())
            {
                HtmlWorkbookWriter workbookWriter = new HtmlWorkbookWriter(Context);
                workbookWriter.WriteDocument();
            }
        }

        HtmlExportLinkWriter linkWriter = new HtmlExportLinkWriter(Context);
        linkWriter.WriteHtmlLinks();
        SaveBody(stream);
        // If the export added worksheets, the count is now larger than the one read at the start,
        // and the active sheet becomes index count, the first sheet added.
        if (count < Context.brzc.Worksheets.Count)
        {
            Context.brzc.Worksheets.ActiveSheetIndex = count;
        }

        if (!significantDigitsSet)
        {
            Context.brzc.cirt.cixh();
        }
    }

    private void SaveBody(Stream stream)
    {
        HtmlBodyWriter bodyWriter = new HtmlBodyWriter(Context, saveOptions);
        bodyWriter.Save(stream, saveOptions);
    }

    /// <summary>
    /// Writes the whole document in order: opening markup, then a head whose direction comes from
    /// the first worksheet and whose culture name comes from the workbook settings. Then come the
    /// sheet script, one block per exported sheet with its header and footer, an optional workbook
    /// block, the CSS and the font rules.
    /// </summary>
    private void SaveSingleFile(Stream stream)
    {
        HtmlDocumentWriter writer = Context.bsae(stream);
        bool displayRightToLeft = Context.brzc.Worksheets[0].DisplayRightToLeft;
        writer.Write(Context.bsaf() ? StringTable.xjd(-301234901) : StringTable.xjd(-301234915));
        writer.WriteNewLine();
        writer.WriteHeader(displayRightToLeft, Context.brzc.Settings.CultureInfo.Name);
        writer.WriteNewLine();
        writer.WriteCloseBlock();
        writer.WriteGeneratorMeta(false);
        // activeIndex is the position of the workbook's active sheet inside brzg, not its workbook
        // index. If that sheet is not in brzg, activeIndex stays 0.
        int activeIndex = 0;
        Worksheet worksheet = Context.brzc.Worksheets[Context.brzc.Worksheets.ActiveSheetIndex];
        for (int i = 0; i < Context.brzg.Length; i++)
        {
            if (Context.brzg[i] == worksheet)
            {
                activeIndex = i;
                break;
            }
        }

        WriteSheetScript(writer, activeIndex);
        writer.WriteSeparator();
        writer.WriteLine(StringTable.xjd(-301215529));
        writer.WriteLine(StringTable.xjd(-301215713));
        for (int j = 0; j < Context.brzg.Length; j++)
        {
            // Hidden sheets are skipped unless ExportHiddenWorksheet is set. The line written for
            // each sheet embeds j, the brzg index, so skipped sheets leave gaps in that numbering.
            if (!Context.brzr.ExportHiddenWorksheet && !Context.brzg[j].IsVisible)
            {
                continue;
            }

            Worksheet worksheet2 = Context.brzg[j];
            writer.WriteLine(StringTable.xjd(-301215738) + j + StringTable.xjd(-301356183));
            // With ShowAllSheets, every sheet other than the active one gets an extra fragment
            // before its name.
            if (j != activeIndex && saveOptions.ShowAllSheets)
            {
                writer.Write(StringTable.xjd(-301215640));
            }

            writer.Write(StringTable.xjd(-301215660) + worksheet2.Name + StringTable.xjd(-301356183));
            writer.Write(StringTable.xjd(-301382549));
            if (saveOptions.ExportPageHeaders)
            {
                string text = BuildHeaderFooterPictures(worksheet2, true);
                if (text != null)
                {
                    writer.Write(text);
                }

                // The header section uses cgcw and the header margin; the footer section below
                // uses cgcv and the footer margin.
                WriteHeaderFooterSection(writer, worksheet2.cjaf().cgcw, worksheet2.cjaf().HeaderMarginInch, worksheet2);
            }

            HtmlSheetExporter sheetExporter = new HtmlSheetExporter(Context, j, saveOptions);
            sheetExporter.WriteSheetBody(writer, saveOptions);
            if (saveOptions.ExportPageFooters)
            {
                string text2 = BuildHeaderFooterPictures(worksheet2, false);
                if (text2 != null)
                {
                    writer.Write(text2);
                }

                WriteHeaderFooterSection(writer, worksheet2.cjaf().cgcv, worksheet2.cjaf().FooterMarginInch, worksheet2);
            }

            writer.WriteLine(StringTable.xjd(-301211322));
        }

        writer.WriteLine(StringTable.xjd(-301211322));
        // With ShowAllSheets, HtmlWorkbookWriter.WriteBody adds its markup inside a block of its
        // own, closed right after.
        if (saveOptions.ShowAllSheets)
        {
            writer.WriteLine(StringTable.xjd(-301215303));
            HtmlWorkbookWriter workbookWriter = new HtmlWorkbookWriter(Context);
            workbookWriter.WriteBody(writer);
            writer.WriteLine(StringTable.xjd(-301211322));
        }

        if (!saveOptions.DisableCss)
        {
            // The CSS consists of the output of lmg and lme followed by the CssStyles text from
            // the options context; all of it is skipped when DisableCss is set.
            writer.WriteLine(StringTable.xjd(-301229447));
            writer.WriteNewLine();
            CssWriter cssWriter = new CssWriter(Context);
            cssWriter.lmg(writer);
            cssWriter.lme(writer);
            writer.WriteLine(Context.brzr.CssStyles);
            writer.WriteLine(StringTable.xjd(-301229474));
        }

        writer.WriteLine(StringTable.xjd(-301229181));
        // Font rules are written whether or not DisableCss is set.
        WriteFontStyles(writer, Context);
        if (saveOptions.cfoz())
        {
            writer.WriteLine(StringTable.xjd(-301229447));
            Context.brzx.anyc(writer);
            writer.WriteLine(StringTable.xjd(-301229474));
        }

        writer.WriteNewLine();
    }

    /// <summary>
    /// Collects the Font values stored in brzy, skipping values of other types, and writes one rule
    /// per font inside a single block. Nothing is written when brzy is null or holds no fonts.
    /// </summary>
    internal static void WriteFontStyles(HtmlDocumentWriter writer, ExportContext6 context)
    {
        if (context.brzy != null)
        {
            List<Font> list = new List<Font>();
            foreach (int item in context.brzy.Keys)
            {
                if (context.brzy[item] is Font)
                {
                    list.Add((Font)context.brzy[item]);
                }
            }

            if (list.Count > 0)
            {
                writer.WriteLine(StringTable.xjd(-301229447));
                foreach (Font item2 in list)
                {
                    // The number in the rule name comes from bsal().apkz, keyed by the font's
                    // cfev() value, or is -1 when the key is missing. Several fonts can therefore
                    // end up with the same -1 name.
                    int value = -1;
                    if (context.bsal().apkz.ContainsKey(item2.cfev()))
                    {
                        value = (int)context.bsal().apkz[item2.cfev()];
                    }

                    writer.WriteLine(StringTable.xjd(-301356944) + context.brzr.CellCssPrefix + StringTable.xjd(-301207661) + NumberFormatter.FormatInt(value));
                    writer.WriteLine(StringTable.xjd(-301207982));
                    CssWriter.lme(writer, item2, true, context.brzr);
                    writer.Write(StringTable.xjd(-301221748));
                }

                writer.WriteLine(StringTable.xjd(-301229474));
            }
        }
    }

    private void WriteHeaderFooterSection(HtmlDocumentWriter writer, string[] sections, double margin, Worksheet sheet)
    {
        // When cfoy() is true, the div-based markup from WriteHeaderFooterDiv is written instead
        // of the markup below.
        if (saveOptions.cfoy())
        {
            WriteHeaderFooterDiv(writer, sections, margin, sheet);
            return;
        }

        writer.WriteLine(StringTable.xjd(-301215327));
        writer.Write(StringTable.xjd(-301215341));
        if (writer.IsHtml5() || writer.IsXHtml())
        {
            writer.Write(StringTable.xjd(-301215352));
            // The margin arrives in inches and is written in points at 72 per inch; a margin of
            // 0.5 becomes 36.
            writer.Write(NumberFormatter.FormatDoubleRoundTrip(margin * 72.0));
            writer.Write(StringTable.xjd(-301203808));
        }
        else
        {
            writer.Write(StringTable.xjd(-301215245));
            writer.Write(NumberFormatter.FormatDoubleRoundTrip(margin * 72.0));
            writer.Write(StringTable.xjd(-301203808));
        }

        writer.Write(StringTable.xjd(-301382549));
        // A null sections array yields an empty block. Each non-null section is wrapped in the
        // same opening and closing fragment.
        if (sections != null)
        {
            for (int j = 0; j < sections.Length; j++)
            {
                writer.Write(StringTable.xjd(-301215262));
                string value = FormatHeaderFooterText(sections[j], sheet);
                writer.Write(value);
                writer.WriteLine(StringTable.xjd(-301215262));
            }
        }

        writer.WriteLine(StringTable.xjd(-301215265));
        writer.WriteLine(StringTable.xjd(-301211401));
    }

    private void WriteHeaderFooterDiv(HtmlDocumentWriter writer, string[] sections, double margin, Worksheet sheet)
    {
        writer.WriteLine(StringTable.xjd(-301215285));
        writer.Write(StringTable.xjd(-301400282));
        if (writer.IsHtml5() || writer.IsXHtml())
        {
            writer.Write(StringTable.xjd(-301215446));
            writer.Write(NumberFormatter.FormatDoubleRoundTrip(margin * 72.0));
            writer.Write(StringTable.xjd(-301203808));
        }
        else
        {
            writer.Write(StringTable.xjd(-301215245));
            writer.Write(NumberFormatter.FormatDoubleRoundTrip(margin * 72.0));
            writer.Write(StringTable.xjd(-301203808));
            // For HTML versions other than HTML5 and XHTML, one more fragment follows the margin
            // here than in the HTML5/XHTML branch.
            writer.Write(StringTable.xjd(-301215480));
        }

        writer.Write(StringTable.xjd(-301382549));
        if (sections != null)
        {
            for (int j = 0; j < sections.Length; j++)
            {
                writer.Write(StringTable.xjd(-301215371));
                string value = FormatHeaderFooterText(sections[j], sheet);
                writer.Write(value);
                writer.WriteLine(StringTable.xjd(-301400278));
            }
        }

        writer.WriteLine(StringTable.xjd(-301211322));
        writer.WriteLine(StringTable.xjd(-301211322));
    }

    /// <summary>
    /// Builds the text of one header or footer section from its parsed commands. It returns null
    /// when the section has no commands.
    /// </summary>
    private string FormatHeaderFooterText(string section, Worksheet sheet)
    {
        HeaderFooterCommand[] commands = sheet.cjaf().GetCommands(section);
        if (commands == null || commands.Length == 0)
        {
            return null;
        }

        StringBuilder stringBuilder = new StringBuilder();
        HeaderFooterCommand[] array = commands;
        foreach (HeaderFooterCommand headerFooterCommand in array)
        {
            switch (headerFooterCommand.Type)
            {
                case HeaderFooterCommandType.CurrentDate:
                    // Date and time are taken at the moment of export and use the current
                    // culture's short formats.
                    stringBuilder.Append(DateTime.Now.ToShortDateString());
                    continue;
                case HeaderFooterCommandType.CurrentTime:
                    stringBuilder.Append(DateTime.Now.ToShortTimeString());
                    continue;
                case HeaderFooterCommandType.Text:
                    {
                        // Text that carries its own font is wrapped in markup with the font name,
                        // the size to 2 decimal digits, and the red, green and blue components,
                        // each formatted with the same format string.
                        if (headerFooterCommand.cfkt != null)
                        {
                            stringBuilder.Append(StringTable.xjd(-301215394));
                            stringBuilder.Append(StringTable.xjd(-301351793) + headerFooterCommand.cfkt.Name + StringTable.xjd(-301351693));
                            stringBuilder.Append(StringTable.xjd(-301351701) + NumberFormatter.FormatDoubleDigits(headerFooterCommand.cfkt.DoubleSize, 2) + StringTable.xjd(-301351719));
                            stringBuilder.Append(StringTable.xjd(-301351721) + headerFooterCommand.cfkt.Color.R.ToString(StringTable.xjd(-301215422)) + headerFooterCommand.cfkt.Color.G.ToString(StringTable.xjd(-301215422)) + headerFooterCommand.cfkt.Color.B.ToString(StringTable.xjd(-301215422)) + StringTable.xjd(-301351693));
                            stringBuilder.Append(StringTable.xjd(-301210612));
                        }

                        stringBuilder.Append(headerFooterCommand.Text);
                        if (headerFooterCommand.cfkt == null)
                        {
                            continue;
                        }

                        stringBuilder.Append(StringTable.xjd(-301214024));
                        continue;
                    }
                // Both the page number and the page count are written as the fixed text 1.
                case HeaderFooterCommandType.CurrentPage:
                case HeaderFooterCommandType.Pagecount:
                    stringBuilder.Append('1');
                    continue;
                case HeaderFooterCommandType.SheetName:
                    stringBuilder.Append(sheet.Name);
                    continue;
                // FileName writes only the file-name part of Workbook.FileName, and FilePath
                // writes the whole value; both add nothing when FileName is null. Any other
                // command type adds nothing.
                case HeaderFooterCommandType.FileName:
                    if (sheet.Workbook.FileName != null)
                    {
                        stringBuilder.Append(ExtensionParser.GetFileNameOf(sheet.Workbook.FileName));
                    }

                    continue;
                case HeaderFooterCommandType.FilePath:
                    if (sheet.Workbook.FileName != null)
                    {
                        stringBuilder.Append(sheet.Workbook.FileName);
                    }

                    break;
            }

            continue;
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Tries sections 0, 1 and 2 of the header or footer, and returns the wrapped markup only if at
    /// least one of them has a picture. Otherwise it returns null, and the caller writes nothing.
    /// </summary>
    private string BuildHeaderFooterPictures(Worksheet sheet, bool isHeader)
    {
        bool hasPicture = false;
        StringBuilder stringBuilder = new StringBuilder(StringTable.xjd(-301214038));
        bool found = hasPicture | AppendHeaderFooterPicture(stringBuilder, sheet.PageSetup, isHeader, 0);
        found |= AppendHeaderFooterPicture(stringBuilder, sheet.PageSetup, isHeader, 1);
        found |= AppendHeaderFooterPicture(stringBuilder, sheet.PageSetup, isHeader, 2);
        stringBuilder.Append(StringTable.xjd(-301211322));
        if (!found)
        {
            return null;
        }

        return stringBuilder.ToString();
    }

    private bool AppendHeaderFooterPicture(StringBuilder builder, PageSetup pageSetup, bool isHeader, int section)
    {
        Aspose.Cells.Drawing.Picture picture = pageSetup.GetPicture(isHeader, section);
        // A picture that is null, or whose Data is null or empty, adds nothing and reports false.
        if (picture != null && picture.Data != null && picture.Data.Length != 0)
        {
            builder.Append(StringTable.xjd(-301214070));
            builder.Append(StringTable.xjd(-301209917));
            builder.Append(picture.WidthPt);
            builder.Append(StringTable.xjd(-301214074));
            builder.Append(picture.HeightPt);
            builder.Append(StringTable.xjd(-301213973));
            // The picture bytes are embedded inline as Base64 text.
            string text = Convert.ToBase64String(picture.Data, 0, picture.Data.Length);
            Aspose.Cells.Rendering.ImageOrPrintOptions renderOptions = new Aspose.Cells.Rendering.ImageOrPrintOptions
            {
                DefaultFont = saveOptions.DefaultFontName
            };
            // SVG bytes are embedded as they are only when chbw is off, the picture type is Svg
            // and the bytes pass EndsWithSvgTag. Any other picture goes through afwb with the
            // configured image type.
            if (!saveOptions.ImageOptions.chbw && picture != null && picture.ImageType == Aspose.Cells.Drawing.ImageType.Svg &&
                ImageLoader.EndsWithSvgTag(picture.Data))
            {
                builder.Append(StringTable.xjd(-301213989));
                renderOptions.ImageType = picture.ImageType;
            }
            else
            {
                CellWriterBase.afwb(builder, renderOptions, saveOptions.ImageOptions.ImageType);
            }

            builder.Append(text);
            builder.Append('"');
            builder.Append(StringTable.xjd(-301214150));
            // Section 0 gets no extra fragment; sections 1 and 2 each add their own.
            if (section == 1)
            {
                builder.Append(StringTable.xjd(-301214184));
            }
            else if (section == 2)
            {
                builder.Append(StringTable.xjd(-301214103));
            }

            builder.Append(StringTable.xjd(-301214118));
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes the script block with activeIndex embedded in it. The mobile lines and
    /// WriteScriptBlock are added only when ShowAllSheets and IsMobileCompatible are both set.
    /// IsJsBrowserCompatible adds one extra line after the opening line and one before the closing
    /// line.
    /// </summary>
    private void WriteSheetScript(HtmlDocumentWriter writer, int activeIndex)
    {
        writer.WriteLine(StringTable.xjd(-301231540));
        if (saveOptions.IsJsBrowserCompatible)
        {
            writer.WriteLine(StringTable.xjd(-301229461));
        }

        writer.WriteLine(StringTable.xjd(-301207029) + activeIndex + StringTable.xjd(-301351693));
        writer.WriteLine(StringTable.xjd(-301235034));
        writer.WriteLine(StringTable.xjd(-301353930));
        writer.WriteLine(StringTable.xjd(-301206923));
        writer.WriteLine(StringTable.xjd(-301214128));
        writer.WriteLine(StringTable.xjd(-301213815));
        writer.WriteLine(StringTable.xjd(-301206973));
        if (saveOptions.ShowAllSheets && saveOptions.IsMobileCompatible)
        {
            writer.WriteLine(StringTable.xjd(-301206611));
            writer.WriteLine(StringTable.xjd(-301206547));
            writer.WriteLine(StringTable.xjd(-301206726));
            writer.WriteLine(StringTable.xjd(-301206741));
            writer.WriteLine(StringTable.xjd(-301206782));
            writer.WriteLine(StringTable.xjd(-301206687));
            writer.WriteLine(StringTable.xjd(-301207367));
            writer.WriteLine(StringTable.xjd(-301207370));
        }

        writer.WriteLine(StringTable.xjd(-301353898));
        if (saveOptions.ShowAllSheets && saveOptions.IsMobileCompatible)
        {
            WriteScriptBlock(writer);
        }

        if (saveOptions.IsJsBrowserCompatible)
        {
            writer.WriteLine(StringTable.xjd(-301234784));
        }

        writer.WriteLine(StringTable.xjd(-301231744));
    }

    /// <summary>
    /// Writes a fixed sequence of script lines; the last two fragments are written without a line
    /// break.
    /// </summary>
    internal static void WriteScriptBlock(HtmlDocumentWriter writer)
    {
        writer.WriteLine(StringTable.xjd(-301213890));
        writer.WriteLine(StringTable.xjd(-301353930));
        writer.WriteLine(StringTable.xjd(-301213939));
        writer.WriteLine(StringTable.xjd(-301213878));
        writer.WriteLine(StringTable.xjd(-301353930));
        writer.WriteLine(StringTable.xjd(-301214577));
        writer.WriteLine(StringTable.xjd(-301214501));
        writer.WriteLine(StringTable.xjd(-301216464));
        writer.WriteLine(StringTable.xjd(-301214667));
        writer.WriteLine(StringTable.xjd(-301353930));
        writer.WriteLine(StringTable.xjd(-301214613));
        writer.WriteLine(StringTable.xjd(-301214635));
        writer.WriteLine(StringTable.xjd(-301214314));
        writer.WriteLine(StringTable.xjd(-301214240));
        writer.Write(StringTable.xjd(-301216464));
        writer.Write(StringTable.xjd(-301216464));
    }

    /// <summary>
    /// Disposes the context and drops both references. A second call finds Context null and only
    /// clears saveOptions again, and Finish does exactly the same.
    /// </summary>
    public void Dispose()
    {
        if (Context != null)
        {
            Context.Dispose();
            Context = null;
        }

        saveOptions = null;
    }

    public void Finish()
    {
        if (Context != null)
        {
            Context.Dispose();
            Context = null;
        }

        saveOptions = null;
    }
}
