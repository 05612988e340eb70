/*
 * Renders the left, center and right sections of a worksheet page's header or footer; the isHeader
 * flag passed at construction chooses which one. Render records the worksheet and its page setup,
 * and RenderPage picks the text set for the page. RenderSection builds a renderer and a writer for
 * each section, and all of them share one cache. Release must follow the last Render to detach the
 * current writer and renderer and to drop the painter and cache.
 */
using System.Collections;
using Aspose.Cells;

internal sealed class HeaderFooterWriter2
{
	[FieldFlag]
	private PageSetup pageSetup;

	[FieldFlag]
	private Workbook workbook;

	[FieldFlag]
	private Worksheet worksheet;

	private Hashtable cache;

	private bool isHeader;

	[FieldFlag]
	internal CellPainter Context;

	private HeaderFooterRenderer renderer;

	private HeaderFooterWriter writer;

	private double scaleX;

	private double scaleY;

	[FieldFlag]
	private ShapeVisitor visitor;

	[FieldFlag]
	private RenderOptions options;

	internal HeaderFooterWriter2(Workbook workbook, CellPainter painter, double scaleX, double scaleY, ShapeVisitor visitor, RenderOptions options, bool isHeader)
	{
		this.visitor = visitor;
		this.options = options;
		this.workbook = workbook;
		cache = new Hashtable();
		Context = painter;
		this.scaleX = scaleX;
		this.scaleY = scaleY;
		this.isHeader = isHeader;
	}

	internal void Render(Worksheet worksheet, int startIndex, int pageIndex, int pageCount, CellContext cellContext)
	{
		this.worksheet = worksheet;
		pageSetup = this.worksheet.cjaf();
		if (worksheet.Type == SheetType.Chart)
		{
			// Chart sheets read the page setup from ciyl[0] instead, replacing the value just
			// taken from cjaf().
			pageSetup = this.worksheet.ciyl[0].PageSetup;
		}
		RenderPage(startIndex, pageIndex, pageCount, cellContext);
	}

	private void RenderPage(int startIndex, int pageIndex, int pageCount, CellContext cellContext)
	{
		string leftText = string.Empty;
		string centerText = string.Empty;
		string rightText = string.Empty;
		// pageIndex is zero-based. The first-page texts apply only at index 0 and win over
		// odd/even. The even texts apply at indices 1, 3, 5 (pages 2, 4, 6). Every other page uses
		// the default set.
		if (pageSetup.IsHFDiffFirst && pageIndex + 1 == 1)
		{
			if (isHeader)
			{
				leftText = pageSetup.cgei(0);
				centerText = pageSetup.cgei(1);
				rightText = pageSetup.cgei(2);
			}
			else
			{
				leftText = pageSetup.cgex(0);
				centerText = pageSetup.cgex(1);
				rightText = pageSetup.cgex(2);
			}
		}
		else if (pageSetup.IsHFDiffOddEven && (pageIndex + 1) % 2 == 0)
		{
			if (isHeader)
			{
				leftText = pageSetup.cgev(0);
				centerText = pageSetup.cgev(1);
				rightText = pageSetup.cgev(2);
			}
			else
			{
				leftText = pageSetup.cgew(0);
				centerText = pageSetup.cgew(1);
				rightText = pageSetup.cgew(2);
			}
		}
		else if (isHeader)
		{
			leftText = pageSetup.cges(0);
			centerText = pageSetup.cges(1);
			rightText = pageSetup.cges(2);
		}
		else
		{
			leftText = pageSetup.cget(0);
			centerText = pageSetup.cget(1);
			rightText = pageSetup.cget(2);
		}
		// Null or empty sections are skipped, so a page with only a center text creates a single
		// renderer.
		if (leftText != null && leftText.Length >= 1)
		{
			RenderSection(leftText, TextAlignmentType.Left, startIndex, pageCount, cellContext);
		}
		if (centerText != null && centerText.Length >= 1)
		{
			RenderSection(centerText, TextAlignmentType.Center, startIndex, pageCount, cellContext);
		}
		if (rightText != null && rightText.Length >= 1)
		{
			RenderSection(rightText, TextAlignmentType.Right, startIndex, pageCount, cellContext);
		}
	}

	private void RenderSection(string sectionText, TextAlignmentType alignment, int startIndex, int pageCount, CellContext cellContext)
	{
		string text = sectionText;
		// Headers are anchored to the top and footers to the bottom. Each call replaces the
		// renderer and writer fields, so after RenderPage they hold the last section drawn.
		TextAlignmentType verticalAlignment = (isHeader ? TextAlignmentType.Top : TextAlignmentType.Bottom);
		renderer = new HeaderFooterRenderer(Context, cellContext, options, pageSetup, alignment, verticalAlignment, workbook, scaleX, scaleY, visitor);
		if (text != null)
		{
			writer = new HeaderFooterWriter(renderer, workbook.Worksheets[cellContext.bztv], cache, startIndex, pageCount, scaleX, scaleY);
			// A -1 result from Process aborts with an UnsupportedFeature CellsException; otherwise
			// badx() finishes the section on the renderer.
			if ((int)writer.Process(ref text) == -1)
			{
				throw new CellsException(ExceptionType.UnsupportedFeature, StringTable.xjd(-301174690));
			}
		}
		renderer.badx();
	}

	internal void Release()
	{
		if (writer != null)
		{
			writer.Detach();
			writer = null;
		}
		if (renderer != null)
		{
			renderer.baea();
			renderer = null;
		}
		Context = null;
		cache = null;
	}
}
