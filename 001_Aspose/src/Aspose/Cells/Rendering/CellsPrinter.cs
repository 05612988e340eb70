/*
 * Prints rendered worksheet pages through System.Drawing.Printing. A constructor stores the
 * printer settings, the render source, the options and a page window made of a start index and a
 * count. Print builds a PrintDocument, applies the orientation and paper size of the first page's
 * worksheet, and starts the job. The printing system then raises PrintPage once per page. Each
 * call draws the page at mCurrent, advances it and, while the window is not used up, sets up the
 * next page before asking for more.
 */
using System.Drawing.Printing;
using Aspose.Cells;
using Aspose.Cells.PdfFD;

namespace Aspose.Cells.Rendering
{
    internal class CellsPrinter
    {
        Aspose.Cells.PdfFD.VisualRender mVisualRender;
        ImageOrPrintOptions mOptions;
        PrinterSettings mPrinterSettings;

        internal CellsPrinter(string printerName, 
            string jobName, Aspose.Cells.PdfFD.VisualRender visualRender, ImageOrPrintOptions options) :
            this(GeneratePrinterSettings(printerName), jobName, visualRender, options)
        {
        }

        string mJobName=null;
        /// <summary>
        /// Index of the page to draw next; mPageIndex keeps the start so the number of pages
        /// printed can be measured.
        /// </summary>
        int mCurrent = 0;
        int mPageIndex = 0;
        int mPageCount=int.MaxValue;
        internal CellsPrinter(PrinterSettings printerSettings, string jobName,
            Aspose.Cells.PdfFD.VisualRender visualRender,ImageOrPrintOptions options)
        {
            this.mPrinterSettings = printerSettings;
            this.mVisualRender = visualRender;
            this.mOptions = options;
            this.mJobName = jobName;
            this.mCurrent = options.PageIndex;
            this.mPageIndex = options.PageIndex;
            this.mPageCount = options.PageCount;
        }

        internal CellsPrinter(string printerName, int pageIndex, int pageCount,
            Aspose.Cells.PdfFD.VisualRender visualRender, ImageOrPrintOptions options)
        {
            this.mPrinterSettings = GeneratePrinterSettings(printerName);
            this.mVisualRender = visualRender;
            mOptions = options;
            mCurrent = pageIndex;
            this.mPageIndex = pageIndex;
            this.mPageCount = pageCount;
        }

        internal void Print()
        {
            mVisualRender.doc.Visitor.IsPaintLineForSingleUnderLineFontStyle = true;
            // With no rendered pages the job is never started, so no empty document reaches the
            // printer.
            if (mVisualRender.mGarmenixExcelPageList.Count == 0)
                return;
            PrintDocument doc;
            doc = new PrintDocument();
            doc.PrinterSettings = mPrinterSettings;
            // Needs mCurrent to still hold the first page index, so it must run before printing
            // begins.
            PreparePageSetup(doc);

            if (this.mJobName != null)
            {
                doc.DocumentName = mJobName;
            }

            // Without a status dialog the job is still printed.
            if (!mOptions.PrintWithStatusDialog)
            {
                doc.PrintController = (new StandardPrintController());
            }
            doc.PrintPage += new PrintPageEventHandler(this.PrintPage);
            doc.Print();
        }

        // Prepare page setup for the next page printing
        void PreparePageSetup(PrintDocument pd)
        {
            // Zero margins with OriginAtMargins put the drawing origin at the paper's top-left
            // corner.
            pd.OriginAtMargins = true;
            pd.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);

            Worksheet worksheet = ((GarmenixExcelPage)mVisualRender.mGarmenixExcelPageList[mCurrent]).Worksheet;

            PageSettings pageSettings = pd.DefaultPageSettings;
            //set page orientation
            if (worksheet.InnerPageSetup.Orientation == PageOrientationType.Landscape)
                pageSettings.Landscape = true;
            else
                pageSettings.Landscape = false;

            //Set paper size
            int kind = (int)worksheet.InnerPageSetup.InnerPaperSize;
            // If no printer paper matches the worksheet's size kind, the printer's default paper
            // stays in place.
            foreach (PaperSize paperSize in pageSettings.PrinterSettings.PaperSizes)
            {
                if ((int)paperSize.Kind == kind)
                {
                    pageSettings.PaperSize = paperSize;
                    break;
                }
            }
        }
        void PrintPage(object sender, PrintPageEventArgs ev)
        {
            //draw for this page, if return false, it means all we draw, don't need print more
            if (mVisualRender.PrintSheet(mCurrent, mOptions, ev))
            {
                mCurrent++;
                // Example: PageIndex 2 and PageCount 3 print pages 2, 3 and 4; after page 4,
                // mCurrent is 5, 5 - 2 = 3 is not below 3, so the job ends.
                if (mCurrent - mPageIndex < mPageCount)
                {
                    ev.HasMorePages = true;
                    Worksheet worksheet = ((GarmenixExcelPage)mVisualRender.mGarmenixExcelPageList[mCurrent]).Worksheet;

                    // These settings apply to the next page, because the printing system reads
                    // them before raising PrintPage again.
                    PageSettings pageSettings = ev.PageSettings;
                    //set page orientation
                    if (worksheet.InnerPageSetup.Orientation == PageOrientationType.Landscape)
                        pageSettings.Landscape = true;
                    else
                        pageSettings.Landscape = false;
                    //Set paper size
                    int kind = (int)worksheet.InnerPageSetup.InnerPaperSize;
                    foreach (PaperSize paperSize in pageSettings.PrinterSettings.PaperSizes)
                    {
                        if ((int)paperSize.Kind == kind)
                        {
                            pageSettings.PaperSize = paperSize;
                            break;
                        }
                    }
                }
            }
        }

        static PrinterSettings GeneratePrinterSettings(string PrinterName)
        {
            PrinterSettings printerSetting = new PrinterSettings();
            printerSetting.PrinterName = PrinterName;
            // An unknown printer name makes the settings invalid, so this throws CellsException
            // before any document is built.
            if (!printerSetting.IsValid)
                throw new CellsException(ExceptionType.InvalidData, "\"" + PrinterName + "\" Printer not found!");

            return printerSetting;
        }
    }
}
