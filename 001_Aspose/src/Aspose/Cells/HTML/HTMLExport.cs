/*
 * Writes a workbook as HTML through an HTMLExportHelper that carries the workbook, sheet list,
 * options and stream provider, and every writer class used here shares that helper. Save first
 * settles formula results. It does this either by a full calculation or by walking each
 * worksheet's formula pool with a hyperlink-collecting visitor, and it forces the
 * significant-digit setting to 15 while it is unset. It then writes one of three layouts: a single
 * main file when there is no frameset, one combined document with per-sheet divs and inline script
 * and CSS, or separate sheet, stylesheet, tab strip and file-list outputs plus the main file. Save
 * must run before Dispose or Close, which release the helper.
 */
using System;
using System.Net;
using System.Text;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.HTML
{
    internal class HTMLExport : ICellsWriter, IDisposable
    {
        /// <summary>
        /// Holds an HtmlSaveOptions from construction until Dispose or Close clears it.
        /// </summary>
        private HtmlSaveOptions _saveOption;
        /// <summary>
        /// Shared export state handed to every per-output writer; null after Dispose or Close.
        /// </summary>
        internal HTMLExportHelper _expHelper = null;

        internal HTMLExport(Workbook book, SaveOptions option)
        {
            // When the caller passes another SaveOptions type or null, a default HTML options
            // object is created, and for non-null input the common properties are copied over, so
            // later code can rely on HTML-specific settings.
            _saveOption = option as HtmlSaveOptions;
            if (_saveOption == null)
            {
                _saveOption = new HtmlSaveOptions(SaveFormat.Html);
                if (option != null)
                    _saveOption.CopyProperties(option);
            }

            // The helper is built after the options are settled, so it sees the final
            // HtmlSaveOptions and its save file name.
            _expHelper = new HTMLExportHelper(book, _saveOption._SaveFileName, _saveOption);
        }

        public void Save(System.IO.Stream stream)
        {
            // The code treats -1 as unset and formats with 15 digits during the export; the
            // original value is put back at the end of Save.
            int originSig = _expHelper.Workbook.Settings._significantDigits;
            if (originSig == -1)
            {
                _expHelper.Workbook.Settings._significantDigits = 15;
            }

            // Taken before any calculation; the frameset branch later compares it with the current
            // sheet count.
            int oriaSindex = _expHelper.Workbook.Worksheets.Count;
            CalculationOptions calcOption = new CalculationOptions();
            // Ignoring errors keeps one failing formula from stopping the export, and the custom
            // engine routes calculation through HyperlinkCalc with the helper's hyperlink
            // collection.
            calcOption.InnerIgnoreError = true;
            calcOption.InnerCustomEngine = new HyperlinkCalc(_expHelper.HyperlinkCollectionsFromFormula);
            if (_expHelper.HtmlSaveOptions.CalculateFormula)
            {
                // The calculation chain is switched off for this one full calculation and restored
                // afterwards, leaving the workbook's own setting unchanged.
                bool oriEnableChain = _expHelper.Workbook.m_settings.InnerFormulaSettings.EnableCalculationChain;
                _expHelper.Workbook.m_settings.InnerFormulaSettings.EnableCalculationChain = false;
                _expHelper.Workbook.CalculateFormula(calcOption);
                _expHelper.Workbook.m_settings.InnerFormulaSettings.EnableCalculationChain = oriEnableChain;
            }
            else
            {
                // Without recalculation, formulas are visited rather than recursively calculated:
                // HyperlinkCalcCell gets the relation info for these options and is started for
                // cell-owned formulas, then for each sheet.
                calcOption.InnerRecursive = false;
                FormulaCalcRelInfo rela = _expHelper.Workbook.AccessCache.GetCellFormulaCalcRelInfo(calcOption);
                HyperlinkCalcCell calcCell = new HyperlinkCalcCell(_expHelper.HyperlinkCollectionsFromFormula, rela);
                calcCell.Start(FormulaOwnerType.Cell);
                // Sheets are walked from last to first, and only ordinary worksheets are visited,
                // so chart and other sheet types are skipped.
                for (int i = oriaSindex - 1; i > -1; i--)
                {
                    Worksheet sheet = _expHelper.Workbook.Worksheets[i];
                    if (sheet.Type == SheetType.Worksheet)
                    {
                        calcCell.Start(sheet);
                        sheet.Cells.FormulaPool.ProcessFormulas(calcCell);
                    }
                }
            }

            // Without a frameset, all output goes to the main file written to the caller's stream.
            if (!_expHelper.IsFrameSet)
            {
                WriteMainFile(stream);
            }
            else
            {
                if (_expHelper.HtmlSaveOptions._SaveAsSingleFile)
                {
                    WriteToOneFile(stream);
                }
                else
                {
                    // Each sheet in the helper's list gets its own output from HTMLExpWorksheet.
                    for (int i = 0; i < _expHelper._sheetList.Length; i++)
                    {
                        HTMLExpWorksheet worksheetcs = new HTMLExpWorksheet(_expHelper, i, _saveOption);
                        worksheetcs.Write(_saveOption);
                    }

                    if (_expHelper.IsFrameSet)
                    {
                        if (!_saveOption.DisableCss)
                        {
                            // The stylesheet stream is obtained and then closed through the same
                            // StreamProviderOptions object, so both calls must share it.
                            StreamProviderOptions op=new StreamProviderOptions();
                            HTMLStreamWriter writer = _expHelper.GetStylesheetcssWriter(op);
                            HTMLExpStylesheetcss cssFile = new HTMLExpStylesheetcss(_expHelper);
                            cssFile.Write(writer);
                            _expHelper._expProvider.CloseStream(op);
                        }

                        // The separate tab strip file is written only for non-HTML5 output.
                        if (!_expHelper.IsToHtml5)
                        {
                            HTMLExpTabstripFile tabFile = new HTMLExpTabstripFile(_expHelper);
                            tabFile.Write();
                        }
                    }

                    // The file list is written before the main file, which goes to the caller's
                    // stream.
                    HTMLExpFileList framesetFile = new HTMLExpFileList(_expHelper);
                    framesetFile.Write();
                    WriteMainFile(stream);

                    // If writing added sheets, the active index moves to the first added one; for
                    // example, with 3 sheets growing to 4, index 3 becomes active.
                    if (oriaSindex < _expHelper.Workbook.Worksheets.Count)
                    {
                        _expHelper.Workbook.Worksheets.ActiveSheetIndex = oriaSindex;
                    }

                    _expHelper.Workbook.Settings._significantDigits = originSig;
                }
            }

            // Restores the caller's significant-digit setting on each branch.
            _expHelper.Workbook.Settings._significantDigits = originSig;
        }

        private void WriteMainFile(System.IO.Stream stream)
        {
            // Used by both the plain and the frameset paths.
            HTMLExpMainFile expMainFilecs = new HTMLExpMainFile(_expHelper, _saveOption);
            expMainFilecs.Write(stream, _saveOption);
        }

        private void WriteToOneFile(System.IO.Stream stream)
        {
            // Builds one self-contained document: a head with meta tags and the sheet-switching
            // script, a div per exported sheet, an optional tab strip footer and an optional
            // inline style block.
            HTMLStreamWriter writer = _expHelper.GetMainFileWriter(stream);
            // Text direction for the html element comes from the workbook's first worksheet, not
            // from the active one.
            bool isFirstRightToLeft = _expHelper.Workbook.Worksheets[0].DisplayRightToLeft;
            writer.Write((_expHelper.IsToHtml5) ? "<!DOCTYPE html>" : "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
            writer.Writeln();
            writer.StartHtmlTag(isFirstRightToLeft, _expHelper.Workbook.Settings.CultureInfo.Name);
            writer.Writeln();
            writer.StartHeadTag();
            writer.WriteMetaTags(false);
            // Position of the workbook's active sheet inside the helper's sheet list; it stays 0
            // when the list does not contain that sheet.
            int activeSheet = 0;
            Worksheet sheet = _expHelper.Workbook.Worksheets[_expHelper.Workbook.Worksheets.ActiveSheetIndex];
            for (int i = 0; i < _expHelper._sheetList.Length; i++)
            {
                // The object casts force a reference comparison, so a match means the same
                // Worksheet instance.
                if ((object)_expHelper._sheetList[i] == (object)sheet)
                {
                    activeSheet = i;
                    break;
                }
            }

            WriteJsForOneFile(writer, activeSheet);
            writer.EndHeadTag();
            writer.Writeln("<body link='blue' vlink='purple' bgcolor='white'>");
            writer.Writeln("<div id='section'>");
            for (int iSh = 0; iSh < _expHelper._sheetList.Length; iSh++)
            {
                // Hidden sheets are skipped unless ExportHiddenWorksheet is set, but the loop
                // index still advances, so div ids can have gaps such as table_0 and table_2.
                if (!_expHelper.HtmlSaveOptions.ExportHiddenWorksheet && !_expHelper._sheetList[iSh].IsVisible)
                    continue;

                Worksheet excelSheet= _expHelper._sheetList[iSh];
                // The id table_N uses the list index, which is what fnSetActiveSheet in the
                // generated script looks up.
                writer.Writeln("<div id='table_" + iSh.ToString() + "'");
                
                // Only with ShowAllSheets do non-active sheets start hidden; otherwise every
                // exported sheet div is visible at once.
                if (iSh != activeSheet && _saveOption.ShowAllSheets)
                    writer.Write(" style='display:none'");

                // The sheet name is HTML-encoded because it lands inside a single-quoted
                // attribute.
                writer.Write(" sheetName='" + WebUtility.HtmlEncode(excelSheet.Name) + "'");
                writer.Write(">");
                if (_saveOption.ExportPageHeaders)
                {
                    // The header row goes before the sheet body and the footer row after it, each
                    // only when its option is set.
                    WritePageHeaderFooter(writer, excelSheet.InnerPageSetup.headerScripts, excelSheet.InnerPageSetup.HeaderMarginInch, excelSheet);
                }
                HTMLExpWorksheet worksheetcs = new HTMLExpWorksheet(_expHelper, iSh, _saveOption);
                worksheetcs.WriteBody(writer, _saveOption);
                if (_saveOption.ExportPageFooters)
                {
                    WritePageHeaderFooter(writer, excelSheet.InnerPageSetup.footerScripts, excelSheet.InnerPageSetup.FooterMarginInch, excelSheet);
                }
                
                writer.Writeln("</div>");
            }

            writer.Writeln("</div>");
            if (_saveOption.ShowAllSheets)
            {
                writer.Writeln("<div id='footer'>");
                HTMLExpTabstripFile tabFile = new HTMLExpTabstripFile(_expHelper);
                tabFile.WriteBody(writer);
                writer.Writeln("</div>");
            }

            if (!_saveOption.DisableCss)
            {
                // The inline CSS holds, in order, the general stylesheet, the div styles for this
                // layout, and any user CSS from CssStyles.
                writer.Writeln("<style>");
                writer.Writeln();
                HTMLExpStylesheetcss cssFile = new HTMLExpStylesheetcss(_expHelper);
                cssFile.Write(writer);
                cssFile.WriteDivStyle(writer);
                writer.Writeln(_expHelper.HtmlSaveOptions.CssStyles);
                writer.Writeln("</style>");
            }

            writer.Writeln("</body>");
            writer.Writeln();
        }

        /// <summary>
        /// Writes a one-row table whose height is the margin times 72, written in points; for
        /// example, 0.3 becomes 21.6pt. Each section script becomes one cell, and a null array
        /// gives an empty row.
        /// </summary>
        private void WritePageHeaderFooter(HTMLStreamWriter writer, string[]sc,double margins,Worksheet sheet)
        {
            writer.Writeln("<table>");
            writer.Write("<tr ");
            // HTML5 and XHTML output get a CSS height, other output the height attribute.
            if (writer.IsToHtml5 || writer.IsToXHtml)
            {
                writer.Write("style='height:");
                writer.Write(PalFormatter.DoubleToStrG(margins * 72d));
                writer.Write("pt'");
            }
            else
            {
                writer.Write("height = '");
                writer.Write(PalFormatter.DoubleToStrG(margins * 72d));
                writer.Write("pt'");
            }
            writer.Write(">");
            if (sc != null)
            {
                for (int j = 0; j < sc.Length; j++)
                {
                    writer.Write("<td>");
                    string headerScript = ToHeaderFooterScript(sc[j], sheet);
                    writer.Write(headerScript);
                    writer.Writeln("</td>");
                }
            }

            writer.Writeln("</tr>");
            writer.Writeln("</table>");
        }

        /// <summary>
        /// Expands header/footer codes into HTML text and returns null when the script yields no
        /// commands.
        /// </summary>
        private string ToHeaderFooterScript(String scripts, Worksheet sheet)
        {
            HeaderFooterCommand[] cs = sheet.InnerPageSetup.GetCommands(scripts);
            if (cs == null || cs.Length == 0)
            {
                return null;
            }

            StringBuilder str = new StringBuilder();
            foreach (HeaderFooterCommand c in cs)
            {
                switch (c.Type)
                {
                    // Date and time are taken at export time in the current culture's short
                    // formats.
                    case HeaderFooterCommandType.CurrentDate:
                        str.Append(DateTime.Now.ToShortDateString());
                        break;

                    case HeaderFooterCommandType.CurrentTime:
                        str.Append(DateTime.Now.ToShortTimeString());
                        break;

                    case HeaderFooterCommandType.Text:
                        bool changeFont = false;
                        // A command font becomes a font element; each colour channel is written as
                        // two lower-case hex digits, so R=255, G=0, B=16 gives #ff0010.
                        if (c.m_Font != null)
                        {
                            changeFont = true;
                            str.Append("<font style='");
                            str.Append("FONT-FAMILY: " + WebUtility.HtmlEncode(c.m_Font.Name) + ";");
                            str.Append("FONT-SIZE: " + PalFormatter.DoubleToStr(c.m_Font.DoubleSize, 2) + "pt;");
                            str.Append("COLOR: #" + c.m_Font.Color.R.ToString("x02") + c.m_Font.Color.G.ToString("x02") + c.m_Font.Color.B.ToString("x02") + ";");
                            str.Append("'>");
                        }
                        // Text is HTML-encoded whether or not it is wrapped in a font element.
                        str.Append(WebUtility.HtmlEncode(c.Text));
                        if (changeFont)
                        {
                            str.Append("</font>");
                        }
                        break;

                    case HeaderFooterCommandType.CurrentPage:
                    // HTML output has no pagination, so both the page number and the page count
                    // are written as 1.
                    case HeaderFooterCommandType.Pagecount:
                        str.Append("1");
                        break;

                    case HeaderFooterCommandType.SheetName:
                        str.Append(WebUtility.HtmlEncode(sheet.Name));
                        break;

                    case HeaderFooterCommandType.FileName:
                        // A workbook without a file name contributes nothing; FileName yields only
                        // the name part, FilePath the full stored value.
                        if (sheet.Workbook.FileName != null)
                            str.Append(WebUtility.HtmlEncode(PalPathUtil.GetFileName(sheet.Workbook.FileName)));
                        break;

                    case HeaderFooterCommandType.FilePath:
                        if (sheet.Workbook.FileName != null)
                            str.Append(WebUtility.HtmlEncode(sheet.Workbook.FileName));
                        break;
                }
            }
            return str.ToString();
        }

        /// <summary>
        /// Emits script that switches sheets by showing table_iSh and hiding the previous div;
        /// activeS seeds activeSheetIndex so it matches the div left visible.
        /// </summary>
        private void WriteJsForOneFile(HTMLStreamWriter writer,int activeS)
        {
            writer.Writeln("<script language=\"JavaScript\" type=\"text/javascript\">");
            // With IsJsBrowserCompatible, the script body is wrapped in an HTML comment.
            if(_saveOption.IsJsBrowserCompatible)
                writer.Writeln("<!--");

            writer.Writeln("var activeSheetIndex = " + activeS.ToString() + ";");
            writer.Writeln("function fnSetActiveSheet(iSh)");
            writer.Writeln("{");
            writer.Writeln("if(activeSheetIndex == iSh) return;");
            writer.Writeln("document.getElementById('table_' + iSh).style.display = \"block\";");
            writer.Writeln("document.getElementById('table_' + activeSheetIndex).style.display = \"none\";");
            writer.Writeln("activeSheetIndex = iSh;");

            // In mobile mode each switch also recolours elements with class tab by position, the
            // i-th counting as sheet i: the active one white, the others grey.
            if (_saveOption.ShowAllSheets && _saveOption.IsMobileCompatible)
            {
                writer.Writeln("var divElements = document.getElementsByClassName('tab');");
                writer.Writeln("divElements=Array.from(divElements);");
                writer.Writeln("var i=0;");
                writer.Writeln("divElements.forEach(function(div){");
                writer.Writeln(" if(i++==activeSheetIndex)");
                writer.Writeln("div.style.background = '#FFFFFF';");
                writer.Writeln("else");
                writer.Writeln(" div.style.background = '#DDDDDD';})");
            }

            writer.Writeln("}");

            if (_saveOption.ShowAllSheets&&_saveOption.IsMobileCompatible)
            {
                WriteJsForMobile(writer);
            }

            if(_saveOption.IsJsBrowserCompatible)
                writer.Writeln("//-->");
            writer.Writeln("</script>");
        }

        /// <summary>
        /// Internal static, so it can be called without an instance. It makes the .tabs container
        /// swipe-scrollable: touchstart records startX, and each touchmove cancels default
        /// scrolling and adds startX minus the current touch x to scrollLeft.
        /// </summary>
        internal static void WriteJsForMobile(HTMLStreamWriter writer)
        {
            writer.Writeln("window.addEventListener('load', function()");
            writer.Writeln("{");
            writer.Writeln("var tabsContainer = document.querySelector('.tabs');");
            writer.Writeln("tabsContainer.addEventListener('touchstart', function(event)");
            writer.Writeln("{");
            writer.Writeln("this.startX = event.touches[0].pageX;");
            writer.Writeln("this.scrollLeft = this.scrollLeft || 0;");
            writer.Writeln("});");
            writer.Writeln("tabsContainer.addEventListener('touchmove', function(event)");
            writer.Writeln("{");
            writer.Writeln("event.preventDefault();");
            writer.Writeln("var touch = event.touches[0] || event.changedTouches[0];");
            writer.Writeln("var deltaX = this.startX - touch.pageX;");
            writer.Writeln(" this.scrollLeft = this.scrollLeft + deltaX;");
            // Write rather than Writeln closes the touchmove and load handlers with no trailing
            // newline.
            writer.Write("});");
            writer.Write("});");
        }

        public void Dispose()
        {
            // The helper is disposed once; a later call finds it null and only clears the options.
            if (_expHelper != null)
            {
                _expHelper.Dispose();
                _expHelper = null;
            }

            _saveOption = null;
        }

        public void Close()
        {
            // Has the same effect as Dispose.
            if (_expHelper != null)
            {
                _expHelper.Dispose();
                _expHelper = null;
            }

            _saveOption = null;
        }
    }
}
