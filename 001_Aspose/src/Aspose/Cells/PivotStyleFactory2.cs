/*
 * Defines a pivot table style with black, white and gray colours by overriding the base builder's
 * per-element hooks. The constructor registers the style under a name from StringTable. Each
 * RowStyle override returns a single Style for its element. Each Apply override builds one or two
 * Styles, pairs each with a StyleKind value and passes them to SetElementStyle. Every Style is
 * created new against the same Worksheets collection, so no two elements share an instance.
 */
using System.Drawing;

namespace Aspose.Cells
{
	internal sealed class PivotStyleFactory2 : PivotTableStyleBuilder
	{
		internal PivotStyleFactory2(WorksheetCollection worksheets, Aspose.Cells.Pivot.PivotTable pivotTable)
			: base(worksheets, pivotTable)
		{
			CreateTableStyle(StringTable.GetString(-301173727));
		}

		/// <summary>
		/// Right alignment is set only for kind 53; any other kind returns a default Style.
		/// </summary>
		public Style CreateRightAlignedStyle(StyleKind kind)
		{
			Style style = new Style(Worksheets);
			if (kind == (StyleKind)53)
			{
				style.HorizontalAlignment = TextAlignmentType.Right;
			}
			return style;
		}

		/// <summary>
		/// The whole-table element gets one entry: the right-aligned style for kind 53.
		/// </summary>
		public override void ApplyWholeTableStyle()
		{
			SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.WholeTable, new CellStylePair[] { new CellStylePair((StyleKind)53, CreateRightAlignedStyle((StyleKind)53)) });
		}

		/// <summary>
		/// Bold 11-point white text on a solid black fill; GrandTotalRowStyle builds the same
		/// settings.
		/// </summary>
		public override Style HeaderRowStyle()
		{
			Style style = new Style(Worksheets);
			Font font = style.Font;
			font.IsBold = true;
			font.Size = 11;
			font.Color = Color.White;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.Black;
			return style;
		}

		/// <summary>
		/// Unlike the header row, the font size keeps the Style default. The fill is a muted
		/// blue-gray.
		/// </summary>
		public override Style FirstSubtotalRowStyle()
		{
			Style style = new Style(Worksheets);
			Font font = style.Font;
			font.IsBold = true;
			font.Color = Color.White;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(102, 102, 153);
			return style;
		}

		/// <summary>
		/// Bold text with black borders at indices 5 and 0, both using the same line style string.
		/// ThirdSubtotalRowStyle uses the same indices with a different string.
		/// </summary>
		public override Style SecondSubtotalRowStyle()
		{
			Style style = new Style(Worksheets);
			Font font = style.Font;
			font.IsBold = true;
			style.SetBorder(5, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0.0);
			style.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0.0);
			return style;
		}

		/// <summary>
		/// Gray text with no fill, bordered at the same indices as the second subtotal row.
		/// </summary>
		public override Style ThirdSubtotalRowStyle()
		{
			Style style = new Style(Worksheets);
			Font font = style.Font;
			font.IsBold = true;
			font.Color = Color.FromArgb(128, 128, 128);
			style.SetBorder(5, StringTable.GetString(-301360926), ColorType.RGB, Color.Black.ToArgb(), 0.0);
			style.SetBorder(0, StringTable.GetString(-301360926), ColorType.RGB, Color.Black.ToArgb(), 0.0);
			return style;
		}

		/// <summary>
		/// Bold 12-point white text on solid gray, one point larger than the header row.
		/// </summary>
		public Style CreateGrayHeaderStyle(StyleKind kind)
		{
			Style style = new Style(Worksheets);
			Font font = style.Font;
			font.IsBold = true;
			font.Size = 12;
			font.Color = Color.White;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(128, 128, 128);
			return style;
		}

		/// <summary>
		/// Kinds 0 and 10 each get their own Style instance.
		/// </summary>
		public override void ApplyFirstRowSubheadingStyle()
		{
			SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, new CellStylePair[] { new CellStylePair((StyleKind)0, CreateGrayHeaderStyle((StyleKind)0)), new CellStylePair((StyleKind)10, CreateGrayHeaderStyle((StyleKind)10)) });
		}

		/// <summary>
		/// Every kind gets a silver fill; only kind 0 also gets a border at index 3.
		/// </summary>
		public Style CreateFirstSubheaderStyle(StyleKind kind)
		{
			Style style = new Style(Worksheets);
			style.Font.IsBold = true;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(192, 192, 192);
			if ((int)kind == 0)
			{
				style.SetBorder(3, StringTable.GetString(-301360931), ColorType.RGB, Color.Black.ToArgb(), 0.0);
				return style;
			}
			return style;
		}

		public override void ApplySecondRowSubheadingStyle()
		{
			SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, new CellStylePair[] { new CellStylePair((StyleKind)0, CreateFirstSubheaderStyle((StyleKind)0)), new CellStylePair((StyleKind)10, CreateFirstSubheaderStyle((StyleKind)10)) });
		}

		/// <summary>
		/// Kind 2 adds white text on black with a gray (150,150,150) border at index 3, and kind 10
		/// adds a black border at index 4. Every kind then receives black borders at indices 7, 5
		/// and 0.
		/// </summary>
		public Style CreateThirdSubheaderStyle(StyleKind kind)
		{
			Style style = new Style(Worksheets);
			if (kind == (StyleKind)2)
			{
				style.Font.Color = Color.White;
				style.Pattern = BackgroundType.Solid;
				style.ForegroundColor = Color.Black;
				style.SetBorder(3, StringTable.GetString(-301360931), ColorType.RGB, Color.FromArgb(150, 150, 150).ToArgb(), 0.0);
			}
			else if (kind == (StyleKind)10)
			{
				style.SetBorder(4, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0.0);
			}
			style.SetBorder(7, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0.0);
			style.SetBorder(5, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0.0);
			style.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0.0);
			return style;
		}

		public override void ApplyThirdRowSubheadingStyle()
		{
			SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.ThirdRowSubheading, new CellStylePair[] { new CellStylePair((StyleKind)2, CreateThirdSubheaderStyle((StyleKind)2)), new CellStylePair((StyleKind)10, CreateThirdSubheaderStyle((StyleKind)10)) });
		}

		public Style CreateItalicStyle(StyleKind kind)
		{
			Style style = new Style(Worksheets);
			style.Font.IsItalic = true;
			return style;
		}

		/// <summary>
		/// The last-row subheading gets italic text only, with no fill or border.
		/// </summary>
		public override void ApplyLastRowSubheadingStyle()
		{
			SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.LastRowSubheading, new CellStylePair[] { new CellStylePair((StyleKind)30, CreateItalicStyle((StyleKind)15)) });
		}

		/// <summary>
		/// Same settings as HeaderRowStyle, built as a separate instance.
		/// </summary>
		public override Style GrandTotalRowStyle()
		{
			Style style = new Style(Worksheets);
			Font font = style.Font;
			font.IsBold = true;
			font.Size = 11;
			font.Color = Color.White;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.Black;
			return style;
		}
	}
}
