/*
 * Defines one pivot table style by overriding the element hooks of PivotTableStyleBuilder. The
 * constructor creates the named table style. Each Apply method pairs StyleKind values with Style
 * objects from a matching Create method and passes them to SetElementStyle for one
 * TableStyleElementType, while the header-row and second-row-subheading hooks return a single
 * Style instead. The styles use alignment, bold or italic fonts, sizes 11 and 12, black or grey
 * solid fills and black borders.
 */
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Tables;
using System.Drawing;
using System.Data;

internal sealed class PivotTableStyleBuilder10 : PivotTableStyleBuilder
{
	internal PivotTableStyleBuilder10(WorksheetCollection worksheets, Aspose.Cells.Pivot.PivotTable pivotTable) : base(worksheets, pivotTable)
	{
		this.CreateTableStyle(StringTable.GetString(-301172870));
	}

	/// <summary>
	/// Left and right column kinds get the matching horizontal alignment; any other kind returns a
	/// default Style.
	/// </summary>
	public Style CreateAlignedStyle(StyleKind kind)
	{
		Style result = new Style(this.Worksheets);
		switch (kind)
		{
		case StyleKind.LeftColumn:
			result.HorizontalAlignment = TextAlignmentType.Left;
			break;
		case StyleKind.RightColumn:
			result.HorizontalAlignment = TextAlignmentType.Right;
			break;
		}
		return result;
	}

	public override void ApplyWholeTableStyle()
	{
		base.SetElementStyle(TableStyleElementType.WholeTable, new CellStylePair[]
		{
			new CellStylePair(StyleKind.LeftColumn, this.CreateAlignedStyle(StyleKind.LeftColumn)),
			new CellStylePair(StyleKind.RightColumn, this.CreateAlignedStyle(StyleKind.RightColumn))
		});
	}

	/// <summary>
	/// Header row: bold white text on a solid black fill.
	/// </summary>
	public override Style HeaderRowStyle()
	{
		return new Style(this.Worksheets)
		{
			Font = 
			{
				IsBold = true,
				Color = Color.White
			},
			Pattern = BackgroundType.Solid,
			ForegroundColor = Color.Black
		};
	}

	/// <summary>
	/// Returns the same style for every kind: bold 11-point text with black borders applied through
	/// ApplyBorder indices 0 and 7.
	/// </summary>
	public Style CreateSubheadingStyle(StyleKind kind)
	{
		Style style = new Style(this.Worksheets);
		style.Font.IsBold = true;
		style.Font.Size = 11;
		style.ApplyBorder(0, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		style.ApplyBorder(7, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
		return style;
	}

	public override void ApplyFirstRowSubheadingStyle()
	{
		// The second pair uses StyleKind.Item when HasRowFieldSubtotals is true and ItemNoSubtotal
		// otherwise, but its style is built for Item in both cases.
		base.SetElementStyle(TableStyleElementType.FirstRowSubheading, new CellStylePair[]
		{
			new CellStylePair(StyleKind.Whole, this.CreateSubheadingStyle(StyleKind.Whole)),
			new CellStylePair(this.HasRowFieldSubtotals ? StyleKind.Item : StyleKind.ItemNoSubtotal, this.CreateSubheadingStyle(StyleKind.Item))
		});
	}

	/// <summary>
	/// Second-row subheadings differ from the default only in a 12-point font.
	/// </summary>
	public override Style SecondRowSubheadingStyle()
	{
		return new Style(this.Worksheets)
		{
			Font = 
			{
				Size = 12
			}
		};
	}

	public Style CreateThirdRowStyle(StyleKind kind)
	{
		Style style = new Style(this.Worksheets);
		// Label kind gets italic and Item kind bold, while any other kind stays plain; every kind
		// shares the solid grey fill of RGB 192,192,192.
		if (kind == StyleKind.Label)
		{
			style.Font.IsItalic = true;
		}
		else if (kind == StyleKind.Item)
		{
			style.Font.IsBold = true;
		}
		style.Pattern = BackgroundType.Solid;
		style.ForegroundColor = Color.FromArgb(192, 192, 192);
		return style;
	}

	public override void ApplyThirdRowSubheadingStyle()
	{
		// Same pairing rule as the first-row subheading: the StyleKind follows
		// HasRowFieldSubtotals, while the style is always the Item variant.
		base.SetElementStyle(TableStyleElementType.ThirdRowSubheading, new CellStylePair[]
		{
			new CellStylePair(StyleKind.Whole, this.CreateThirdRowStyle(StyleKind.Whole)),
			new CellStylePair(this.HasRowFieldSubtotals ? StyleKind.Item : StyleKind.ItemNoSubtotal, this.CreateThirdRowStyle(StyleKind.Item))
		});
	}

	/// <summary>
	/// Header gets white text on a black fill, and Whole gets bold 12-point text with a black
	/// border at index 0; other kinds return an unmodified Style.
	/// </summary>
	public Style CreateGrandTotalStyle(StyleKind kind)
	{
		Style style = new Style(this.Worksheets);
		switch (kind)
		{
		case StyleKind.Header:
		{
			style.Font.Color = Color.White;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.Black;
			return style;
		}
		case StyleKind.Whole:
		{
			style.Font.IsBold = true;
			style.Font.Size = 12;
			style.ApplyBorder(0, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
			return style;
		}
		default:
			return style;
		}
	}

	public override void ApplyGrandTotalRowStyle()
	{
		base.SetElementStyle(TableStyleElementType.GrandTotalRow, new CellStylePair[]
		{
			new CellStylePair(StyleKind.Header, this.CreateGrandTotalStyle(StyleKind.Header)),
			new CellStylePair(StyleKind.Whole, this.CreateGrandTotalStyle(StyleKind.Whole))
		});
	}
}
