/*
 * Collects page-layout settings and writes them onto a PageSetup in ApplyTo; ResolvePaperSize,
 * when called, first picks a paper size from the stored width and height. Top and bottom margins
 * are kept as an edge plus separate margin, header and footer offsets, and ApplyTo adds each pair
 * together. Background settings end up as either an image or a colour on the ODS page background.
 */
using Aspose.Cells;

internal sealed class PageSetupOptions
{
	internal string PrintTitle;

	internal PaperSizeType PaperSize = PaperSizeType.PaperA4;

	internal double PaperWidth;

	internal double PaperHeight;

	internal PageOrientationType Orientation = PageOrientationType.Portrait;

	internal int PageSpan;

	/// <summary>
	/// Edges combine with the offsets below: by default the header margin is 0.7874 + 0.0984 =
	/// 0.8858 inch and the top margin 0.7874 + 0.2953 = 1.0827 inch.
	/// </summary>
	internal double TopEdgeInch = 0.7874;

	internal double LeftMarginInch = 0.7874;

	internal double BottomEdgeInch = 0.7874;

	internal double RightMarginInch = 0.7874;

	internal double TopOffsetInch = 0.2953;

	internal double BottomOffsetInch = 0.2953;

	internal double HeaderOffsetInch = 0.0984;

	internal double FooterOffsetInch = 0.0984;

	internal double FitTallPages;

	internal double FitWidePages;

	internal bool CenterHorizontally;

	internal bool CenterVertically;

	internal PrintOrderType PrintOrder;

	/// <summary>
	/// Written to PageSetup only when AutoFirstPageNumber is false; with the default true, the -1
	/// is never applied.
	/// </summary>
	internal int FirstPageNumber = -1;

	internal bool AutoFirstPageNumber = true;

	internal bool UseZoom = true;

	internal double Zoom = 100.0;

	internal bool PrintHeadings;

	internal bool PrintGridlines;

	internal bool PrintDraft;

	internal bool PrintComments;

	internal string BackgroundColor;

	internal string BackgroundImage;

	internal string BackgroundImageTitle;

	internal string BackgroundImageFilter;

	internal string BackgroundPosition;

	internal string BackgroundRepeat;

	public PageSetupOptions()
	{
	}

	internal void ResolvePaperSize()
	{
		// When Orientation's underlying value is 0, height is passed as the first dimension and
		// width as the second; otherwise width goes first.
		if ((int)Orientation == 0)
		{
			PaperSize = PageScaling.DetectPaperSize(PaperHeight, PaperWidth);
		}
		else
		{
			PaperSize = PageScaling.DetectPaperSize(PaperWidth, PaperHeight);
		}
	}

	internal void ApplyTo(ZipArchive archive, PageSetup pageSetup)
	{
		if (UseZoom)
		{
			// A zoom outside 10 to 400 is skipped, leaving the PageSetup value untouched; one
			// inside is truncated, so 85.7 becomes 85.
			if (Zoom >= 10.0 && Zoom <= 400.0)
			{
				pageSetup.Zoom = (int)Zoom;
			}
		}
		else
		{
			// Page counts are truncated from double, so 1.9 becomes 1.
			pageSetup.FitToPagesWide = (int)FitWidePages;
			pageSetup.FitToPagesTall = (int)FitTallPages;
		}
		pageSetup.PaperSize = PaperSize;
		pageSetup.Orientation = Orientation;
		pageSetup.Order = PrintOrder;
		pageSetup.CenterHorizontally = CenterHorizontally;
		pageSetup.CenterVertically = CenterVertically;
		pageSetup.LeftMarginInch = LeftMarginInch;
		pageSetup.RightMarginInch = RightMarginInch;
		pageSetup.HeaderMarginInch = TopEdgeInch + HeaderOffsetInch;
		pageSetup.FooterMarginInch = BottomEdgeInch + FooterOffsetInch;
		pageSetup.TopMarginInch = TopEdgeInch + TopOffsetInch;
		pageSetup.BottomMarginInch = BottomEdgeInch + BottomOffsetInch;
		pageSetup.PrintDraft = PrintDraft;
		if (!AutoFirstPageNumber)
		{
			pageSetup.FirstPageNumber = FirstPageNumber;
		}
		pageSetup.PrintComments = (PrintCommentsType)(PrintComments ? 0 : 1);
		pageSetup.PrintGridlines = PrintGridlines;
		pageSetup.PrintHeadings = PrintHeadings;
		// An image takes precedence: BackgroundColor is read only when BackgroundImage is null.
		if (BackgroundImage != null)
		{
			Aspose.Cells.Ods.OdsPageBackground background = pageSetup.ODSPageBackground;
			// A name with no matching archive entry is stored as a link instead of being loaded;
			// if it starts with the StringTable prefix, its first 8 characters are cut off first.
			if (archive.GetEntry(BackgroundImage) == null)
			{
				string link = BackgroundImage;
				if (link.StartsWith(StringTable.xjd(-301439085)))
				{
					link = link.Substring(8);
				}
				background.cgbs = link;
			}
			else
			{
				background.cgbr = DrawingImporter.bupx(archive, BackgroundImage, false);
			}
			background.cgbn = Aspose.Cells.Ods.OdsPageBackgroundType.Graphic;
			background.cgbp = ParseGraphicType(BackgroundRepeat);
			background.cgbq = ParseGraphicPosition(BackgroundPosition);
			background.cgbt = BackgroundImageTitle;
			background.cgbu = BackgroundImageFilter;
		}
		else if (BackgroundColor != null)
		{
			pageSetup.ODSPageBackground.cgbn = Aspose.Cells.Ods.OdsPageBackgroundType.Color;
			pageSetup.ODSPageBackground.cgbo = ConversionHelper.ParseColor(BackgroundColor);
		}
	}

	internal Aspose.Cells.Ods.OdsPageBackgroundGraphicType ParseGraphicType(string value)
	{
		// Null and unrecognised values both fall back to Tile.
		if (value == null)
		{
			return Aspose.Cells.Ods.OdsPageBackgroundGraphicType.Tile;
		}
		if (value == StringTable.xjd(-301321007))
		{
			return Aspose.Cells.Ods.OdsPageBackgroundGraphicType.Position;
		}
		if (value == StringTable.xjd(-301321023))
		{
			return Aspose.Cells.Ods.OdsPageBackgroundGraphicType.Area;
		}
		return Aspose.Cells.Ods.OdsPageBackgroundGraphicType.Tile;
	}

	internal Aspose.Cells.Ods.OdsPageBackgroundGraphicPositionType ParseGraphicPosition(string value)
	{
		// String == is null-safe, so a null position fails every test and falls through to
		// TopLeft.
		if (value == StringTable.xjd(-301321165))
		{
			return Aspose.Cells.Ods.OdsPageBackgroundGraphicPositionType.TopLeft;
		}
		if (value == StringTable.xjd(-301321172))
		{
			return Aspose.Cells.Ods.OdsPageBackgroundGraphicPositionType.TopCenter;
		}
		if (value == StringTable.xjd(-301321197))
		{
			return Aspose.Cells.Ods.OdsPageBackgroundGraphicPositionType.TopRight;
		}
		if (value == StringTable.xjd(-301321213))
		{
			return Aspose.Cells.Ods.OdsPageBackgroundGraphicPositionType.CenterLeft;
		}
		if (value == StringTable.xjd(-301321113))
		{
			return Aspose.Cells.Ods.OdsPageBackgroundGraphicPositionType.CenterCenter;
		}
		if (value == StringTable.xjd(-301320769))
		{
			return Aspose.Cells.Ods.OdsPageBackgroundGraphicPositionType.CenterRight;
		}
		if (value == StringTable.xjd(-301321103))
		{
			return Aspose.Cells.Ods.OdsPageBackgroundGraphicPositionType.BottomLeft;
		}
		if (value == StringTable.xjd(-301321141))
		{
			return Aspose.Cells.Ods.OdsPageBackgroundGraphicPositionType.BottomCenter;
		}
		if (value == StringTable.xjd(-301320788))
		{
			return Aspose.Cells.Ods.OdsPageBackgroundGraphicPositionType.BottomRight;
		}
		return Aspose.Cells.Ods.OdsPageBackgroundGraphicPositionType.TopLeft;
	}
}
