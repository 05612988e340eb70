/*
 * Builds the drawing elements for one worksheet cell's fill, borders, text, data bars and
 * overlays, using geometry and state the caller sets in the public fields (CellX, CellY,
 * CellWidth, CellHeight, Scale, CellModel, SheetCells and the visible FirstRow..LastColumn range)
 * before each call. Each kind of output has a Begin method that creates its layers, drawing
 * methods that fill them, and an End method that wraps a layer in a clipped DrawingElement and
 * passes it to ResultGroup.ahqk. So Begin must run before the matching draw and End calls, and
 * ResultGroup must already be set. Border shapes are not emitted at once: they are collected in
 * borderEntries under keys from GetBorderKey, where cells sharing an edge get the same key and one
 * entry wins, and EndBorders passes them on in sorted key order. Text goes through RenderText,
 * which prepares fonts, builds a FontScale layout, lets LayoutText compute TextBounds and
 * ShrinkScale, then applies rotation and placement transforms.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Text;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using B = Aspose.Cells;
using Aspose.Cells.Rendering;
using Aspose.Cells.Drawing;

/// <summary>
/// Paints the background, borders and text of a single cell.
/// </summary>
internal sealed class CellPainter
{
	/// <summary>
	/// Lookup keys tried in this order by DrawBars against CellModel.aoss; each matching entry can
	/// contribute one drawing group to FillLayer.
	/// </summary>
	private static string[] BarKeys = new string[3]
	{
		StringTable.xjd(-301368289),
		StringTable.xjd(-301368278),
		StringTable.xjd(-301368123)
	};
	/// <summary>
	/// Keeps the renderer for its shared tables (ItemIndex for gradient PNG bytes, acyh for
	/// brushes, acyr for per-sheet render options indexed by SheetCells.cbmq.Index) and the options
	/// consulted for border widths, anchors and the edit language.
	/// </summary>
	public CellPainter(WorkbookRenderer renderer, ImageOrPrintOptions imageOptions)
	{
		workbookRenderer = renderer;
		options = imageOptions;
	}
	/// <summary>
	/// True when any bit of TitleFlags.RowColumnTitle is set in TitleKind; RenderText uses it to
	/// choose between a row-title layer and a plain layer for a spanning cell's text.
	/// </summary>
	public bool HasTitle()
	{
		return ((uint)(TitleKind & TitleFlags.RowColumnTitle)) != 0;
	}
	/// <summary>
	/// Clears the per-cell text state so the next cell starts with no key and an unscaled
	/// ShrinkScale of 1.
	/// </summary>
	private void ResetText()
	{
		TextKey = null;
		ShrinkScale = 1f;
	}
	/// <summary>
	/// The ShrinkScale that LayoutText sets during RenderText stays in effect only until the reset
	/// that follows.
	/// </summary>
	public void DrawText(bool clip)
	{
		RenderText(clip);
		ResetText();
	}
	/// <summary>
	/// Fills bounds with the style's gradient; both colours are forced opaque, and when
	/// style.chxv.bfas() is true the background colour becomes white. Three outputs are possible: a
	/// sheared group in RotatedBorderGroup for rotated-text cells with borders, a clipped vector
	/// group, or, on the default cached path, a PNG raster shared across cells through
	/// workbookRenderer.ItemIndex.
	/// </summary>
	internal void DrawGradientFill(RectangleF bounds, FilledShape clip)
	{
		byte[] imageBytes;
		Color foreColor = Color.FromArgb(255, CellModel.CellStyle().ForegroundColor);
		Color backColor = Color.FromArgb(255, CellModel.CellStyle().BackgroundColor);
		if (CellModel.CellStyle().chxv.bfas())
		{
			backColor = Color.White;
		}
		// The stop shapes depend on both colours, bounds and the style's chzl() and chzb() values;
		// an empty list means there is nothing to draw.
		ArrayList stops = GradientConverter.BuildGradientStops(foreColor, backColor, bounds, CellModel.CellStyle().chzl(), CellModel.CellStyle().chzb());
		if (stops.Count < 1)
		{
			return;
		}
		DrawingElement group = new DrawingElement();
		// Same five-part test as DrawSolidFill and DrawPatternFill: non-zero rotation in a
		// single-cell span that has borders and a value. Such fills go to RotatedBorderGroup,
		// sheared about the cell's bottom edge, with no clip, and the method returns before the
		// FillLayer step.
		if (TextRotation != 0f && CellModel.HasBorders() && CellModel.VisibleSpan() == 1 && CellModel.RowSpan() == 1 && CellModel.HasValue())
		{
			foreach (FilledShape shape in stops)
			{
				group.ahqk(shape);
			}
			RotatedBorderGroup.ahqk(this.ApplyShear(group, CellX, CellY + CellHeight));
			return;
		}
		if (!useImageCache)
		{
			// Without a caller clip the group is clipped to bounds itself, so stop shapes reaching
			// past the cell are cut off.
			group.SetClip((clip == null) ? new FilledShape(bounds) : clip);
			foreach (FilledShape shape in stops)
			{
				group.ahqk(shape);
			}
		}
		else
		{
			// Converts bounds from 1/72-inch units to device pixels and rounds up, e.g. a 64-unit
			// width at 96 dpi gives 64*96/72 = 85.33, so 86 pixels.
			int pixelWidth = (int)Math.Ceiling(bounds.Width * UnitConverter3.GetDpi() / 72f);
			int pixelHeight = (int)Math.Ceiling(bounds.Height * UnitConverter3.GetDpi() / 72f);
			// The key includes the pixel size, so the same gradient at another size or dpi is
			// rendered and cached separately.
			string key = BuildGradientKey(foreColor, backColor, CellModel.CellStyle().chzl(), CellModel.CellStyle().chzb(), pixelWidth, pixelHeight);
			// A missing key yields null and triggers a one-time render; later cells with the same
			// key reuse the stored bytes.
			imageBytes = (byte[])workbookRenderer.ItemIndex[key];
			if (imageBytes == null)
			{
				DrawingElement imageGroup = new DrawingElement();
				// Shifts the stops so the top-left of bounds lands on the bitmap origin.
				imageGroup.SetTransform(new Matrix(1f, 0f, 0f, 1f, 0f - bounds.X, 0f - bounds.Y));
				foreach (FilledShape shape in stops)
				{
					imageGroup.ahqk(shape);
				}
				// Bitmap, Graphics and MemoryStream are each released in their own finally, so a
				// failure while rendering or encoding still disposes them.
				Bitmap bitmap = ImageFormatHelper.CreateValidatedBitmap(pixelWidth, pixelHeight, PixelFormat.Format32bppArgb);
				try
				{
					Graphics graphics = Graphics.FromImage(bitmap);
					try
					{
						graphics.PageUnit = GraphicsUnit.Pixel;
						DocumentRenderer renderer = new DocumentRenderer(null);
						renderer.way(imageGroup, graphics);
						renderer.psc();
					}
					finally
					{
						graphics?.Dispose();
					}
					MemoryStream memoryStream = new MemoryStream();
					try
					{
						bitmap.Save(memoryStream, ImageFormat.Png);
						// The PNG bytes are stored under the key, and the assignment expression's
						// value is kept in imageBytes for the request below.
						imageBytes = (byte[])(workbookRenderer.ItemIndex[key] = memoryStream.ToArray());
					}
					finally
					{
						memoryStream?.Dispose();
					}
				}
				finally
				{
					bitmap?.Dispose();
				}
			}
			// The image is placed back at bounds in sheet units, so its pixel size affects
			// resolution only, not placement.
			RenderRequest request = new RenderRequest(new PointF(bounds.X, bounds.Y), new SizeF(bounds.Width, bounds.Height), imageBytes);
			group.ahqk(request);
		}
		FillLayer.ahqk(group);
	}
	/// <summary>
	/// Joins six values, each formatted by NumberFormatter.aped, with underscores; two gradients
	/// share a cache entry only if all six parts format identically. 200 is only the initial buffer
	/// capacity.
	/// </summary>
	private static string BuildGradientKey(Color foreColor, Color backColor, B.Drawing.GradientStyleType style, int variant, int width, int height)
	{
		StringBuilder stringBuilder = new StringBuilder(200);
		stringBuilder.Append(NumberFormatter.aped(foreColor.ToArgb()));
		stringBuilder.Append('_');
		stringBuilder.Append(NumberFormatter.aped(backColor.ToArgb()));
		stringBuilder.Append('_');
		stringBuilder.Append(NumberFormatter.aped((int)style));
		stringBuilder.Append('_');
		stringBuilder.Append(NumberFormatter.aped(variant));
		stringBuilder.Append('_');
		stringBuilder.Append(NumberFormatter.aped(width));
		stringBuilder.Append('_');
		stringBuilder.Append(NumberFormatter.aped(height));
		return stringBuilder.ToString();
	}
	/// <summary>
	/// Returns one shared brush per ARGB value from workbookRenderer.acyh. The first lookup runs
	/// without the lock; on a miss it is repeated under a lock on the table, so two threads racing
	/// on the same colour store a single brush and both return that stored instance.
	/// </summary>
	private SolidBrush GetSolidBrush(Color color)
	{
		int argb = color.ToArgb();
		SolidBrush solidBrush = (SolidBrush)workbookRenderer.acyh[argb];
		if (solidBrush == null)
		{
			lock (workbookRenderer.acyh)
			{
				solidBrush = (SolidBrush)workbookRenderer.acyh[argb];
				if (solidBrush == null)
				{
					solidBrush = new SolidBrush(color);
					workbookRenderer.acyh[argb] = solidBrush;
				}
			}
		}
		return solidBrush;
	}
	/// <summary>
	/// Shears content about the horizontal line at y. angle is -TextRotation in radians and shear
	/// its cotangent; the inner shear maps (px, py) to px + shear*py, and the outer translation by
	/// -shear*y cancels that exactly at py = y. For TextRotation 45, shear is 1/tan(-45°) = -1, so
	/// a point 20 units above y moves 20 units right while points on y stay put. Callers pass the
	/// cell bottom and reach this only with a non-zero TextRotation.
	/// </summary>
	internal DrawingElement ApplyShear(DrawingElement content, float x, float y)
	{
		// A transform is created when absent so Shear has a matrix to modify; an existing
		// transform is kept and combined with the shear.
		if (content.GetTransform() == null)
		{
			content.SetTransform(new Matrix());
		}
		float angle = (float)((0.0 - TextRotation) * 0.017453292519943295);
		float shear = (float)(1.0 / Math.Tan(angle));
		content.GetTransform().Shear(shear, 0f);
		DrawingElement group = new DrawingElement();
		group.SetTransform(new Matrix(1f, 0f, 0f, 1f, (0f - shear) * y, 0f));
		group.ahqk(content);
		return group;
	}
	/// <summary>
	/// Solid fill in FillColor with alpha forced to 255. Nothing is drawn when the pattern is None
	/// (or style.chxw.bfas() is true) and all four ARGB components of FillColor are zero. The brush
	/// comes from the shared cache, so the same brush object can be on many shapes.
	/// </summary>
	internal void DrawSolidFill(FilledShape shape)
	{
		if ((CellModel.CellStyle().Pattern == B.BackgroundType.None || CellModel.CellStyle().chxw.bfas()) && FillColor.ToArgb() == 0)
		{
			return;
		}
		Color color = Color.FromArgb(255, FillColor);
		shape.qkl(this.GetSolidBrush(color));
		DrawingElement group = new DrawingElement();
		group.ahqk(shape);
		if (TextRotation != 0f && CellModel.HasBorders() && CellModel.VisibleSpan() == 1 && CellModel.RowSpan() == 1 && CellModel.HasValue())
		{
			RotatedBorderGroup.ahqk(this.ApplyShear(group, CellX, CellY + CellHeight));
		}
		else
		{
			FillLayer.ahqk(group);
		}
	}
	/// <summary>
	/// Hatched fill from the style's pattern and colours; a null shape is replaced by a rectangle
	/// of bounds, so a passed shape acts as the fill region itself.
	/// </summary>
	internal void DrawPatternFill(RectangleF bounds, FilledShape shape)
	{
		if (shape == null)
		{
			shape = FilledShape.qks(bounds);
		}
		HatchStyle hatchStyle = SheetRenderUtils.ToHatchStyle(CellModel.CellStyle().Pattern);
		Color foreColor = Color.FromArgb(255, CellModel.CellStyle().ForegroundColor);
		Color backColor = Color.FromArgb(255, CellModel.CellStyle().BackgroundColor);
		if (CellModel.CellStyle().chxv.bfas())
		{
			backColor = Color.White;
		}
		HatchBrushWrapper hatchBrush = new HatchBrushWrapper(hatchStyle, foreColor, backColor);
		// The hatch brush is scaled by renderOptions.akdr() of this sheet's entry in
		// workbookRenderer.acyr, the same factor RenderText passes to the text layout.
		RenderOptions renderOptions = (RenderOptions)workbookRenderer.acyr[SheetCells.cbmq.Index];
		hatchBrush.SetScale(renderOptions.akdr());
		shape.qkl(hatchBrush);
		DrawingElement group = new DrawingElement();
		group.ahqk(shape);
		if (TextRotation != 0f && CellModel.HasBorders() && CellModel.VisibleSpan() == 1 && CellModel.RowSpan() == 1 && CellModel.HasValue())
		{
			RotatedBorderGroup.ahqk(this.ApplyShear(group, CellX, CellY + CellHeight));
		}
		else
		{
			FillLayer.ahqk(group);
		}
	}
	/// <summary>
	/// ContentLayer is handed on after GridLayer and FillLayer in EndBackground.
	/// </summary>
	internal void AddContent(IDrawable2 item)
	{
		ContentLayer.ahqk(item);
	}
	internal void DrawBackground()
	{
		DrawBackground(null);
	}
	/// <summary>
	/// Chooses the fill region and kind. In black-and-white mode nothing is drawn, not even the
	/// gridline mask. Gradient styles go to DrawGradientFill, Pattern values other than 0 and Solid
	/// to DrawPatternFill, the rest to DrawSolidFill; a non-null clip is only the clip for
	/// gradients but becomes the filled shape itself for pattern and solid fills.
	/// </summary>
	internal void DrawBackground(FilledShape clip)
	{
		if (BlackAndWhite)
		{
			return;
		}
		DrawGridlineMask();
		RectangleF bounds;
		// Level-flagged cells and single-cell spans fill their own box; any other span fills a box
		// one column wide, using FirstColumn's width.
		if (CellModel.IsLevelFlagged() || (CellModel.RowSpan() == 1 && CellModel.VisibleSpan() == 1))
		{
			bounds = new RectangleF(CellX, CellY, CellWidth, CellHeight);
		}
		else
		{
			float width = (float)(SheetRenderUtils.GetColumnWidth(SheetCells, CellModel.FirstColumn()) * Scale[0]);
			float x = CellX;
			// CellX is taken as the left of column EndColumn() (clamped to 0). Left-to-right, the
			// widths of the columns from there up to FirstColumn-1 are added, e.g. EndColumn 2,
			// FirstColumn 4, columns 2 and 3 each 50 wide, Scale[0] 1: x = CellX + 100.
			// Right-to-left, the widths of FirstColumn+1..LastColumn are added instead.
			if (CellModel.VisibleSpan() > 1)
			{
				int startColumn = CellModel.EndColumn();
				if (startColumn < 0)
				{
					startColumn = 0;
				}
				if (!SheetCells.cbmq.DisplayRightToLeft)
				{
					if (startColumn < CellModel.FirstColumn())
					{
						x += (float)(SheetRenderUtils.GetColumnWidthBetween(SheetCells, startColumn, CellModel.FirstColumn() - 1) * Scale[0]);
					}
				}
				else if (CellModel.LastColumn() > CellModel.FirstColumn())
				{
					x += (float)(SheetRenderUtils.GetColumnWidthBetween(SheetCells, CellModel.FirstColumn() + 1, CellModel.LastColumn()) * Scale[0]);
				}
			}
			bounds = new RectangleF(x, CellY, width, CellHeight);
		}
		if (CellModel.CellStyle().IsGradient)
		{
			this.DrawGradientFill(bounds, clip);
		}
		else if (CellModel.CellStyle().Pattern != 0 && CellModel.CellStyle().Pattern != B.BackgroundType.Solid)
		{
			this.DrawPatternFill(bounds, clip);
		}
		else
		{
			this.DrawSolidFill((clip != null) ? clip : FilledShape.qks(bounds));
		}
	}
	/// <summary>
	/// When gridlines are printed and the cell is level-flagged or spans more than one row or
	/// column, paints an opaque white rectangle into GridLayer inset by half of Scale[0] on every
	/// side. With CellX 10, CellWidth 100 and Scale[0] 1 it covers x 10.5 to 109.5, leaving a
	/// half-unit strip at each edge uncovered. Scale[0] is used for the vertical inset too.
	/// </summary>
	internal void DrawGridlineMask()
	{
		if (SheetCells.cbmq.cjaf().PrintGridlines && (CellModel.IsLevelFlagged() || CellModel.RowSpan() != 1 || CellModel.VisibleSpan() != 1))
		{
			FilledShape shape = FilledShape.qks(new RectangleF(CellX + 0.5f * (float)Scale[0], CellY + 0.5f * (float)Scale[0], CellWidth - (float)Scale[0], CellHeight - (float)Scale[0]));
			Color solid = Color.FromArgb(255, Color.White);
			shape.qkl(this.GetSolidBrush(solid));
			DrawingElement group = new DrawingElement();
			group.ahqk(shape);
			GridLayer.ahqk(group);
		}
	}
	/// <summary>
	/// TextLayer must exist before DrawText, since RenderText passes its final group to
	/// TextLayer.ahqk.
	/// </summary>
	internal void BeginText()
	{
		TextLayer = new DrawingElement();
	}
	/// <summary>
	/// Fresh layers for one background pass; EndBackground passes them on in the order grid, fill,
	/// content.
	/// </summary>
	internal void BeginBackground()
	{
		GridLayer = new DrawingElement();
		FillLayer = new DrawingElement();
		FillLayer.SetFlag(true);
		ContentLayer = new DrawingElement();
	}
	/// <summary>
	/// Replaces borderEntries, dropping entries from any earlier pass; every DrawBorders call until
	/// EndBorders shares this table, which is how neighbouring cells contend for shared edge keys.
	/// </summary>
	internal void BeginBorders()
	{
		ClipGroup = new DrawingElement();
		RotatedBorderGroup = new DrawingElement();
		borderEntries = new Hashtable();
	}
	internal void EndBorders(bool resolveJoins)
	{
		this.EndBorders(resolveJoins, null);
	}
	/// <summary>
	/// Emits the collected borders. RotatedBorderGroup is passed to ClipGroup.ahqk first; then, if
	/// resolveJoins, an aux built over borderEntries with the visible range and sheet direction
	/// runs wkp. Entries follow in ascending key order, so diagonals (negative keys) come before
	/// edges and edges go row by row. Placeholder (EmptyBorder) and style-less entries are skipped,
	/// and the table is cleared at the end.
	/// </summary>
	internal void EndBorders(bool resolveJoins, FilledShape clip)
	{
		ClipGroup.ahqk(RotatedBorderGroup);
		if (resolveJoins)
		{
			aux resolver = new aux(borderEntries, FirstRow, LastRow, FirstColumn, LastColumn, SheetCells.cbmq.DisplayRightToLeft);
			resolver.wkp();
		}
		ArrayList keys = new ArrayList(borderEntries.Keys);
		// Hashtable enumeration order is unspecified; sorting makes the emission order depend only
		// on the keys.
		keys.Sort();
		foreach (long key in keys)
		{
			BorderEntry entry = (BorderEntry)borderEntries[key];
			if (entry != null && entry.GetStyle() != null && entry.GetStyle() != EmptyBorder)
			{
				ClipGroup.ahqk(entry.GetStyle());
			}
		}
		DrawingElement group = new DrawingElement();
		group.SetClip(clip);
		group.ahqk(ClipGroup);
		// The border anchor is set only when options.chcu is on and ClipGroup.ahql() reports more
		// than one item or RotatedBorderGroup.ahql() reports any.
		if (options.chcu && (ClipGroup.ahql().Count > 1 || RotatedBorderGroup.ahql().Count > 0))
		{
			group.SetAnchor(new LineStyle2(LineCapKind.Border, SheetCells.cbmq.Index));
		}
		ResultGroup.ahqk(group);
		borderEntries.Clear();
	}
	internal void EndBackground(FilledShape clip)
	{
		this.EndBackground(clip, false);
	}
	/// <summary>
	/// Wraps the three background layers in one clipped group. When untagged is true no fill anchor
	/// is added even with options.chcu on; otherwise the anchor appears only when FillLayer.ahql()
	/// reports items.
	/// </summary>
	internal void EndBackground(FilledShape clip, bool untagged)
	{
		DrawingElement group = new DrawingElement();
		group.SetClip(clip);
		group.ahqk(GridLayer);
		group.ahqk(FillLayer);
		group.ahqk(ContentLayer);
		if (options.chcu && !untagged && FillLayer.ahql().Count > 0)
		{
			group.SetAnchor(new LineStyle2(LineCapKind.Fill, SheetCells.cbmq.Index));
		}
		ResultGroup.ahqk(group);
	}
	internal void EndText()
	{
		EndText(null);
	}
	/// <summary>
	/// TextLayer must have been created by BeginText; a null clip is passed straight to SetClip.
	/// </summary>
	internal void EndText(FilledShape clip)
	{
		DrawingElement group = new DrawingElement();
		group.SetClip(clip);
		group.ahqk(TextLayer);
		ResultGroup.ahqk(group);
	}
	/// <summary>
	/// Draws the cell's diagonal borders first, then walks every row and column of its span that
	/// lies within the visible LastRow/LastColumn limit. For each grid cell it builds a
	/// BorderCollection with the edges that belong to the span's outline, records EmptyBorder
	/// placeholders on interior edges, and builds lines either only at the span's top-left cell or,
	/// for level-flagged cells, at every cell. firstRowHeight, when not -1, overrides the first
	/// row's height before scaling.
	/// </summary>
	internal void DrawBorders(float firstRowHeight)
	{
		// Diagonal specs are built only when CellModel.aost or CellModel.bottomBorder has a
		// non-zero LineStyle; a spanning cell that is not level-flagged draws its diagonals across
		// the first row's height and first column's width only.
		if ((CellModel.aost != null && CellModel.aost.LineStyle != 0) || (CellModel.bottomBorder != null && CellModel.bottomBorder.LineStyle != 0))
		{
			BuildDiagonalBorderSpecs(CellModel.CellStyle().Borders);
			float width = CellWidth;
			float height = CellHeight;
			if (!CellModel.IsLevelFlagged())
			{
				if (CellModel.RowSpan() > 1)
				{
					height = (float)(SheetRenderUtils.GetRowHeight(SheetCells, CellModel.FirstRow()) * Scale[1]);
				}
				if (CellModel.VisibleSpan() > 1)
				{
					width = (float)(SheetRenderUtils.GetColumnWidth(SheetCells, CellModel.FirstColumn()) * Scale[0]);
				}
			}
			this.DrawBorderSpecs(BorderSpecs, CellModel.FirstRow(), CellModel.FirstColumn(), CellX, CellY, width, height);
		}
		// EndColumn() is clamped to 0 and used as the first column of the walk; columnLeft starts
		// at CellX for that column.
		int startColumn = CellModel.EndColumn();
		if (startColumn < 0)
		{
			startColumn = 0;
		}
		long key = 0L;
		// True only when both merge flags are set in aots; interior edges are then also judged
		// against the RichText() values auaa, auab, auac and auad rather than only against the
		// walk's own first and last row and column.
		bool inMergedArea = (CellModel.aots & (cox.MergedRows | cox.MergedColumns)) == (cox.MergedRows | cox.MergedColumns);
		float rowTop = CellY;
		for (int row = CellModel.FirstRow(); row < CellModel.FirstRow() + CellModel.RowSpan() && row <= LastRow; row++)
		{
			float rowHeight;
			// -1 is the 'no override' value. E.g. firstRowHeight 15 with Scale[1] 2 makes the
			// first row 30 units high; later rows use the sheet's row heights.
			if (row == CellModel.FirstRow() && !(firstRowHeight == -1f))
			{
				rowHeight = (float)(firstRowHeight * Scale[1]);
			}
			else
			{
				rowHeight = (float)(SheetRenderUtils.GetRowHeight(SheetCells, row) * Scale[1]);
			}
			float columnLeft = CellX;
			for (int column = startColumn; column < startColumn + CellModel.VisibleSpan() && column <= LastColumn; column++)
			{
				float columnWidth;
				// A single column uses CellWidth as given, which can differ from the sheet's
				// column width.
				if (CellModel.VisibleSpan() == 1)
				{
					columnWidth = CellWidth;
				}
				else
				{
					columnWidth = (float)(SheetRenderUtils.GetColumnWidth(SheetCells, column) * Scale[0]);
				}
				// Starts from an empty collection on a new style from SheetCells.cbnq(); only the
				// edges copied in below take effect.
				Aspose.Cells.BorderCollection borderCollection = new B.BorderCollection(new B.Style(SheetCells.cbnq()));
				if (CellModel.IsLevelFlagged())
				{
					// Enabled level-flagged cells take all edges from the sheet style at (row,
					// column). Otherwise top and left come from CellStyle() only where row equals
					// RichText().auaa and column equals auab, and right and bottom from aoto only
					// where column equals auad and row equals auac.
					if (CellModel.isEnabled)
					{
						B.Style cellStyle = SheetCells.cbnb(row, column, false);
						if (cellStyle != null && cellStyle.chyu() != null)
						{
							borderCollection.cbil(cellStyle.Borders, null);
						}
					}
					else
					{
						if (CellModel.CellStyle() != null && CellModel.CellStyle().chyu() != null)
						{
							Aspose.Cells.BorderCollection borders = CellModel.CellStyle().Borders;
							if (row == CellModel.RichText().auaa)
							{
								borderCollection[B.BorderType.TopBorder].Color = borders[B.BorderType.TopBorder].Color;
								borderCollection[B.BorderType.TopBorder].LineStyle = borders[B.BorderType.TopBorder].LineStyle;
							}
							if (column == CellModel.RichText().auab)
							{
								borderCollection[B.BorderType.LeftBorder].Color = borders[B.BorderType.LeftBorder].Color;
								borderCollection[B.BorderType.LeftBorder].LineStyle = borders[B.BorderType.LeftBorder].LineStyle;
							}
						}
						if (CellModel.aoto != null && CellModel.aoto.chyu() != null)
						{
							Aspose.Cells.BorderCollection borders2 = CellModel.aoto.Borders;
							if (column == CellModel.RichText().auad)
							{
								borderCollection[B.BorderType.RightBorder].Color = borders2[B.BorderType.RightBorder].Color;
								borderCollection[B.BorderType.RightBorder].LineStyle = borders2[B.BorderType.RightBorder].LineStyle;
							}
							if (row == CellModel.RichText().auac)
							{
								borderCollection[B.BorderType.BottomBorder].Color = borders2[B.BorderType.BottomBorder].Color;
								borderCollection[B.BorderType.BottomBorder].LineStyle = borders2[B.BorderType.BottomBorder].LineStyle;
							}
						}
					}
				}
				else if (row == CellModel.FirstRow() && column == CellModel.FirstColumn() && CellModel.CellStyle() != null && CellModel.CellStyle().chyu() != null)
				{
					// A non-level span copies the cell style's borders only into its top-left
					// cell; every other cell of the walk keeps the empty collection.
					borderCollection.cbil(CellModel.CellStyle().Borders, null);
				}
				// Interior vertical edges of a multi-column walk get placeholders and are cleared
				// in the collection. E.g. VisibleSpan 3 from column 5: column 5 keeps its left
				// edge, column 7 its right, and the 5|6 and 6|7 edges are blocked. Since the left
				// of column c and the right of column c-1 share a key, blocking either side blocks
				// the shared edge, and RegisterBorder will not replace a placeholder.
				if (CellModel.VisibleSpan() > 1 || inMergedArea)
				{
					if (column != startColumn || (inMergedArea && column != CellModel.RichText().auab))
					{
						key = GetBorderKey(row, column, B.BorderType.LeftBorder);
						borderEntries[key] = new BorderEntry(EmptyBorder, B.CellBorderType.None, Color.Empty);
						borderCollection[B.BorderType.LeftBorder].LineStyle = B.CellBorderType.None;
					}
					if (column != startColumn + CellModel.VisibleSpan() - 1 || (inMergedArea && column != CellModel.RichText().auad))
					{
						key = GetBorderKey(row, column, B.BorderType.RightBorder);
						borderEntries[key] = new BorderEntry(EmptyBorder, B.CellBorderType.None, Color.Empty);
						borderCollection[B.BorderType.RightBorder].LineStyle = B.CellBorderType.None;
					}
				}
				// Same rule for horizontal edges: only the walk's first row keeps its top and its
				// last row its bottom, with the merged-area bounds also applied when inMergedArea
				// is true.
				if (CellModel.RowSpan() > 1 || inMergedArea)
				{
					if (row != CellModel.FirstRow() || (inMergedArea && row != CellModel.RichText().auaa))
					{
						key = GetBorderKey(row, column, B.BorderType.TopBorder);
						borderEntries[key] = new BorderEntry(EmptyBorder, B.CellBorderType.None, Color.Empty);
						borderCollection[B.BorderType.TopBorder].LineStyle = B.CellBorderType.None;
					}
					if (row != CellModel.FirstRow() + CellModel.RowSpan() - 1 || (inMergedArea && row != CellModel.RichText().auac))
					{
						key = GetBorderKey(row, column, B.BorderType.BottomBorder);
						borderEntries[key] = new BorderEntry(EmptyBorder, B.CellBorderType.None, Color.Empty);
						borderCollection[B.BorderType.BottomBorder].LineStyle = B.CellBorderType.None;
					}
				}
				// Lines are built once per span, at its top-left cell with that cell's own row
				// height and column width, unless the cell is level-flagged, when every visited
				// cell builds its own edges.
				if ((row == CellModel.FirstRow() && column == CellModel.FirstColumn()) || CellModel.IsLevelFlagged())
				{
					this.BuildBorderSpecs(borderCollection);
					// Right-to-left columns run leftwards from CellX, so the box is placed at
					// columnLeft + CellWidth - columnWidth; for a single column that is CellX
					// itself.
					if (SheetCells.cbmq.DisplayRightToLeft)
					{
						this.DrawBorderSpecs(BorderSpecs, row, column, columnLeft + CellWidth - columnWidth, rowTop, columnWidth, rowHeight);
					}
					else
					{
						this.DrawBorderSpecs(BorderSpecs, row, column, columnLeft, rowTop, columnWidth, rowHeight);
					}
				}
				// columnLeft moves one column per step, towards smaller x in right-to-left sheets.
				if (SheetCells.cbmq.DisplayRightToLeft)
				{
					columnLeft -= columnWidth;
				}
				else
				{
					columnLeft += columnWidth;
				}
			}
			rowTop += rowHeight;
		}
	}
	/// <summary>
	/// Width of a border line before scaling. A non-negative custom width from options wins
	/// outright. Otherwise the base is 2, or 2*72/dpi when OnlyArea is set (1.5 at 96 dpi),
	/// multiplied by 0.5 for Thin, Double and the plain dash and dot styles, 1.5 for Thick and 0.25
	/// for Hair; Medium and the other medium and slanted styles keep the base. Without OnlyArea:
	/// Thin 1, Thick 3, Hair 0.5.
	/// </summary>
	internal static float GetBorderWidth(B.CellBorderType borderType, ImageOrPrintOptions imageOptions)
	{
		float cellBorderWidth = imageOptions.CustomRenderSettings.GetCellBorderWidth(borderType);
		if (cellBorderWidth >= 0f)
		{
			return cellBorderWidth;
		}
		float width = 2f;
		if (imageOptions.OnlyArea)
		{
			width = width * 72f / UnitConverter3.GetDpi();
		}
		switch (borderType)
		{
		case B.CellBorderType.Double:
			width *= 0.5f;
			break;
		case B.CellBorderType.Thick:
			width *= 1.5f;
			break;
		case B.CellBorderType.Thin:
			width *= 0.5f;
			break;
		case B.CellBorderType.DashDot:
			width *= 0.5f;
			break;
		case B.CellBorderType.DashDotDot:
			width *= 0.5f;
			break;
		case B.CellBorderType.Dashed:
			width *= 0.5f;
			break;
		case B.CellBorderType.Dotted:
			width *= 0.5f;
			break;
		case B.CellBorderType.Hair:
			width *= 0.25f;
			break;
		case B.CellBorderType.MediumDashDotDot:
			break;
		case B.CellBorderType.SlantedDashDot:
			break;
		}
		return width;
	}
	/// <summary>
	/// Stores a three-item spec [scaled width, colour, line style] at slot index; DrawBorderLine
	/// reads the items back by position. The width is scaled by Scale[1] for vertical and
	/// horizontal edges alike.
	/// </summary>
	private void AddBorderSpec(Aspose.Cells.Border border, int index)
	{
		float width = GetBorderWidth(border.LineStyle, options);
		ArrayList value = new ArrayList(3)
		{
			(float)(width * Scale[1]),
			this.GetBorderColor(border),
			border.LineStyle
		};
		BorderSpecs[index] = value;
	}
	/// <summary>
	/// Colour with alpha forced opaque; when border.cbia.bfas() is true the sheet's GridlineColor
	/// is used instead of the border's own colour.
	/// </summary>
	private Color GetBorderColor(Aspose.Cells.Border border)
	{
		Color result;
		if (border.cbia.bfas())
		{
			result = Color.FromArgb(255, SheetCells.cbmq.GridlineColor);
		}
		else
		{
			result = Color.FromArgb(255, border.Color);
		}
		return result;
	}
	/// <summary>
	/// Resets BorderSpecs to six null slots and fills slot 1 top, 3 bottom, 0 left and 2 right for
	/// edges with a non-zero LineStyle; slots 4 and 5 stay null. DrawBorderSpecs walks the slots in
	/// index order, so the slot index is the side number used by DrawBorderLine and GetEdgeInset.
	/// </summary>
	private ArrayList BuildBorderSpecs(Aspose.Cells.BorderCollection borders)
	{
		BorderSpecs = new ArrayList(6);
		for (int i = 0; i < 6; i++)
		{
			BorderSpecs.Add(null);
		}
		if (borders[B.BorderType.TopBorder].LineStyle != 0)
		{
			this.AddBorderSpec(borders[B.BorderType.TopBorder], 1);
		}
		if (borders[B.BorderType.BottomBorder].LineStyle != 0)
		{
			this.AddBorderSpec(borders[B.BorderType.BottomBorder], 3);
		}
		if (borders[B.BorderType.LeftBorder].LineStyle != 0)
		{
			this.AddBorderSpec(borders[B.BorderType.LeftBorder], 0);
		}
		if (borders[B.BorderType.RightBorder].LineStyle != 0)
		{
			this.AddBorderSpec(borders[B.BorderType.RightBorder], 2);
		}
		return BorderSpecs;
	}
	/// <summary>
	/// Same six-slot layout with only slot 4 (DiagonalUp) and slot 5 (DiagonalDown) filled; the
	/// field is replaced, so any edge specs built before are gone.
	/// </summary>
	private ArrayList BuildDiagonalBorderSpecs(Aspose.Cells.BorderCollection borders)
	{
		BorderSpecs = new ArrayList(6);
		for (int i = 0; i < 6; i++)
		{
			BorderSpecs.Add(null);
		}
		if (borders[B.BorderType.DiagonalUp].LineStyle != 0)
		{
			this.AddBorderSpec(borders[B.BorderType.DiagonalUp], 4);
		}
		if (borders[B.BorderType.DiagonalDown].LineStyle != 0)
		{
			this.AddBorderSpec(borders[B.BorderType.DiagonalDown], 5);
		}
		return BorderSpecs;
	}
	/// <summary>
	/// Builds the shape for one side of the box (left, top, width, height) and records it under its
	/// border key through RegisterBorder. When drawDirectly is true the shape is also passed to
	/// target.ahqk and only a placeholder is recorded; otherwise target is untouched and the shape
	/// exists only in borderEntries until EndBorders. A null spec means that side has no border.
	/// </summary>
	private void DrawBorderLine(DrawingElement target, int side, ArrayList spec, int row, int column, float left, float top, float width, float height, bool drawDirectly)
	{
		if (spec == null)
		{
			return;
		}
		Color color = (Color)spec[1];
		float lineWidth = (float)spec[0];
		if (BlackAndWhite)
		{
			color = Color.Black;
		}
		StrokePen pen = new StrokePen(color, lineWidth);
		pen.bgdt(1f);
		// Pattern units: dash 2, dot 1, gap 1, so one DashDot repeat is 2+1+1+1 = 5 units,
		// DashDotDot 7, Dashed 3 and Dotted 2.
		float dash = 2f;
		float dot = 1f;
		float gap = 1f;
		switch ((B.CellBorderType)spec[2])
		{
		// Double, Thick, Medium, Thin and Hair all get a solid pen with flat caps; they differ
		// only in the width from GetBorderWidth.
		case B.CellBorderType.Double:
			pen.bgds(DashStyle.Solid);
			pen.bgds(LineCap.Flat, LineCap.Flat, DashCap.Flat);
			break;
		case B.CellBorderType.Thick:
		case B.CellBorderType.Medium:
		case B.CellBorderType.Thin:
			pen.bgds(DashStyle.Solid);
			pen.bgds(LineCap.Flat, LineCap.Flat, DashCap.Flat);
			break;
		case B.CellBorderType.DashDot:
			pen.bgds(DashStyle.Custom);
			pen.bgdt(new float[4]
			{
				dash,
				gap,
				dot,
				gap
			});
			// The value given to bgdz depends only on left modulo one repeat, e.g. left 12 with
			// the 5-unit DashDot repeat gives 2, so cells whose left positions differ by whole
			// repeats get the same value.
			pen.bgdz(left % (dash + gap + dot + gap));
			break;
		case B.CellBorderType.DashDotDot:
			pen.bgds(DashStyle.Custom);
			pen.bgdt(new float[6]
			{
				dash,
				gap,
				dot,
				gap,
				dot,
				gap
			});
			pen.bgdz(left % (dash + gap + dot + gap + dot + gap));
			break;
		case B.CellBorderType.Dashed:
			pen.bgds(DashStyle.Custom);
			pen.bgdt(new float[2]
			{
				dash,
				gap
			});
			pen.bgdz(left % (dash + gap));
			break;
		case B.CellBorderType.Dotted:
			pen.bgds(DashStyle.Custom);
			pen.bgdt(new float[2]
			{
				dot,
				gap
			});
			pen.bgdz(left % (dot + gap));
			break;
		case B.CellBorderType.Hair:
			pen.bgds(DashStyle.Solid);
			pen.bgds(LineCap.Flat, LineCap.Flat, DashCap.Flat);
			break;
		// Medium dash styles reuse the plain patterns; GetBorderWidth keeps the base width 2 for
		// them where the plain ones are halved.
		case B.CellBorderType.MediumDashDot:
			pen.bgds(DashStyle.Custom);
			pen.bgdt(new float[4]
			{
				dash,
				gap,
				dot,
				gap
			});
			pen.bgdz(left % (dash + gap + dot + gap));
			break;
		case B.CellBorderType.MediumDashDotDot:
			pen.bgds(DashStyle.Custom);
			pen.bgdt(new float[6]
			{
				dash,
				gap,
				dot,
				gap,
				dot,
				gap
			});
			pen.bgdz(left % (dash + gap + dot + gap + dot + gap));
			break;
		case B.CellBorderType.MediumDashed:
			pen.bgds(DashStyle.Custom);
			pen.bgdt(new float[2]
			{
				dash,
				gap
			});
			pen.bgdz(left % (dash + gap));
			break;
		case B.CellBorderType.SlantedDashDot:
			pen.bgds(DashStyle.Custom);
			pen.bgdt(new float[4]
			{
				dash,
				gap,
				dot,
				gap
			});
			pen.bgdz(left % (dash + gap + dot + gap));
			break;
		}
		long key = 0L;
		// A Double border becomes a group of two coloured lines offset by lineWidth on either side
		// of the edge plus a white line of the same width along the edge. The group is registered
		// before its lines are added; because the entry holds this same group object, the lines
		// added below still belong to it.
		if ((B.CellBorderType)spec[2] == B.CellBorderType.Double)
		{
			float offset = lineWidth;
			FilledShape outerLine = null;
			FilledShape innerLine = null;
			FilledShape gapLine = null;
			FilledShape crossGapLine = null;
			DrawingElement group = new DrawingElement();
			switch (side)
			{
			case 0:
			{
				key = GetBorderKey(row, column, B.BorderType.LeftBorder);
				this.RegisterBorder(side, drawDirectly, key, group, (B.CellBorderType)spec[2], color);
				// Each line is trimmed at both ends by widths BorderWidthCalculator derives from
				// the neighbouring cell's top and bottom edges and from the corner cell, scaled by
				// Scale[1]: outerLine uses the adjusted widths, innerLine the plain ones, and the
				// white gapLine the corner ones.
				float nearJoin = BorderWidthCalculator.ComputeBorderWidth(SheetCells, row, column, row, column - 1, B.BorderType.TopBorder) * (float)Scale[1];
				float farJoin = BorderWidthCalculator.ComputeBorderWidth(SheetCells, row, column, row, column - 1, B.BorderType.BottomBorder) * (float)Scale[1];
				float nearAdjusted = BorderWidthCalculator.ComputeAdjustedBorderWidth(SheetCells, row, column, row, column - 1, B.BorderType.TopBorder) * (float)Scale[1];
				float farAdjusted = BorderWidthCalculator.ComputeAdjustedBorderWidth(SheetCells, row, column, row, column - 1, B.BorderType.BottomBorder) * (float)Scale[1];
				float nearCorner = BorderWidthCalculator.ComputeCornerBorderWidth(SheetCells, row, column, row, column - 1, B.BorderType.TopBorder, row - 1, column, B.BorderType.LeftBorder) * (float)Scale[1];
				float farCorner = BorderWidthCalculator.ComputeCornerBorderWidth(SheetCells, row, column, row, column - 1, B.BorderType.BottomBorder, row + CellModel.RowSpan(), column, B.BorderType.LeftBorder) * (float)Scale[1];
				outerLine = FilledShape.qkl(new PointF(left - offset, top + nearAdjusted), new PointF(left - offset, top + height - farAdjusted));
				innerLine = FilledShape.qkl(new PointF(left + offset, top + nearJoin), new PointF(left + offset, top + height - farJoin));
				gapLine = FilledShape.qkl(new PointF(left, top + nearCorner), new PointF(left, top + height - farCorner));
				break;
			}
			case 1:
			{
				key = GetBorderKey(row, column, B.BorderType.TopBorder);
				this.RegisterBorder(side, drawDirectly, key, group, (B.CellBorderType)spec[2], color);
				float nearJoin = BorderWidthCalculator.ComputeBorderWidth(SheetCells, row, column, row - 1, column, B.BorderType.LeftBorder) * (float)Scale[0];
				float farJoin = BorderWidthCalculator.ComputeBorderWidth(SheetCells, row, column, row - 1, column, B.BorderType.RightBorder) * (float)Scale[0];
				float nearAdjusted = BorderWidthCalculator.ComputeAdjustedBorderWidth(SheetCells, row, column, row - 1, column, B.BorderType.LeftBorder) * (float)Scale[0];
				float farAdjusted = BorderWidthCalculator.ComputeAdjustedBorderWidth(SheetCells, row, column, row - 1, column, B.BorderType.RightBorder) * (float)Scale[0];
				float nearCorner = BorderWidthCalculator.ComputeCornerBorderWidth(SheetCells, row, column, row - 1, column, B.BorderType.LeftBorder, row, column - 1, B.BorderType.TopBorder) * (float)Scale[0];
				float farCorner = BorderWidthCalculator.ComputeCornerBorderWidth(SheetCells, row, column, row - 1, column, B.BorderType.RightBorder, row, column + CellModel.VisibleSpan(), B.BorderType.TopBorder) * (float)Scale[0];
				outerLine = FilledShape.qkl(new PointF(left + nearJoin, top + offset), new PointF(left + width - farJoin, top + offset));
				innerLine = FilledShape.qkl(new PointF(left + nearAdjusted, top - offset), new PointF(left + width - farAdjusted, top - offset));
				gapLine = FilledShape.qkl(new PointF(left + nearCorner, top), new PointF(left + width - farCorner, top));
				break;
			}
			case 2:
			{
				key = GetBorderKey(row, column, B.BorderType.RightBorder);
				this.RegisterBorder(side, drawDirectly, key, group, (B.CellBorderType)spec[2], color);
				// Right and bottom edges measure their joins from the span's last row and column,
				// where those edges lie.
				int lastColumn = column + CellModel.VisibleSpan() - 1;
				int lastRow = row + CellModel.RowSpan() - 1;
				float nearJoin = BorderWidthCalculator.ComputeBorderWidth(SheetCells, lastRow, lastColumn, lastRow, lastColumn + 1, B.BorderType.TopBorder) * (float)Scale[1];
				float farJoin = BorderWidthCalculator.ComputeBorderWidth(SheetCells, lastRow, lastColumn, lastRow, lastColumn + 1, B.BorderType.BottomBorder) * (float)Scale[1];
				float nearAdjusted = BorderWidthCalculator.ComputeAdjustedBorderWidth(SheetCells, lastRow, lastColumn, lastRow, lastColumn + 1, B.BorderType.TopBorder) * (float)Scale[1];
				float farAdjusted = BorderWidthCalculator.ComputeAdjustedBorderWidth(SheetCells, lastRow, lastColumn, lastRow, lastColumn + 1, B.BorderType.BottomBorder) * (float)Scale[1];
				float nearCorner = BorderWidthCalculator.ComputeCornerBorderWidth(SheetCells, lastRow, lastColumn, lastRow, lastColumn + 1, B.BorderType.TopBorder, lastRow - 1, lastColumn, B.BorderType.RightBorder) * (float)Scale[1];
				float farCorner = BorderWidthCalculator.ComputeCornerBorderWidth(SheetCells, lastRow, lastColumn, lastRow, lastColumn + 1, B.BorderType.BottomBorder, lastRow + 1, lastColumn, B.BorderType.RightBorder) * (float)Scale[1];
				outerLine = FilledShape.qkl(new PointF(left - offset + width, top + nearAdjusted), new PointF(left - offset + width, top + height - farAdjusted));
				innerLine = FilledShape.qkl(new PointF(left + offset + width, top + nearJoin), new PointF(left + offset + width, top + height - farJoin));
				gapLine = FilledShape.qkl(new PointF(left + width, top + nearCorner), new PointF(left + width, top + height - farCorner));
				break;
			}
			case 3:
			{
				key = GetBorderKey(row, column, B.BorderType.BottomBorder);
				this.RegisterBorder(side, drawDirectly, key, group, (B.CellBorderType)spec[2], color);
				int lastColumn = column + CellModel.VisibleSpan() - 1;
				int lastRow = row + CellModel.RowSpan() - 1;
				float nearJoin = BorderWidthCalculator.ComputeBorderWidth(SheetCells, lastRow, lastColumn, lastRow + 1, lastColumn, B.BorderType.LeftBorder) * (float)Scale[0];
				float farJoin = BorderWidthCalculator.ComputeBorderWidth(SheetCells, lastRow, lastColumn, lastRow + 1, lastColumn, B.BorderType.RightBorder) * (float)Scale[0];
				float nearAdjusted = BorderWidthCalculator.ComputeAdjustedBorderWidth(SheetCells, lastRow, lastColumn, lastRow + 1, lastColumn, B.BorderType.LeftBorder) * (float)Scale[0];
				float farAdjusted = BorderWidthCalculator.ComputeAdjustedBorderWidth(SheetCells, lastRow, lastColumn, lastRow + 1, lastColumn, B.BorderType.RightBorder) * (float)Scale[0];
				float nearCorner = BorderWidthCalculator.ComputeCornerBorderWidth(SheetCells, lastRow, lastColumn, lastRow + 1, lastColumn, B.BorderType.LeftBorder, lastRow, lastColumn - 1, B.BorderType.BottomBorder) * (float)Scale[0];
				float farCorner = BorderWidthCalculator.ComputeCornerBorderWidth(SheetCells, lastRow, lastColumn, lastRow + 1, lastColumn, B.BorderType.RightBorder, lastRow, lastColumn + CellModel.VisibleSpan(), B.BorderType.BottomBorder) * (float)Scale[0];
				outerLine = FilledShape.qkl(new PointF(left + nearJoin, top + height - offset), new PointF(left + width - farJoin, top + height - offset));
				innerLine = FilledShape.qkl(new PointF(left + nearAdjusted, top + height + offset), new PointF(left + width - farAdjusted, top + height + offset));
				gapLine = FilledShape.qkl(new PointF(left + nearCorner, top + height), new PointF(left + width - farCorner, top + height));
				break;
			}
			// A diagonal Double has one coloured line (innerLine stays null) with the white
			// gapLine on the same path, and pen.bgds receives three times pen.bgdt(). When the
			// other diagonal is Double too (CellModel.bottomBorder here, CellModel.aost for case
			// 5), a white line along that diagonal is added as well.
			case 4:
				key = GetBorderKey(row, column, B.BorderType.DiagonalUp);
				this.RegisterBorder(side, drawDirectly, key, group, (B.CellBorderType)spec[2], color);
				outerLine = FilledShape.qkl(new PointF(left, top + height), new PointF(left + width, top));
				gapLine = FilledShape.qkl(new PointF(left, top + height), new PointF(left + width, top));
				pen.bgds(3f * pen.bgdt());
				if (CellModel.bottomBorder != null && CellModel.bottomBorder.LineStyle == B.CellBorderType.Double)
				{
					crossGapLine = FilledShape.qkl(new PointF(left, top), new PointF(left + width, top + height));
				}
				break;
			case 5:
				key = GetBorderKey(row, column, B.BorderType.DiagonalDown);
				this.RegisterBorder(side, drawDirectly, key, group, (B.CellBorderType)spec[2], color);
				outerLine = FilledShape.qkl(new PointF(left, top), new PointF(left + width, top + height));
				gapLine = FilledShape.qkl(new PointF(left, top), new PointF(left + width, top + height));
				pen.bgds(3f * pen.bgdt());
				if (CellModel.aost != null && CellModel.aost.LineStyle == B.CellBorderType.Double)
				{
					crossGapLine = FilledShape.qkl(new PointF(left, top + height), new PointF(left + width, top));
				}
				break;
			}
			outerLine.qkl(pen);
			if (innerLine != null)
			{
				innerLine.qkl(pen);
			}
			// The white pen has flat caps and the same width as the coloured one; its lines are
			// passed to group.ahqk after the coloured lines.
			StrokePen whitePen = new StrokePen(Color.White, lineWidth);
			whitePen.bgds(LineCap.Flat, LineCap.Flat, DashCap.Flat);
			gapLine.qkl(whitePen);
			if (crossGapLine != null)
			{
				crossGapLine.qkl(whitePen);
			}
			group.ahqk(outerLine);
			if (innerLine != null)
			{
				group.ahqk(innerLine);
			}
			group.ahqk(gapLine);
			if (crossGapLine != null)
			{
				group.ahqk(crossGapLine);
			}
			// In the direct case RegisterBorder stored only a placeholder, so the group reaches
			// the output only through target.
			if (drawDirectly)
			{
				target.ahqk(group);
			}
			return;
		}
		LineShape2 line = null;
		// Half the line width for thin lines on the visible range's outer edges, otherwise 0; see
		// GetEdgeInset.
		float inset = this.GetEdgeInset(row, column, side, lineWidth);
		switch (side)
		{
		case 0:
		{
			key = GetBorderKey(row, column, B.BorderType.LeftBorder);
			// Positions are rounded to 3 decimals. Right-to-left moves the left edge to the box's
			// right side, mirroring case 2.
			float lineX = (float)Math.Round(left + inset, 3);
			if (SheetCells.cbmq.DisplayRightToLeft)
			{
				lineX = (float)Math.Round(left + width - inset, 3);
			}
			line = new LineShape2(new PointF(lineX, top), new PointF((float)Math.Round(lineX, 3), top + height));
			this.RegisterBorder(side, drawDirectly, key, line, (B.CellBorderType)spec[2], color);
			break;
		}
		case 1:
		{
			key = GetBorderKey(row, column, B.BorderType.TopBorder);
			float lineY = (float)Math.Round((double)(top + inset), 3);
			line = new LineShape2(new PointF(left, lineY), new PointF(left + width, lineY));
			this.RegisterBorder(side, drawDirectly, key, line, (B.CellBorderType)spec[2], color);
			// When a top edge is drawn directly under positive rotation, the top line already
			// registered for the cell at column - 1 is stretched rightwards by CellHeight /
			// tan(TextRotation). With TextRotation 45 and CellHeight 20 its end moves 20 units
			// right. Placeholders and non-line entries are left alone.
			if (drawDirectly && TextRotation > 0f && column - 1 >= 0)
			{
				long neighbourKey = GetBorderKey(row, column - 1, B.BorderType.TopBorder);
				BorderEntry neighbour = (BorderEntry)borderEntries[neighbourKey];
				if (neighbour != null && neighbour.GetStyle() != null && neighbour.GetStyle() != EmptyBorder && neighbour.GetStyle() is LineShape2)
				{
					LineShape2 previousLine = (LineShape2)neighbour.GetStyle();
					PointF end = previousLine.EndPoint();
					previousLine.EndPoint(new PointF(end.X + CellHeight / (float)Math.Tan(TextRotation / 180f * Math.PI), end.Y));
				}
			}
			break;
		}
		case 2:
		{
			key = GetBorderKey(row, column, B.BorderType.RightBorder);
			float lineX = (float)Math.Round(left + width - inset, 3);
			if (SheetCells.cbmq.DisplayRightToLeft)
			{
				lineX = (float)Math.Round(left + inset, 3);
			}
			line = new LineShape2(new PointF(lineX, top), new PointF((float)Math.Round(lineX, 3), top + height));
			this.RegisterBorder(side, drawDirectly, key, line, (B.CellBorderType)spec[2], color);
			break;
		}
		case 3:
		{
			key = GetBorderKey(row, column, B.BorderType.BottomBorder);
			float lineY = (float)Math.Round(top + height - inset, 3);
			line = new LineShape2(new PointF(left, lineY), new PointF(left + width, lineY));
			this.RegisterBorder(side, drawDirectly, key, line, (B.CellBorderType)spec[2], color);
			break;
		}
		case 4:
			key = GetBorderKey(row, column, B.BorderType.DiagonalUp);
			line = new LineShape2(new PointF(left, top + height), new PointF(left + width, top));
			this.RegisterBorder(side, drawDirectly, key, line, (B.CellBorderType)spec[2], color);
			break;
		case 5:
			key = GetBorderKey(row, column, B.BorderType.DiagonalDown);
			line = new LineShape2(new PointF(left, top), new PointF(left + width, top + height));
			this.RegisterBorder(side, drawDirectly, key, line, (B.CellBorderType)spec[2], color);
			break;
		}
		// A side number outside 0..5 leaves line null, and nothing is drawn.
		if (line != null)
		{
			line.Style(pen);
			if (drawDirectly)
			{
				target.ahqk(line);
			}
		}
	}
	/// <summary>
	/// Returns half the line width only when the line is no wider than Scale[1] (with a 0.0001
	/// tolerance) and the side lies on the visible range's outer edge whose marker is exactly 0.0.
	/// Markers default to -1.0, so by default no inset applies. E.g. a 1-unit line with Scale[1] 1
	/// at column FirstColumn with LeftBorderMarker 0 moves its centre 0.5 inward. Right-to-left
	/// sheets swap the left and right markers.
	/// </summary>
	private float GetEdgeInset(int row, int column, int side, float lineWidth)
	{
		if ((double)lineWidth > Scale[1] + 9.9999997473787516E-05)
		{
			return 0f;
		}
		bool displayRightToLeft = SheetCells.cbmq.DisplayRightToLeft;
		float result = 0f;
		switch (side)
		{
		case 0:
			if (((displayRightToLeft ? RightBorderMarker : LeftBorderMarker) == 0.0) && column == FirstColumn)
			{
				result = lineWidth / 2f;
			}
			break;
		case 1:
			if (TopBorderMarker == 0.0 && row == FirstRow)
			{
				result = lineWidth / 2f;
			}
			break;
		case 2:
			if (((displayRightToLeft ? LeftBorderMarker : RightBorderMarker) == 0.0) && column == LastColumn)
			{
				result = lineWidth / 2f;
			}
			break;
		case 3:
			if (BottomBorderMarker == 0.0 && row == LastRow)
			{
				result = lineWidth / 2f;
			}
			break;
		}
		return result;
	}
	/// <summary>
	/// side counts slots in order, so slot i is drawn as side i. Cells with 0 or ±90 rotation, no
	/// runs, or the level flag register lines at their real position. Others draw directly at the
	/// origin into a group sheared as in ApplyShear, then translated to (left + height /
	/// tan(TextRotation), top), which returns the sheared box's bottom edge to left: with
	/// TextRotation 45, height 20 and left 100, the top-left corner lands at x 120 and the
	/// bottom-left at x 100.
	/// </summary>
	private void DrawBorderSpecs(ArrayList specs, int row, int column, float left, float top, float width, float height)
	{
		int side = -1;
		if (specs != null)
		{
			if (TextRotation == 0f || TextRotation == 90f || TextRotation == -90f || CellModel.Items() == null || CellModel.Items().Count == 0 || CellModel.IsLevelFlagged())
			{
				foreach (ArrayList spec in specs)
				{
					side++;
					this.DrawBorderLine(ClipGroup, side, spec, row, column, left, top, width, height, false);
				}
			}
			else
			{
				DrawingElement shearedGroup = new DrawingElement();
				float angle = (float)((0.0 - TextRotation) * 0.017453292519943295);
				float shear = (float)(1.0 / Math.Tan(angle));
				shearedGroup.SetTransform(new Matrix());
				shearedGroup.GetTransform().Shear(shear, 0f);
				foreach (ArrayList spec in specs)
				{
					side++;
					this.DrawBorderLine(shearedGroup, side, spec, row, column, 0f, 0f, width, height, true);
				}
				DrawingElement placedGroup = new DrawingElement();
				placedGroup.ahqk(shearedGroup);
				placedGroup.SetTransform(new Matrix(1f, 0f, 0f, 1f, left + height / (float)Math.Tan(TextRotation / 180f * Math.PI), top));
				RotatedBorderGroup.ahqk(placedGroup);
			}
		}
	}
	/// <summary>
	/// Computes TextBounds from the layout's axpb (width) and axpc (height), after shrink-to-fit
	/// scaling, and from the alignment fields. It must follow textLayout's creation in RenderText
	/// and precede ApplyTextTransform, which reads TextBounds and ShrinkScale. TextBounds keeps the
	/// full height even when the height used for vertical placement is trimmed below.
	/// </summary>
	private void LayoutText()
	{
		float height = 0f;
		float width = 0f;
		float top = 0f;
		float left = 0f;
		ShrinkScale = 1f;
		height = textLayout.axpc;
		width = textLayout.axpb;
		if (CellModel.CellStyle().ShrinkToFit)
		{
			ShrinkScale = this.ComputeShrinkScale(CellWidth, CellHeight, width, height);
			width *= ShrinkScale;
			height *= ShrinkScale;
		}
		float fullHeight = height;
		// For horizontal multi-line text taller than the cell, trailing line heights are dropped
		// from the placement height while the rest still exceeds CellHeight - Scale[1]. E.g. three
		// 15-unit lines in a 30-unit cell with Scale[1] 1: 45 becomes 30, then stops since 15 is
		// not above 29; with Top alignment the spare is 0, below Scale[1], so top = CellY.
		if (!CellModel.IsVerticalText() && height > CellHeight && textLayout.axpf != null && textLayout.axpf.Count > 1)
		{
			for (int index = textLayout.axpf.Count - 1; index >= 0; index--)
			{
				FontHeightCalculator line = (FontHeightCalculator)textLayout.axpf[index];
				if (!(height - line.argn * ShrinkScale > CellHeight - (float)Scale[1]))
				{
					break;
				}
				height -= line.argn * ShrinkScale;
			}
		}
		// Vertical placement keeps a one-Scale[1] margin: Top starts Scale[1] down unless the
		// spare height is smaller, Center shifts up by Scale[1], Bottom sits Scale[1] above the
		// bottom and one more Scale[1] higher when the bottom border is Double, and unlisted
		// alignments are centred with no margin.
		B.TextAlignmentType textAlignmentType = VerticalAlign;
		switch (textAlignmentType)
		{
		case B.TextAlignmentType.Center:
			top = CellY + (CellHeight - height) * 0.5f - (float)Scale[1];
			break;
		case B.TextAlignmentType.Top:
		case B.TextAlignmentType.Distributed:
		case B.TextAlignmentType.Justify:
			top = ((!(CellHeight - height < Scale[1])) ? (CellY + (float)Scale[1]) : CellY);
			break;
		case B.TextAlignmentType.Bottom:
			top = CellY + CellHeight - height - (float)Scale[1];
			if (CellModel.CellStyle() != null && CellModel.CellStyle().chyu() != null && CellModel.CellStyle().Borders[B.BorderType.BottomBorder].LineStyle == B.CellBorderType.Double)
			{
				top -= (float)Scale[1];
			}
			break;
		default:
			top = CellY + (CellHeight - height) * 0.5f;
			break;
		}
		// General is resolved here and written back to HorizontalAlign, so the placement methods
		// that run after LayoutText see the resolved value.
		if (HorizontalAlign == B.TextAlignmentType.General)
		{
			HorizontalAlign = CellModel.HorizontalAlign();
		}
		// Centred text wider than a rotated cell starts 1 unit inside CellX instead of being
		// centred.
		if (CellWidth < width && (HorizontalAlign == B.TextAlignmentType.Center || HorizontalAlign == B.TextAlignmentType.CenterAcross) && TextRotation != 0f)
		{
			left = CellX + 1f;
		}
		else
		{
			textAlignmentType = HorizontalAlign;
			float areaLeft;
			float areaWidth;
			switch (textAlignmentType)
			{
			case B.TextAlignmentType.Left:
			case B.TextAlignmentType.Distributed:
			case B.TextAlignmentType.Justify:
				left = CellX + (float)Scale[0];
				break;
			case B.TextAlignmentType.Right:
				// Right alignment leaves a 1-unit gap at the right; Left, Distributed and Justify
				// indent by Scale[0].
				left = CellX + (CellWidth - width - 1f);
				break;
			case B.TextAlignmentType.Center:
			case B.TextAlignmentType.CenterAcross:
				areaLeft = CellX;
				areaWidth = CellWidth;
				// A spanning, non-level cell whose VisibleSpan exceeds CellModel.level centres
				// over only the first level columns from FirstColumn, shifted by the columns
				// between EndColumn() and FirstColumn (left-to-right) or by those after
				// FirstColumn+level-1 (right-to-left), as in DrawBackground; otherwise the
				// centring area is the cell box.
				if (!CellModel.IsLevelFlagged() && (CellModel.RowSpan() != 1 || CellModel.VisibleSpan() != 1))
				{
					if (CellModel.VisibleSpan() > CellModel.level)
					{
						areaWidth = (float)(SheetRenderUtils.GetColumnWidthBetween(SheetCells, CellModel.FirstColumn(), CellModel.FirstColumn() + CellModel.level - 1) * Scale[0]);
						int startColumn = CellModel.EndColumn();
						if (startColumn < 0)
						{
							startColumn = 0;
						}
						if (!SheetCells.cbmq.DisplayRightToLeft)
						{
							if (startColumn < CellModel.FirstColumn())
							{
								areaLeft += (float)(SheetRenderUtils.GetColumnWidthBetween(SheetCells, startColumn, CellModel.FirstColumn() - 1) * Scale[0]);
							}
						}
						else if (CellModel.LastColumn() > CellModel.FirstColumn() + CellModel.level - 1)
						{
							areaLeft += (float)(SheetRenderUtils.GetColumnWidthBetween(SheetCells, CellModel.FirstColumn() + CellModel.level, CellModel.LastColumn()) * Scale[0]);
						}
					}
				}
				left = areaLeft + (areaWidth - width) * 0.5f;
				break;
			}
		}
		TextBounds = new RectangleF(left, top, width, fullHeight);
	}
	/// <summary>
	/// Returns the shrink-to-fit factor, capped at 1. When textLayout.axpm is set and the text fits
	/// the width (0.01 tolerance) it returns 1. padding is a quarter of the average line height.
	/// Unrotated text fits the width less 2*Scale[0] and padding, floored at 1; ±90 fits CellHeight
	/// - 2 against the text width; 255 fits CellHeight - 2 against the text height; other angles
	/// take the smaller width and height factor. E.g. width 50, Scale[0] 1, one 12-unit line, text
	/// 90 wide: (50-2-3)/90 = 0.5.
	/// </summary>
	private float ComputeShrinkScale(float cellWidth, float cellHeight, float textWidth, float textHeight)
	{
		if (textLayout.axpm && textWidth - 0.01f < cellWidth)
		{
			return 1f;
		}
		float padding = 0f;
		if (textLayout.axpf.Count > 0)
		{
			padding = textHeight / (float)textLayout.axpf.Count * 0.25f;
		}
		int rotationAngle = CellModel.CellStyle().RotationAngle;
		float result;
		if (rotationAngle == 0)
		{
			result = Math.Max(cellWidth - 2f * (float)Scale[0] - padding, 1f) / textWidth;
		}
		else if (rotationAngle == 90 || rotationAngle == -90)
		{
			result = Math.Max(cellHeight - 2f, 1f) / textWidth;
		}
		else if (rotationAngle == 255)
		{
			result = Math.Max(cellHeight - 2f, 1f) / textHeight;
		}
		else
		{
			float widthScale = Math.Max(cellWidth - 2f * (float)Scale[0] - padding, 1f) / textWidth;
			float heightScale = cellHeight / textHeight;
			result = Math.Min(widthScale, heightScale);
		}
		return Math.Min(result, 1f);
	}
	/// <summary>
	/// Sets target to ShrinkScale scaling plus a translation to the anchor of a rotated multi-line
	/// block. It returns early, leaving target untouched, when there are no lines or TextRotation
	/// is 0 or 255. The angle comes from the style's RotationAngle, and the widest line (largest
	/// argm, first on ties) with its argn sets the block's extent. Unbordered or level-flagged
	/// cells use an upright box; bordered cells sit in a box sheared by the angle, so offsets there
	/// use /sin and /tan terms.
	/// </summary>
	private void PositionRotatedText(DrawingElement target)
	{
		if (textLayout.axpf.Count == 0)
		{
			return;
		}
		if (!(TextRotation > 0f) && !(TextRotation < 0f))
		{
			return;
		}
		if (TextRotation == 255f)
		{
			return;
		}
		float offsetX = 0f;
		float offsetY = 0f;
		int rotationAngle = CellModel.CellStyle().RotationAngle;
		double radians = rotationAngle / 180f * Math.PI;
		float maxWidth = 0f;
		float maxHeight = 0f;
		int widestIndex = 0;
		for (int i = 0; i < textLayout.axpf.Count; i++)
		{
			FontHeightCalculator line = (FontHeightCalculator)textLayout.axpf[i];
			if (line.argm > maxWidth)
			{
				maxWidth = line.argm;
				maxHeight = line.argn;
				widestIndex = i;
			}
		}
		FontHeightCalculator firstLine = (FontHeightCalculator)textLayout.axpf[0];
		if (rotationAngle > 0)
		{
			// For positive angles, maxWidth*sin + maxHeight*cos is the vertical height of the
			// widest line's rotated box, e.g. at 30° with maxWidth 40 and maxHeight 10: 40*0.5 +
			// 10*0.866 = 28.66.
			float sin = (float)Math.Sin(radians);
			float cos = (float)Math.Cos(radians);
			float tan = (float)Math.Tan(radians);
			if (!CellModel.HasBorders() || CellModel.IsLevelFlagged())
			{
				switch (HorizontalAlign)
				{
				case B.TextAlignmentType.Left:
					offsetX = CellX + firstLine.argn * sin;
					offsetY = CellY + CellHeight;
					break;
				case B.TextAlignmentType.Right:
				{
					offsetX = CellX + CellWidth;
					// Right alignment steps back from the right edge line by line, by argn*sin for
					// the last line and argn/sin for each earlier one.
					for (int j = 0; j < textLayout.axpf.Count; j++)
					{
						FontHeightCalculator line = (FontHeightCalculator)textLayout.axpf[j];
						if (j == textLayout.axpf.Count - 1)
						{
							offsetX -= line.argn * sin;
						}
						else
						{
							offsetX -= line.argn / sin;
						}
					}
					offsetX -= firstLine.argm * cos;
					offsetX += firstLine.argn * sin;
					offsetY = CellY + CellHeight;
					offsetY -= maxWidth * sin + maxHeight * cos;
					offsetY += firstLine.argm * sin;
					offsetY += firstLine.argn * cos;
					break;
				}
				case B.TextAlignmentType.Center:
				case B.TextAlignmentType.CenterAcross:
				{
					// Centring measures how far the block reaches left and right of the widest
					// line: lines before it can raise leftExtent and lines after it rightExtent,
					// each shifted by the running sum of argn/sin and by half the extent
					// difference over tan. The block is then centred by (CellWidth -
					// totalWidth)/2.
					offsetX = CellX + firstLine.argn * sin;
					float totalWidth = 0f;
					float extent = maxWidth * sin + maxHeight * cos;
					float leftExtent = maxHeight * sin;
					float rightExtent = maxWidth * cos;
					float leftRun = maxHeight / sin;
					for (int k = widestIndex - 1; k >= 0; k--)
					{
						FontHeightCalculator line = (FontHeightCalculator)textLayout.axpf[k];
						float lineExtent = line.argm * sin + line.argn * cos;
						leftExtent = Math.Max(leftExtent, leftRun + line.argn * sin - 0.5f * (extent - lineExtent) / tan);
						leftRun += line.argn / sin;
					}
					float rightRun = 0f;
					for (int k = widestIndex + 1; k < textLayout.axpf.Count; k++)
					{
						FontHeightCalculator line = (FontHeightCalculator)textLayout.axpf[k];
						float lineExtent = line.argm * sin + line.argn * cos;
						rightExtent = Math.Max(rightExtent, rightRun + line.argn / sin + line.argm * cos + 0.5f * (extent - lineExtent) / tan);
						rightRun += line.argn / sin;
					}
					totalWidth = leftExtent + rightExtent;
					offsetX += (CellWidth - totalWidth) / 2f;
					offsetY = CellY + CellHeight;
					offsetY -= (maxWidth * sin + maxHeight * cos - (firstLine.argm * sin + firstLine.argn * cos)) / 2f;
					break;
				}
				default:
					offsetX = CellX + firstLine.argn * sin;
					offsetY = CellY + CellHeight;
					break;
				}
				// Bottom leaves the block at the cell bottom, Top lifts it by the unused height,
				// Center by half of it; other vertical alignments stay at the bottom.
				switch (VerticalAlign)
				{
				case B.TextAlignmentType.Bottom:
					break;
				case B.TextAlignmentType.Top:
					offsetY -= CellHeight - (maxWidth * sin + maxHeight * cos);
					break;
				default:
					if (VerticalAlign == B.TextAlignmentType.Center)
					{
						offsetY -= 0.5f * (CellHeight - (maxWidth * sin + maxHeight * cos));
					}
					break;
				}
			}
			else
			{
				switch (HorizontalAlign)
				{
				case B.TextAlignmentType.Left:
				case B.TextAlignmentType.Justify:
					offsetX = CellX + firstLine.argn / sin;
					offsetY = CellY + CellHeight;
					break;
				case B.TextAlignmentType.Right:
					offsetX = CellX + CellWidth + (maxWidth * sin + maxHeight * cos) / tan;
					for (int m = 0; m < textLayout.axpf.Count; m++)
					{
						FontHeightCalculator line = (FontHeightCalculator)textLayout.axpf[m];
						offsetX -= line.argn / sin;
					}
					offsetX -= firstLine.argm * cos;
					offsetX += firstLine.argn * sin;
					offsetY = CellY + CellHeight;
					offsetY -= maxWidth * sin + maxHeight * cos;
					offsetY += firstLine.argm * sin;
					offsetY += firstLine.argn * cos;
					break;
				case B.TextAlignmentType.Center:
				case B.TextAlignmentType.CenterAcross:
				{
					float halfGap = (maxWidth * sin + maxHeight * cos - (firstLine.argm * sin + firstLine.argn * cos)) / 2f;
					offsetY = CellY + CellHeight;
					offsetY -= halfGap;
					offsetX = CellX + (CellWidth - textLayout.axpc / sin) / 2f;
					offsetX += halfGap / tan;
					offsetX += firstLine.argn / sin;
					break;
				}
				default:
					offsetX = CellX + firstLine.argn / sin;
					offsetY = CellY + CellHeight;
					break;
				}
				// In the sheared box a vertical shift s also moves x by s/tan, following the slant
				// of the box.
				float shift = 0f;
				switch (VerticalAlign)
				{
				case B.TextAlignmentType.Bottom:
					break;
				case B.TextAlignmentType.Center:
					shift = 0.5f * (CellHeight - (maxWidth * sin + maxHeight * cos));
					break;
				case B.TextAlignmentType.Top:
					shift = CellHeight - (maxWidth * sin + maxHeight * cos);
					break;
				}
				offsetY -= shift;
				offsetX += shift / tan;
			}
		}
		else if (rotationAngle < 0)
		{
			// Negative angles use sin, cos and tan of the angle's magnitude, so all three are
			// positive between 0 and -90.
			float sin = (float)Math.Sin(0.0 - radians);
			float cos = (float)Math.Cos(0.0 - radians);
			float tan = (float)Math.Tan(0.0 - radians);
			float extent = maxWidth * sin + maxHeight * cos;
			if (!CellModel.HasBorders() || CellModel.IsLevelFlagged())
			{
				switch (HorizontalAlign)
				{
				case B.TextAlignmentType.Left:
				case B.TextAlignmentType.Justify:
					offsetX = CellX;
					for (int n = textLayout.axpf.Count - 1; n >= 0; n--)
					{
						FontHeightCalculator line = (FontHeightCalculator)textLayout.axpf[n];
						if (n == textLayout.axpf.Count - 1)
						{
							offsetX += line.argn * sin;
						}
						else
						{
							offsetX += line.argn / sin;
						}
					}
					offsetX -= firstLine.argn * sin;
					offsetY = CellY + CellHeight - extent;
					offsetY += firstLine.argn * cos;
					break;
				case B.TextAlignmentType.Right:
					offsetX = CellX + CellWidth;
					offsetX -= firstLine.argn * sin + firstLine.argm * cos;
					offsetY = CellY + CellHeight;
					offsetY -= firstLine.argm * sin;
					break;
				case B.TextAlignmentType.Center:
				case B.TextAlignmentType.CenterAcross:
				{
					float totalWidth = 0f;
					float leftExtent = maxWidth * cos;
					float rightExtent = maxHeight * sin;
					float leftRun = 0f;
					for (int k = widestIndex - 1; k >= 0; k--)
					{
						FontHeightCalculator line = (FontHeightCalculator)textLayout.axpf[k];
						float lineExtent = line.argm * sin + line.argn * cos;
						leftExtent = Math.Max(leftExtent, leftRun + line.argn / sin + line.argm * cos + 0.5f * (extent - lineExtent) / tan);
						leftRun += line.argn / sin;
					}
					float rightRun = maxHeight / sin;
					for (int k = widestIndex + 1; k < textLayout.axpf.Count; k++)
					{
						FontHeightCalculator line = (FontHeightCalculator)textLayout.axpf[k];
						float lineExtent = line.argm * sin + line.argn * cos;
						rightExtent = Math.Max(rightExtent, rightRun + line.argn * sin - 0.5f * (extent - lineExtent) / tan);
						rightRun += line.argn / sin;
					}
					totalWidth = leftExtent + rightExtent;
					offsetX = CellX + CellWidth;
					offsetX -= (CellWidth - totalWidth) / 2f;
					offsetX -= firstLine.argm * cos + firstLine.argn * sin;
					offsetY = CellY + CellHeight;
					offsetY -= extent;
					offsetY += (extent - (firstLine.argm * sin + firstLine.argn * cos)) / 2f;
					offsetY += firstLine.argn * cos;
					break;
				}
				default:
					offsetX = CellX + CellWidth;
					offsetX -= firstLine.argn * sin + firstLine.argm * cos;
					offsetY = CellY + CellHeight;
					offsetY -= firstLine.argm * sin;
					break;
				}
				// Unlike the positive branch, vertical alignments other than Bottom and Center get
				// the same lift as Top.
				switch (VerticalAlign)
				{
				case B.TextAlignmentType.Bottom:
					break;
				case B.TextAlignmentType.Top:
					offsetY -= CellHeight - extent;
					break;
				default:
					if (VerticalAlign == B.TextAlignmentType.Center)
					{
						offsetY -= 0.5f * (CellHeight - extent);
					}
					else
					{
						offsetY -= CellHeight - extent;
					}
					break;
				}
			}
			else
			{
				switch (HorizontalAlign)
				{
				case B.TextAlignmentType.Left:
				case B.TextAlignmentType.Justify:
					offsetX = CellX - extent / tan;
					for (int p = 0; p < textLayout.axpf.Count; p++)
					{
						FontHeightCalculator line = (FontHeightCalculator)textLayout.axpf[p];
						offsetX += line.argn / sin;
					}
					offsetX -= firstLine.argn * sin;
					offsetY = CellY + CellHeight;
					offsetY -= extent;
					offsetY += firstLine.argn * cos;
					break;
				case B.TextAlignmentType.Right:
					offsetX = CellX + CellWidth;
					offsetX -= firstLine.argn / sin + firstLine.argm * cos;
					offsetY = CellY + CellHeight;
					offsetY -= firstLine.argm * sin;
					break;
				case B.TextAlignmentType.Center:
				case B.TextAlignmentType.CenterAcross:
				{
					float halfGap = (extent - (firstLine.argm * sin + firstLine.argn * cos)) / 2f;
					offsetY = CellY + CellHeight;
					offsetY -= extent;
					offsetY += halfGap;
					offsetY += firstLine.argn * cos;
					offsetX = CellX + CellWidth;
					offsetX -= (CellWidth - textLayout.axpc / sin) / 2f;
					offsetX -= (halfGap + firstLine.argn * cos) / tan;
					offsetX -= firstLine.argm * cos + firstLine.argn * sin;
					break;
				}
				default:
					offsetX = CellX + CellWidth;
					offsetX -= firstLine.argn / sin + firstLine.argm * cos;
					offsetY = CellY + CellHeight;
					offsetY -= firstLine.argm * sin;
					break;
				}
				// As in the positive sheared branch, but x moves by -shift/tan since the slant
				// runs the other way, and alignments other than Bottom and Center take the Top
				// shift.
				float shift = 0f;
				switch (VerticalAlign)
				{
				case B.TextAlignmentType.Bottom:
					break;
				case B.TextAlignmentType.Top:
					shift = CellHeight - extent;
					break;
				default:
					if (VerticalAlign == B.TextAlignmentType.Center)
					{
						shift = 0.5f * (CellHeight - extent);
					}
					else
					{
						shift = CellHeight - extent;
					}
					break;
				}
				offsetY -= shift;
				offsetX -= shift / tan;
			}
		}
		// Scaling comes first and the translation is appended, so offsetX and offsetY are not
		// multiplied by ShrinkScale.
		target.SetTransform(new Matrix(ShrinkScale, 0f, 0f, ShrinkScale, 0f, 0f));
		target.GetTransform().Translate(offsetX, offsetY, MatrixOrder.Append);
	}
	/// <summary>
	/// Places text rotated by exactly ±90, as RenderText calls it, using TextBounds for the block's
	/// width and height. For -90, sin(-radians) is 1 and cos 0, so e.g. right alignment gives CellX
	/// + CellWidth - TextBounds.Height. Bordered cells compute y first and derive x from it through
	/// the tangent of the angle.
	/// </summary>
	public void PositionVerticalText(DrawingElement target)
	{
		float offsetX = 0f;
		float offsetY = 0f;
		double radians = TextRotation / 180f * Math.PI;
		// Cleared first, so target ends with no transform if TextRotation is neither clearly
		// negative nor clearly positive.
		target.SetTransform(null);
		if (!CellModel.HasBorders() || CellModel.IsLevelFlagged())
		{
			// -1E-45f and float.Epsilon are the smallest float magnitudes, so these tests act as
			// sign checks.
			if (TextRotation < -1E-45f)
			{
				switch (HorizontalAlign)
				{
				case B.TextAlignmentType.Left:
				case B.TextAlignmentType.Justify:
					offsetX = CellX;
					break;
				case B.TextAlignmentType.Right:
					offsetX = CellX + CellWidth - TextBounds.Height * (float)Math.Sin(0.0 - radians) - TextBounds.Width * (float)Math.Cos(radians);
					break;
				case B.TextAlignmentType.Center:
				case B.TextAlignmentType.CenterAcross:
					offsetX = CellX + (CellWidth - TextBounds.Height * (float)Math.Sin(0.0 - radians) - TextBounds.Width * (float)Math.Cos(radians)) / 2f;
					break;
				}
				switch (VerticalAlign)
				{
				case B.TextAlignmentType.Top:
					offsetY = CellY + TextBounds.Height * (float)Math.Cos(radians);
					break;
				case B.TextAlignmentType.Bottom:
					offsetY = CellY + CellHeight - TextBounds.Width * (float)Math.Sin(0.0 - radians);
					break;
				default:
					if (VerticalAlign == B.TextAlignmentType.Center)
					{
						offsetY = CellY + (CellHeight - TextBounds.Width * (float)Math.Sin(0.0 - radians) + TextBounds.Height * (float)Math.Cos(radians)) / 2f;
					}
					else
					{
						offsetY = CellY + TextBounds.Height * (float)Math.Cos(radians);
					}
					break;
				}
				target.SetTransform(new Matrix(ShrinkScale, 0f, 0f, ShrinkScale, 0f, 0f));
				target.GetTransform().Translate(offsetX, offsetY, MatrixOrder.Append);
			}
			else if (TextRotation > float.Epsilon)
			{
				switch (HorizontalAlign)
				{
				case B.TextAlignmentType.Left:
				case B.TextAlignmentType.Justify:
					offsetX = CellX + TextBounds.Height * (float)Math.Sin(radians);
					break;
				case B.TextAlignmentType.Right:
					offsetX = CellX + CellWidth - TextBounds.Width * (float)Math.Cos(radians);
					break;
				case B.TextAlignmentType.Center:
				case B.TextAlignmentType.CenterAcross:
					offsetX = CellX + (CellWidth - TextBounds.Width * (float)Math.Cos(radians) + TextBounds.Height * (float)Math.Sin(radians)) / 2f;
					break;
				}
				switch (VerticalAlign)
				{
				case B.TextAlignmentType.Top:
					offsetY = CellY + TextBounds.Height * (float)Math.Cos(radians) + TextBounds.Width * (float)Math.Sin(radians);
					break;
				case B.TextAlignmentType.Bottom:
					offsetY = CellY + CellHeight;
					break;
				case B.TextAlignmentType.Center:
					offsetY = CellY + (CellHeight + TextBounds.Height * (float)Math.Cos(radians) + TextBounds.Width * (float)Math.Sin(radians)) / 2f;
					break;
				default:
					offsetY = CellY + CellHeight - (TextBounds.Height * (float)Math.Cos(radians) - TextBounds.Width * (float)Math.Sin(radians)) / 2f;
					break;
				}
				target.SetTransform(new Matrix(ShrinkScale, 0f, 0f, ShrinkScale, 0f, 0f));
				target.GetTransform().Translate(offsetX, offsetY, MatrixOrder.Append);
			}
		}
		else if (TextRotation < -1E-45f)
		{
			switch (VerticalAlign)
			{
			case B.TextAlignmentType.Top:
				offsetY = CellY + TextBounds.Height * (float)Math.Cos(radians);
				break;
			case B.TextAlignmentType.Bottom:
				offsetY = CellY + CellHeight - TextBounds.Width * (float)Math.Sin(0.0 - radians);
				break;
			default:
				if (VerticalAlign == B.TextAlignmentType.Center)
				{
					offsetY = CellY + (CellHeight - TextBounds.Width * (float)Math.Sin(0.0 - radians) + TextBounds.Height * (float)Math.Cos(radians)) / 2f;
				}
				else
				{
					offsetY = CellY + TextBounds.Height * (float)Math.Cos(radians);
				}
				break;
			}
			switch (HorizontalAlign)
			{
			case B.TextAlignmentType.Left:
			case B.TextAlignmentType.Justify:
				// x is shifted by the distance from the anchor to the cell bottom over the
				// tangent; at ±90 the tangent is very large and the shift is close to zero.
				offsetX = CellX - (CellHeight - (offsetY - CellY)) / (float)Math.Tan(0.0 - radians);
				break;
			case B.TextAlignmentType.Right:
				offsetX = CellX - (CellHeight - (offsetY - CellY)) / (float)Math.Tan(0.0 - radians) + CellWidth - TextBounds.Height / (float)Math.Sin(0.0 - radians);
				break;
			case B.TextAlignmentType.Center:
			case B.TextAlignmentType.CenterAcross:
				offsetX = CellX - (CellHeight - (offsetY - CellY)) / (float)Math.Tan(0.0 - radians) + (CellWidth - TextBounds.Height / (float)Math.Sin(0.0 - radians)) / 2f;
				break;
			}
			target.SetTransform(new Matrix(ShrinkScale, 0f, 0f, ShrinkScale, 0f, 0f));
			target.GetTransform().Translate(offsetX, offsetY, MatrixOrder.Append);
		}
		else if (TextRotation > float.Epsilon)
		{
			switch (VerticalAlign)
			{
			case B.TextAlignmentType.Top:
				offsetY = CellY + TextBounds.Height * (float)Math.Cos(radians) + TextBounds.Width * (float)Math.Sin(radians);
				break;
			case B.TextAlignmentType.Bottom:
				offsetY = CellY + CellHeight;
				break;
			default:
				if (VerticalAlign == B.TextAlignmentType.Center)
				{
					offsetY = CellY + (CellHeight + TextBounds.Height * (float)Math.Cos(radians) + TextBounds.Width * (float)Math.Sin(radians)) / 2f;
				}
				else
				{
					offsetY = CellY + CellHeight - (TextBounds.Height * (float)Math.Cos(radians) - TextBounds.Width * (float)Math.Sin(radians)) / 2f;
				}
				break;
			}
			switch (HorizontalAlign)
			{
			case B.TextAlignmentType.Left:
			case B.TextAlignmentType.Justify:
				offsetX = CellX + TextBounds.Height / (float)Math.Sin(radians) + (CellHeight - (offsetY - CellY)) / (float)Math.Tan(radians);
				break;
			case B.TextAlignmentType.Right:
				offsetX = CellX + CellWidth + (CellHeight - (offsetY - CellY)) / (float)Math.Tan(radians);
				break;
			case B.TextAlignmentType.Center:
			case B.TextAlignmentType.CenterAcross:
				offsetX = CellX + (CellWidth + TextBounds.Height / (float)Math.Sin(radians)) / 2f + (CellHeight - (offsetY - CellY)) / (float)Math.Tan(radians);
				break;
			}
			target.SetTransform(new Matrix(ShrinkScale, 0f, 0f, ShrinkScale, 0f, 0f));
			target.GetTransform().Translate(offsetX, offsetY, MatrixOrder.Append);
		}
	}
	/// <summary>
	/// Sets TextGroup's own transform. Rotated text gets ShrinkScale scaling with a rotation by
	/// -TextRotation about the origin, leaving placement to PositionRotatedText or
	/// PositionVerticalText on the outer group. Unrotated text gets scaling with an appended
	/// translation to TextBounds' left and bottom, and ShrinkScale is then reset to 1.
	/// </summary>
	public void ApplyTextTransform(DrawingElement target)
	{
		if (TextRotation < -1E-45f || TextRotation > float.Epsilon)
		{
			float angle = 0f - TextRotation;
			target.SetTransform(new Matrix(ShrinkScale, 0f, 0f, ShrinkScale, 0f, 0f));
			target.GetTransform().RotateAt(angle, new PointF(0f, 0f));
		}
		else
		{
			target.SetTransform(new Matrix(ShrinkScale, 0f, 0f, ShrinkScale, 0f, 0f));
			target.GetTransform().Translate(TextBounds.Left, TextBounds.Bottom, MatrixOrder.Append);
			ShrinkScale = 1f;
		}
	}
	/// <summary>
	/// Builds the cell's text group and passes it to TextLayer.ahqk, so BeginText must have run.
	/// The steps run in order: font preparation, optional black recolouring, layout through
	/// RendererFactory, LayoutText, transforms, anchor, span layer, hyperlink and clip. A clip
	/// value of false forces clipping to the cell rectangle for 0 and ±90 text; other rotations are
	/// never clipped here.
	/// </summary>
	private void RenderText(bool clip)
	{
		bool isDirty = CellModel.IsDirty();
		// Vertical text, and non-dirty right-aligned date or number cells whose style passes
		// FontScale.axpu, use the one-argument overload on the runs. Otherwise the four-argument
		// overload with the edit language runs when clip is false, the style test passes, or the
		// alignment is Distributed or Justify; if none holds, no preparation happens.
		if (CellModel.IsVerticalText() || (!isDirty && CellModel.HorizontalAlign() == B.TextAlignmentType.Right && (CellModel.ValueType() == B.CellValueType.IsDateTime || CellModel.ValueType() == B.CellValueType.IsNumeric) && FontScale.axpu(CellModel.CellStyle())))
		{
			FontScale.axpu(CellModel.Items());
		}
		else if (!clip || FontScale.axpu(CellModel.CellStyle()) || CellModel.HorizontalAlign() == B.TextAlignmentType.Distributed || CellModel.HorizontalAlign() == B.TextAlignmentType.Justify)
		{
			FontScale.axpu(CellModel.Items(), options.DefaultEditLanguage, isDirty, CellModel.isSelected);
		}
		// Black-and-white output recolours the fonts on the run objects of CellModel.Items() in
		// place, so the change stays on those objects.
		if (BlackAndWhite)
		{
			foreach (RichTextRun run in CellModel.Items())
			{
				if (run.buxz != null)
				{
					run.buxz.Color = Color.Black;
				}
			}
		}
		// The sheet's akdr() factor from workbookRenderer.acyr goes into the layout alongside
		// Scale and the layout size.
		float sheetScale = ((RenderOptions)workbookRenderer.acyr[SheetCells.cbmq.Index]).akdr();
		textLayout = RendererFactory.CreateRenderer(CellModel, LayoutWidth, LayoutHeight, sheetScale, Scale, Visitor, CellModel.IsVerticalText(), options);
		TextGroup = new DrawingElement();
		textLayout.tii(TextGroup);
		// LayoutText reads textLayout, so it must follow CreateRenderer; it sets TextBounds and
		// ShrinkScale, which the transforms below use.
		LayoutText();
		DrawingElement placedGroup = new DrawingElement();
		ApplyTextTransform(TextGroup);
		// ±90 uses PositionVerticalText on the outer group, other non-zero angles
		// PositionRotatedText; 0 and 255 leave placedGroup without a transform.
		if (TextRotation != 0f && TextRotation != 255f)
		{
			if (TextRotation == 90f || TextRotation == -90f)
			{
				PositionVerticalText(placedGroup);
			}
			else
			{
				this.PositionRotatedText(placedGroup);
			}
		}
		placedGroup.ahqk(TextGroup);
		float padding = 0f;
		// Cell rectangle inset by 0.25 on each side (padding is 0), e.g. a 100x20 cell at (10, 5)
		// gives (10.25, 5.25, 99.5, 19.5); it serves as the clip and as the span layer's area.
		RectangleF rectangle = new RectangleF(CellX - padding + 0.25f, CellY + 0.25f, CellWidth + padding + 0f - 0.5f, CellHeight - 0.5f);
		DrawingElement textGroup = new DrawingElement();
		if (options.chcu)
		{
			textGroup.SetAnchor(new LineStyle2(LineCapKind.Text, SheetCells.cbmq.Index, CellModel.FirstRow()));
		}
		textGroup.ahqk(placedGroup);
		// Spanning cells with 0 or ±90 rotation get an fjd layer over the rectangle shifted by
		// PageOffset. Title cells get one only when every RowTitle bit is set, and it is built
		// with TitleFlags.RowTitle.
		if (CellModel.RowSpan() > 1 || CellModel.VisibleSpan() > 1)
		{
			if (HasTitle())
			{
				if ((TitleKind & TitleFlags.RowTitle) == TitleFlags.RowTitle && (TextRotation == 0f || TextRotation == 90f || TextRotation == -90f))
				{
					textGroup.SetLayer(new fjd(new RectangleF(rectangle.X + PageOffset.X, rectangle.Y + PageOffset.Y, rectangle.Width, rectangle.Height), SheetCells.cbmq.DisplayRightToLeft, TitleFlags.RowTitle, PageOffset));
					textGroup.GetLayer().axev(LineCapKind.Text);
				}
			}
			else if (TextRotation == 0f || TextRotation == 90f || TextRotation == -90f)
			{
				textGroup.SetLayer(new fjd(new RectangleF(rectangle.X + PageOffset.X, rectangle.Y + PageOffset.Y, rectangle.Width, rectangle.Height), SheetCells.cbmq.DisplayRightToLeft, PageOffset));
				textGroup.GetLayer().axev(LineCapKind.Text);
			}
		}
		// The link covers TextBounds, with backslashes turned into forward slashes; HasLink is
		// cleared so the link is attached once.
		if (HasLink)
		{
			TextElement link = new TextElement(TextBounds, LinkAddress.Replace('\\', '/'));
			textGroup.SetStyle(link);
			HasLink = false;
		}
		if (TextRotation == 0f || TextRotation == 90f || TextRotation == -90f)
		{
			// 0 and ±90 text is clipped when clip is false or when the layout's axpb/axpc size
			// exceeds the rectangle.
			if (!clip || textLayout.axpb > rectangle.Width || textLayout.axpc > rectangle.Height)
			{
				textGroup.SetClip(new FilledShape(rectangle));
			}
			TextLayer.ahqk(textGroup);
		}
		else
		{
			TextLayer.ahqk(textGroup);
		}
	}
	/// <summary>
	/// OverlayGroup must exist before AddOverlay; EndOverlay wraps it in a clipped group for
	/// ResultGroup.ahqk.
	/// </summary>
	internal void BeginOverlay()
	{
		OverlayGroup = new DrawingElement();
	}
	public void AddOverlay(IDrawable2 item)
	{
		OverlayGroup.ahqk(item);
	}
	public void EndOverlay()
	{
		EndOverlay(null);
	}
	public void EndOverlay(FilledShape clip)
	{
		DrawingElement group = new DrawingElement();
		group.SetClip(clip);
		group.ahqk(OverlayGroup);
		ResultGroup.ahqk(group);
	}
	/// <summary>
	/// For each BarKeys entry found in CellModel.aoss, the group from qgz for the cell box and
	/// alignments is passed to FillLayer.ahqk, so BeginBackground must have run. When qha() is
	/// false the cell's runs are cleared from CellModel.Items(), so text rendered for the cell
	/// afterwards has no runs.
	/// </summary>
	internal void DrawBars()
	{
		if (CellModel.aoss != null && CellModel.aoss.Count > 0)
		{
			RectangleF rectangleF = new RectangleF(CellX, CellY, CellWidth, CellHeight);
			foreach (string key in BarKeys)
			{
				BarRendererBase barRenderer = (BarRendererBase)CellModel.aoss[key];
				if (barRenderer != null)
				{
					DrawingElement group = barRenderer.qgz(rectangleF, Scale, HorizontalAlign, VerticalAlign);
					if (group != null)
					{
						FillLayer.ahqk(group);
						if (!barRenderer.qha() && CellModel.Items() != null)
						{
							CellModel.Items().Clear();
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Direct drawing records only a placeholder, so a shape already given to a target is skipped
	/// by EndBorders. Otherwise the new entry carries whether this side is modified in
	/// CellModel.previousStyle; the first entry for a key stays unless ShouldReplace prefers the
	/// newcomer.
	/// </summary>
	private void RegisterBorder(int side, bool drawDirectly, long key, IDrawable2 shape, B.CellBorderType lineStyle, Color color)
	{
		if (drawDirectly)
		{
			borderEntries[key] = new BorderEntry(EmptyBorder, B.CellBorderType.None, Color.Empty);
			return;
		}
		bool modified = this.IsBorderModified(side, CellModel.previousStyle);
		BorderEntry entry = new BorderEntry(shape, lineStyle, color, modified);
		if (borderEntries.Contains(key))
		{
			BorderEntry existing = (BorderEntry)borderEntries[key];
			if (this.ShouldReplace(existing, entry))
			{
				borderEntries[key] = entry;
			}
		}
		else
		{
			borderEntries[key] = entry;
		}
	}
	/// <summary>
	/// A placeholder entry (type None with EmptyBorder) is never replaced, which is what keeps
	/// interior span edges blocked; any other entry yields to a candidate whose HasHigherPriority
	/// returns true.
	/// </summary>
	private bool ShouldReplace(BorderEntry existing, BorderEntry candidate)
	{
		if ((!(existing.GetBorderType() == B.CellBorderType.None) || existing.GetStyle() != EmptyBorder) && candidate.HasHigherPriority(existing))
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Enabled cells and a null style report unmodified; diagonal sides 4 and 5 also report false.
	/// </summary>
	private bool IsBorderModified(int side, B.Style style)
	{
		if (CellModel.isEnabled || style == null)
		{
			return false;
		}
		switch (side)
		{
		case 0:
			return style.IsModified(B.StyleModifyFlag.LeftBorder);
		case 1:
			return style.IsModified(B.StyleModifyFlag.TopBorder);
		case 2:
			return style.IsModified(B.StyleModifyFlag.RightBorder);
		case 3:
			return style.IsModified(B.StyleModifyFlag.BottomBorder);
		default:
			return false;
		}
	}
	/// <summary>
	/// Packs an edge into a long so cells sharing an edge share a key: row shifted left 21 bits,
	/// plus column times 2, plus 1 for vertical edges. The right edge of (r, c) equals the left
	/// edge of (r, c+1), and the bottom of (r, c) the top of (r+1, c). E.g. row 3, column 5, right
	/// edge: 3*2097152 + 12 + 1 = 6291469, the same as the left edge of column 6. Diagonal keys are
	/// negated, so for non-negative rows they stay below zero and never meet an edge key.
	/// </summary>
	internal static long GetBorderKey(long row, long column, B.BorderType borderType)
	{
		switch (borderType)
		{
		case B.BorderType.LeftBorder:
			return (row << 21) + (column << 1) + 1;
		case B.BorderType.TopBorder:
			return (row << 21) + (column << 1);
		case B.BorderType.RightBorder:
			return (row << 21) + ((column + 1) << 1) + 1;
		case B.BorderType.BottomBorder:
			return ((row + 1) << 21) + (column << 1);
		case B.BorderType.DiagonalUp:
			return -(((row + 1) << 21) + (column << 1));
		case B.BorderType.DiagonalDown:
			return -(((row + 1) << 21) + (column << 1) + 1);
		default:
			throw new B.CellsException(B.ExceptionType.InvalidData, "Error border type: " + borderType);
		}
	}

	/// <summary>
	/// The shared renderer whose tables cache gradient PNG bytes, solid brushes and per-sheet
	/// render options.
	/// </summary>
	[FieldFlag]
	internal WorkbookRenderer workbookRenderer;
	[FieldFlag]
	private Aspose.Cells.Rendering.ImageOrPrintOptions options;
	/// <summary>
	/// Edge markers read by GetEdgeInset: only a value of exactly 0.0 enables the half-width inset
	/// on that outer edge; the default -1.0 leaves it off.
	/// </summary>
	internal double LeftBorderMarker = -1.0;
	internal double TopBorderMarker = -1.0;
	internal double RightBorderMarker = -1.0;
	internal double BottomBorderMarker = -1.0;
	/// <summary>
	/// Added to the rectangle of the span layer built in RenderText.
	/// </summary>
	internal PointF PageOffset;
	/// <summary>
	/// Receives each End method's group in call order; must be set before any End method runs.
	/// </summary>
	internal DrawingElement ResultGroup;
	/// <summary>
	/// Visible range: caps the border walk in DrawBorders, picks the outer edges in GetEdgeInset
	/// and bounds the join resolver in EndBorders.
	/// </summary>
	internal int FirstRow;
	internal int FirstColumn;
	internal int LastRow;
	internal int LastColumn;
	/// <summary>
	/// Read by LayoutText, the rotation placement methods and DrawBars; LayoutText replaces General
	/// with the cell's own alignment.
	/// </summary>
	internal B.TextAlignmentType HorizontalAlign = B.TextAlignmentType.Left;
	internal B.TextAlignmentType VerticalAlign = B.TextAlignmentType.Top;
	/// <summary>
	/// Cell box in output units; for spans, DrawBackground and DrawBorders derive per-column
	/// positions from CellX.
	/// </summary>
	internal float CellHeight;
	internal float CellWidth;
	internal float CellX;
	internal float CellY;
	/// <summary>
	/// Size passed to RendererFactory.CreateRenderer for the text layout.
	/// </summary>
	internal float LayoutWidth;
	internal float LayoutHeight;
	/// <summary>
	/// Solid fill colour; all-zero ARGB with no pattern means no solid fill is drawn.
	/// </summary>
	internal Color FillColor;
	/// <summary>
	/// Skips backgrounds and forces black borders and text runs.
	/// </summary>
	internal bool BlackAndWhite;
	/// <summary>
	/// Six slots (0 left, 1 top, 2 right, 3 bottom, 4 diagonal up, 5 diagonal down), each null or
	/// [width, colour, line style]; rebuilt by BuildBorderSpecs and BuildDiagonalBorderSpecs.
	/// </summary>
	internal ArrayList BorderSpecs;
	/// <summary>
	/// Degrees: 0 is upright, ±90 use PositionVerticalText, 255 skips rotated placement, and other
	/// non-zero values also shear fills and borders of bordered single cells.
	/// </summary>
	internal float TextRotation;
	/// <summary>
	/// Shrink-to-fit factor, at most 1 when set by LayoutText; reset to 1 after each DrawText.
	/// </summary>
	internal float ShrinkScale = 1f;
	/// <summary>
	/// Starts true, which sends DrawGradientFill down the cached-bitmap path.
	/// </summary>
	private bool useImageCache = true;
	/// <summary>
	/// Border entries of the current pass, keyed by GetBorderKey.
	/// </summary>
	internal Hashtable borderEntries = new Hashtable();
	/// <summary>
	/// Shared sentinel, compared by reference, marking edges that are blocked or were already drawn
	/// directly.
	/// </summary>
	private static DrawingElement EmptyBorder = new DrawingElement();
	/// <summary>
	/// Holds RotatedBorderGroup and the emitted border shapes during EndBorders.
	/// </summary>
	internal DrawingElement ClipGroup;
	[FieldFlag]
	internal ShapeVisitor Visitor;
	internal string TextKey;
	internal RectangleF TextBounds;
	internal float ExtraWidth;
	internal float ExtraHeight;
	/// <summary>
	/// Layout built by RenderText; LayoutText, ComputeShrinkScale and PositionRotatedText read its
	/// lines and sizes.
	/// </summary>
	private FontScale textLayout;
	[FieldFlag]
	internal B.Cells SheetCells;
	internal string Tag;
	internal bool HasLink;
	internal string LinkAddress;
	internal DrawingElement TextGroup;
	internal DrawingElement OverlayGroup;
	[FieldFlag]
	internal WorksheetCellModel CellModel;
	/// <summary>
	/// Scale[0] multiplies column widths and horizontal margins, Scale[1] row heights, border
	/// widths and vertical margins.
	/// </summary>
	internal double[] Scale;
	internal DrawingElement TextLayer;
	internal DrawingElement GridLayer;
	internal DrawingElement FillLayer;
	internal DrawingElement ContentLayer;
	/// <summary>
	/// Receives sheared fills and borders of rotated-text cells; passed to ClipGroup.ahqk in
	/// EndBorders.
	/// </summary>
	internal DrawingElement RotatedBorderGroup;
	internal TitleFlags TitleKind;
}
