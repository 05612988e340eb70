/*
 * Counts print-preview pages across the output sheets and stores the total in a
 * PrintingPreviewInfo. For each sheet, GatherPrintArea derives row and column page breaks and adds
 * one page per break cell. When blank tail pages are to be skipped, it removes trailing empty
 * pages in print order.
 */
using System;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.PdfFD
{
    /// <summary>
    /// The engine of splitting excel work sheet into pages
    /// </summary>
    internal class ExcelPagePrintingPreviewSpliter : ExcelPageSpliter
    {
        /// <summary>
        /// Result holder whose PageCount is set once all sheets are split.
        /// </summary>
        PrintingPreviewInfo mPrintingPreviewInfo;

        /// <summary>
        /// Constructor
        /// </summary>
        internal ExcelPagePrintingPreviewSpliter(Workbook workbook, VisualRender visualRender, ImageOrPrintOptions option)
            : base(workbook, visualRender, option)
        {
            mPrintingPreviewInfo = new PrintingPreviewInfo();

        }

        /// <summary>
        /// Start splitting work sheets into pages
        /// </summary>
        public override void SplitToPages(SheetSet sheetSet)
        {

            // A sheet whose split returns false stops the loop, and the remaining sheets are not
            // counted.
            Aspose.Cells.Collections.IntArrayList sheetIndices = sheetSet.GetOutputSheets(workbook.Worksheets);
            for (int i = 0; i < sheetIndices.Count; i++)
            {
                if (!SplitToPages(workbook.Worksheets[sheetIndices[i]])) break;
            }
            // gatheredPageCount accumulates over every sheet handled.
            mPrintingPreviewInfo.PageCount = gatheredPageCount;
        }

        protected override void GatherPrintArea(CellArea ca, bool hasPrintArea, int pageSetupPrintAreaIndex)
        {
            PageHelper.GetPageSize(worksheet, out pageContentWidth, out pageContentHeight, pageWidthBase, pageHeightBase);
            CellArea printArea = GetAreaPrintTitleScale(ca, hasPrintArea);
            PageSetup pageSetup = worksheet.InnerPageSetup;
            System.Collections.ArrayList hPageBreaks = new System.Collections.ArrayList(); ;
            System.Collections.ArrayList vPageBreaks = new System.Collections.ArrayList(); ;
            ///<remark>The page content size must include page heading size</remark>
            System.Drawing.Rectangle pageArea = new System.Drawing.Rectangle(
                printArea.StartColumn, printArea.StartRow,
                printArea.EndColumn - printArea.StartColumn + 1,
                printArea.EndRow - printArea.StartRow + 1);
            //get page-break vertical/horizontal positions
            this.GetHPageBreaks(this.pageContentHeight, hPageBreaks, pageArea);
            // Breaks are found with the full content size; heading sizes are subtracted only
            // afterwards.
            this.GetVPageBreaks(this.pageContentWidth, vPageBreaks, pageArea); //left is not included
            //if user have specified some rows/columns to print, row/column headers
            //will be printed... so no extra GatherSize is needed
            this.pageContentWidth -= this.mDefaultHeadingsSize.Width * this.scaling[0];
            this.pageContentHeight -= this.mDefaultHeadingsSize.Height * this.scaling[1];
            // Gather Total pages and some layout info
            this.GatherSheetLayoutData();
            //determine whether last blank page must print or not
            Aspose.Cells.Converter.CellAreas area = new Aspose.Cells.Converter.CellAreas();
            // Consecutive breaks bound one band, so n breaks give n-1 bands; row breaks [0,20,40]
            // and column breaks [0,10] give 2 × 1 = 2 pages.
            if (hPageBreaks.Count > 0 && vPageBreaks.Count > 0)
            {
                gatheredPageCount += (hPageBreaks.Count - 1) * (vPageBreaks.Count - 1);
                //If page setup print area is not null, skips the empty pages.
                if (this.NeedCheckTailBlankPages(hasPrintArea))
                {

                    // Across-then-down prints the last row band last, so the scan runs from the
                    // bottom band's rightmost page backwards.
                    if (pageSetup.Order == PrintOrderType.OverThenDown)
                    {
                       for (int i = hPageBreaks.Count - 1;i >0 ; i--)
                        {
                            // A band covers rows from one break up to the row before the next
                            // break.
                            area.EndRow = (int)hPageBreaks[i] - 1;
                            area.StartRow = (int)hPageBreaks[i - 1];
                            for (int j = vPageBreaks.Count - 1; j > 0; j--)
                            {
                                area.EndColumn = (int)vPageBreaks[j] - 1;
                                area.StartColumn = (int)vPageBreaks[j - 1];
                                if (this.HasDataInPage(area, false, false))
                                {
                                    // The first page with data ends the trimming, and earlier
                                    // pages stay counted.
                                    return;
                                }
                                else
                                {
                                    // If every page is empty, all pages added for this sheet are
                                    // removed again.
                                    gatheredPageCount--;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Down-then-over prints the last column band last, so column bands form
                        // the outer loop.
                        for (int i = vPageBreaks.Count - 1; i > 0; i--)
                        {
                            area.EndColumn = (int)vPageBreaks[i] - 1;
                            area.StartColumn = (int)vPageBreaks[i - 1];
                            for (int j = hPageBreaks.Count - 1; j >0 ; j--)
                            {
                                area.EndRow = (int)hPageBreaks[j] - 1;
                                area.StartRow = (int)hPageBreaks[j - 1];
                                if (this.HasDataInPage(area, false, false))
                                {
                                    return;
                                }
                                else
                                {
                                    gatheredPageCount--;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Without breaks in both directions, the sheet counts as a single page.
                gatheredPageCount++;
            }
        }
        /// <summary>
        /// Preview info whose PageCount is valid after SplitToPages(SheetSet).
        /// </summary>
        internal PrintingPreviewInfo PrintingPreviewInfo
        {
            get { return mPrintingPreviewInfo; }
        }
    }


}
