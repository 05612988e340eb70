/*
 * Prints rendered workbook pages through System.Drawing.Printing. The constructors fix the printer
 * settings, the first page and the page count, and a printer name is checked before use. Print
 * sets up a PrintDocument with zero margins and the orientation and paper of the first page's
 * sheet, then hooks either the caller's PrintPage handler or OnPrintPage. OnPrintPage renders the
 * page at pageIndex, advances it, and applies the next sheet's orientation and paper until the
 * count is reached. Print does not reset pageIndex, so a second call continues where the first one
 * stopped.
 */
using System.Drawing.Printing;

internal sealed class SheetPrinter
{
	private WorkbookRenderer renderer;

	private Aspose.Cells.Rendering.ImageOrPrintOptions options;

	private PrinterSettings printerSettings;

	private string documentName;

	private int pageIndex;

	private int startPageIndex;

	private int pageCount = int.MaxValue;

	internal SheetPrinter(string printerName, string documentName, WorkbookRenderer renderer, Aspose.Cells.Rendering.ImageOrPrintOptions options)
		: this(CreatePrinterSettings(printerName), documentName, renderer, options)
	{
	}

	internal SheetPrinter(PrinterSettings printerSettings, string documentName, WorkbookRenderer renderer, Aspose.Cells.Rendering.ImageOrPrintOptions options)
	{
		this.printerSettings = printerSettings;
		this.renderer = renderer;
		this.options = options;
		this.documentName = documentName;
		pageIndex = options.PageIndex;
		startPageIndex = options.PageIndex;
		pageCount = options.PageCount;
	}

	/// <summary>
	/// documentName stays null here, so Print keeps the PrintDocument's default name.
	/// </summary>
	internal SheetPrinter(string printerName, int startPage, int count, WorkbookRenderer renderer, Aspose.Cells.Rendering.ImageOrPrintOptions options)
	{
		printerSettings = CreatePrinterSettings(printerName);
		this.renderer = renderer;
		this.options = options;
		pageIndex = startPage;
		startPageIndex = startPage;
		pageCount = count;
	}

	internal void Print()
	{
		// Runs before the empty check, so it happens even when nothing is printed.
		renderer.PageWriter.awej().bsni(true);
		// With acyg empty, no PrintDocument is created and no job starts.
		if (renderer.acyg.Count == 0)
		{
			return;
		}
		PrintDocument printDocument = new PrintDocument();
		printDocument.PrinterSettings = printerSettings;
		ApplyPageSettings(printDocument);
		// A custom handler replaces OnPrintPage entirely, so pageIndex does not advance and that
		// handler must set HasMorePages itself.
		if (options.CustomPrintPageEventHandler != null)
		{
			printDocument.PrintPage += options.CustomPrintPageEventHandler;
		}
		else
		{
			printDocument.PrintPage += new PrintPageEventHandler(OnPrintPage);
		}
		// The custom QueryPageSettings handler is added alongside, not in place of, the page
		// handling above.
		if (options.CustomQueryPageSettingsEventHandler != null)
		{
			printDocument.QueryPageSettings += options.CustomQueryPageSettingsEventHandler;
		}
		if (documentName != null)
		{
			printDocument.DocumentName = documentName;
		}
		if (!options.PrintWithStatusDialog)
		{
			// StandardPrintController prints without a status dialog; otherwise the document's own
			// controller is kept.
			printDocument.PrintController = new StandardPrintController();
		}
		printDocument.Print();
	}

	private void ApplyPageSettings(PrintDocument document)
	{
		// With all margins zero, the origin at the margins is the page's top-left corner.
		document.OriginAtMargins = true;
		document.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
		Aspose.Cells.Worksheet worksheet = ((ListHelper)renderer.acyg[pageIndex]).abua;
		PageSettings defaultPageSettings = document.DefaultPageSettings;
		if (worksheet.cjaf().Orientation == Aspose.Cells.PageOrientationType.Landscape)
		{
			defaultPageSettings.Landscape = true;
		}
		else
		{
			defaultPageSettings.Landscape = false;
		}
		// cgej's value is compared as an int with each installed PaperSize.Kind, and the first
		// match wins; with no match the printer's default paper is kept.
		int paperKind = (int)worksheet.cjaf().cgej();
		foreach (PaperSize paperSize in defaultPageSettings.PrinterSettings.PaperSizes)
		{
			if ((int)paperSize.Kind == paperKind)
			{
				defaultPageSettings.PaperSize = paperSize;
				break;
			}
		}
	}

	private void OnPrintPage(object sender, PrintPageEventArgs e)
	{
		// A false result returns before HasMorePages is set, so the job ends on this page.
		if (!renderer.PrintPage(pageIndex, options, e))
		{
			return;
		}
		pageIndex++;
		// For example, startPageIndex 2 and pageCount 3 print pages 2, 3 and 4: after page 4,
		// pageIndex is 5 and 5 - 2 < 3 fails.
		if (pageIndex - startPageIndex < pageCount)
		{
			e.HasMorePages = true;
			// Applies the next sheet's orientation and paper to e.PageSettings by the same rule as
			// ApplyPageSettings.
			Aspose.Cells.Worksheet worksheet = ((ListHelper)renderer.acyg[pageIndex]).abua;
			PageSettings pageSettings = e.PageSettings;
			if (worksheet.cjaf().Orientation == Aspose.Cells.PageOrientationType.Landscape)
			{
				pageSettings.Landscape = true;
			}
			else
			{
				pageSettings.Landscape = false;
			}
			int paperKind = (int)worksheet.cjaf().cgej();
			foreach (PaperSize paperSize in pageSettings.PrinterSettings.PaperSizes)
			{
				if ((int)paperSize.Kind == paperKind)
				{
					pageSettings.PaperSize = paperSize;
					break;
				}
			}
		}
	}

	private static PrinterSettings CreatePrinterSettings(string printerName)
	{
		PrinterSettings printerSettings = new PrinterSettings
		{
			PrinterName = printerName
		};
		// An invalid name throws CellsException of type InvalidData, with the name in the message.
		if (!printerSettings.IsValid)
		{
			throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301352431) + printerName + StringTable.xjd(-301182931));
		}
		return printerSettings;
	}
}
