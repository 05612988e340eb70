/*
 * Counts the printed pages of a set of worksheets. RenderSheetSet renders each selected sheet in
 * index order and stops early when a sheet returns false. It then copies the base class's
 * emittedPages into the Counter returned by GetState. PaginateArea adds the pages one area yields:
 * the product of the row and column segments between break positions, minus trailing pages with
 * nothing to print.
 */
using Aspose.Cells.Rendering;
using System.Collections;
using System.Drawing;
namespace Aspose.Cells
{
    internal sealed class SheetPagePrinter : PrintPageRenderer
    {
        private Counter pageCounter;

        internal SheetPagePrinter(Workbook workbook, WorkbookRenderer renderer, ImageOrPrintOptions options) : base(workbook, renderer, options)
        {
            this.pageCounter = new Counter();
        }

        public override void RenderSheetSet(SheetSet sheets)
        {
            IndexList indices = sheets.GetSheetIndices(this.book.Worksheets);
            for (int i = 0; i < indices.Count(); i++)
            {
                Worksheet worksheet = this.book.Worksheets[indices[i]];
                if (!this.RenderWorksheet(worksheet))
                {
                    break;
                }
            }
            // Set after the loop, so an early stop still stores the count reached so far.
            this.pageCounter.Amount = base.emittedPages;
        }

        protected override void PaginateArea(CellArea area, bool useRepeats, int index)
        {
            PageScaling.GetPrintableArea(this.sheet, out this.printableWidth, out this.printableHeight, this.paperWidth, this.paperHeight);
            CellArea bounds = this.ResolveAreaBounds(area, useRepeats);
            PageSetup pageSetup = this.sheet.GetPageSetup();
            ArrayList rowBreaks = new ArrayList();
            ArrayList columnBreaks = new ArrayList();
            // Rectangle uses x = first column and y = first row, with inclusive bounds turned into
            // counts; rows 0..99 give a height of 100.
            Rectangle rectangle = new Rectangle(bounds.StartColumn, bounds.StartRow, bounds.EndColumn - bounds.StartColumn + 1, bounds.EndRow - bounds.StartRow + 1);
            this.CollectHorizontalBreaks(this.printableHeight, rowBreaks, rectangle);
            this.CollectVerticalBreaks(this.printableWidth, columnBreaks, rectangle);
            // Heading space is taken off only after the breaks are collected, so the breaks use
            // the full printable size.
            this.printableWidth -= (double)this.headingSize.Width * this.scaleFactors[0];
            this.printableHeight -= (double)this.headingSize.Height * this.scaleFactors[1];
            this.StoreScaleSettings();
            CellRange2 range = default(CellRange2);
            if (rowBreaks.Count > 0 && columnBreaks.Count > 0)
            {
                // n break positions bound n - 1 segments. Row breaks [0, 50, 100] and column
                // breaks [0, 10] give 2 * 1 = 2 pages.
                this.emittedPages += (rowBreaks.Count - 1) * (columnBreaks.Count - 1);
                // Without repeated titles, pages are visited from the last one back in print
                // order. Each page for which RegionNeedsPrinting returns false is taken off the
                // count, and the first one that returns true ends the method, so only trailing
                // pages are dropped.
                if (this.HasNoRepeats(useRepeats))
                {
                    // Over-then-down puts rows in the outer loop and columns in the inner one; the
                    // other order swaps them. Each page covers from one break up to one before the
                    // next.
                    if (pageSetup.Order == PrintOrderType.OverThenDown)
                    {
                        for (int i = rowBreaks.Count - 1; i > 0; i--)
                        {
                            range.LastRow = (int)rowBreaks[i] - 1;
                            range.FirstRow = (int)rowBreaks[i - 1];
                            for (int j = columnBreaks.Count - 1; j > 0; j--)
                            {
                                range.LastColumn = (int)columnBreaks[j] - 1;
                                range.FirstColumn = (int)columnBreaks[j - 1];
                                if (this.RegionNeedsPrinting(range, false, false))
                                {
                                    return;
                                }
                                this.emittedPages--;
                            }
                        }
                    }
                    else
                    {
                        for (int i = columnBreaks.Count - 1; i > 0; i--)
                        {
                            range.LastColumn = (int)columnBreaks[i] - 1;
                            range.FirstColumn = (int)columnBreaks[i - 1];
                            for (int j = rowBreaks.Count - 1; j > 0; j--)
                            {
                                range.LastRow = (int)rowBreaks[j] - 1;
                                range.FirstRow = (int)rowBreaks[j - 1];
                                if (this.RegionNeedsPrinting(range, false, false))
                                {
                                    return;
                                }
                                this.emittedPages--;
                            }
                        }
                    }
                }
                return;
            }
            // When either break list is empty, the area still counts as one page.
            this.emittedPages++;
        }

        internal Counter GetState()
        {
            return this.pageCounter;
        }
    }
}
