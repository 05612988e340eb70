/*
 * Defines one pivot table style by overriding the element hooks of PivotTableStyleBuilder. The
 * constructor sets HeaderRowFirst and then creates the table style under a name from StringTable.
 * Each Apply method builds one Style per StyleKind and passes the pairs to SetElementStyle for one
 * table element. Each Build method starts from a new Style, so variants share no state. The row
 * subheading hooks return null unless HasRowFieldSubtotals is true.
 */
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Tables;

internal sealed class PivotTableStyle4 : PivotTableStyleBuilder
{
	internal PivotTableStyle4(WorksheetCollection worksheets, Aspose.Cells.Pivot.PivotTable pivotTable) : base(worksheets, pivotTable)
	{
		// HeaderRowFirst is set before CreateTableStyle runs, so the flag is already in place when
		// that call happens.
		HeaderRowFirst = true;
		this.CreateTableStyle(StringTable.xjd(-301173370));
	}

	/// <summary>
	/// Kind 0 gets chyq codes 3 and 5 in mid grey (128,128,128). Any other kind, such as 45, gets
	/// only code 4 in black.
	/// </summary>
	public Style BuildWholeTableStyle(StyleKind kind)
	{
		Style style = new Style(Worksheets);
		if ((int)kind == 0)
		{
			style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(128, 128, 128).ToArgb(), 0);
			style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(128, 128, 128).ToArgb(), 0);
		}
		else
		{
			style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
		}
		return style;
	}

	public override void ApplyWholeTableStyle()
	{
		// Registers two whole-table variants. Kind 45 takes the non-zero branch of
		// BuildWholeTableStyle.
		SetElementStyle(TableStyleElementType.WholeTable, new CellStylePair[] { new CellStylePair((StyleKind)0, BuildWholeTableStyle((StyleKind)0)), new CellStylePair((StyleKind)45, BuildWholeTableStyle((StyleKind)45)) });
	}

	public override Style FirstHeaderCellStyle()
	{
		Style style = new Style(Worksheets);
		style.Font.IsBold = true;
		// Codes 3, 4 and 5 use one StringTable entry in black. Code 0 uses the entry shared with
		// most other methods here.
		style.chyq(3, StringTable.xjd(-301365065), ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
		style.chyq(4, StringTable.xjd(-301365065), ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
		style.chyq(5, StringTable.xjd(-301365065), ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
		return style;
	}

	/// <summary>
	/// Kind 40 gets chyq code 0 in black. Kind 17 gets bold text on a solid (128,128,0) fill. Any
	/// other kind returns an unmodified Style.
	/// </summary>
	public Style BuildHeaderRowStyle(StyleKind kind)
	{
		Style style = new Style(Worksheets);
		if (kind == (StyleKind)40)
		{
			style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
		}
		else
		{
			if (kind == (StyleKind)17)
			{
				style.Font.IsBold = true;
				style.Pattern = BackgroundType.Solid;
				style.ForegroundColor = System.Drawing.Color.FromArgb(128, 128, 0);
			}
		}
		return style;
	}

	public override void ApplyHeaderRowStyle()
	{
		SetElementStyle(TableStyleElementType.HeaderRow, new CellStylePair[] { new CellStylePair((StyleKind)17, BuildHeaderRowStyle((StyleKind)17)), new CellStylePair((StyleKind)40, BuildHeaderRowStyle((StyleKind)40)) });
	}

	public override Style FirstRowSubheadingStyle()
	{
		Style result = null;
		// Returns null when HasRowFieldSubtotals is false, so callers must accept a missing style.
		if (HasRowFieldSubtotals)
		{
			result = new Style(Worksheets);
			result.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
		}
		return result;
	}

	public override Style SecondRowSubheadingStyle()
	{
		// Same condition and same style as FirstRowSubheadingStyle.
		Style result = null;
		if (HasRowFieldSubtotals)
		{
			result = new Style(Worksheets);
			result.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
		}
		return result;
	}

	public override Style ThirdRowSubheadingStyle()
	{
		// Same condition and same style as FirstRowSubheadingStyle.
		Style result = null;
		if (HasRowFieldSubtotals)
		{
			result = new Style(Worksheets);
			result.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
		}
		return result;
	}

	public override Style FirstSubtotalRowStyle()
	{
		// Bold text on a solid (128,128,0) fill, with chyq code 0 in grey (128,128,128).
		Style style = new Style(Worksheets);
		style.Font.IsBold = true;
		style.Pattern = BackgroundType.Solid;
		style.ForegroundColor = System.Drawing.Color.FromArgb(128, 128, 0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(128, 128, 128).ToArgb(), 0);
		return style;
	}

	public override Style SecondSubtotalRowStyle()
	{
		Style style = new Style(Worksheets);
		style.Font.IsBold = true;
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
		return style;
	}

	/// <summary>
	/// The only style here that sets a font size. Code 5 uses a StringTable entry different from
	/// code 0, and both use (128,0,0).
	/// </summary>
	public override Style GrandTotalRowStyle()
	{
		Style style = new Style(Worksheets);
		style.Font.IsBold = true;
		style.Font.Size = 12;
		style.chyq(5, StringTable.xjd(-301360931), ColorType.RGB, System.Drawing.Color.FromArgb(128, 0, 0).ToArgb(), 0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(128, 0, 0).ToArgb(), 0);
		return style;
	}

	/// <summary>
	/// Kind 11 returns early with bold (128,128,0) text on a solid (51,51,0) fill. Other kinds,
	/// such as 36, get only chyq code 3 in black.
	/// </summary>
	public Style BuildFirstSubtotalColumnStyle(StyleKind kind)
	{
		Style style = new Style(Worksheets);
		if (kind == (StyleKind)11)
		{
			style.Font.IsBold = true;
			style.Font.Color = System.Drawing.Color.FromArgb(128, 128, 0);
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = System.Drawing.Color.FromArgb(51, 51, 0);
			return style;
		}
		style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
		return style;
	}

	public override void ApplyFirstSubtotalColumnStyle()
	{
		SetElementStyle(TableStyleElementType.FirstSubtotalColumn, new CellStylePair[] { new CellStylePair((StyleKind)11, BuildFirstSubtotalColumnStyle((StyleKind)11)), new CellStylePair((StyleKind)36, BuildFirstSubtotalColumnStyle((StyleKind)36)) });
	}

	public override void ApplySecondSubtotalColumnStyle()
	{
		// Uses the inherited FirstSubtotalColumnStyle() rather than BuildFirstSubtotalColumnStyle,
		// and registers a single kind-10 variant.
		SetElementStyle(TableStyleElementType.SecondSubtotalColumn, new CellStylePair[] { new CellStylePair((StyleKind)10, FirstSubtotalColumnStyle()) });
	}

	public override void ApplyThirdSubtotalColumnStyle()
	{
		// Same single kind-10 variant as the second subtotal column.
		SetElementStyle(TableStyleElementType.ThirdSubtotalColumn, new CellStylePair[] { new CellStylePair((StyleKind)10, FirstSubtotalColumnStyle()) });
	}

	/// <summary>
	/// Matches BuildFirstSubtotalColumnStyle for kind 11. Other kinds draw chyq code 3 in (128,0,0)
	/// instead of black.
	/// </summary>
	public Style BuildFirstColumnSubheadingStyle(StyleKind kind)
	{
		Style style = new Style(Worksheets);
		if (kind == (StyleKind)11)
		{
			style.Font.IsBold = true;
			style.Font.Color = System.Drawing.Color.FromArgb(128, 128, 0);
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = System.Drawing.Color.FromArgb(51, 51, 0);
			return style;
		}
		style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(128, 0, 0).ToArgb(), 0);
		return style;
	}

	public override void ApplyFirstColumnSubheadingStyle()
	{
		SetElementStyle(TableStyleElementType.FirstColumnSubheading, new CellStylePair[] { new CellStylePair((StyleKind)11, BuildFirstColumnSubheadingStyle((StyleKind)11)), new CellStylePair((StyleKind)36, BuildFirstColumnSubheadingStyle((StyleKind)36)) });
	}

	/// <summary>
	/// Every kind is centred and gets chyq code 3 in (128,0,0). Kind 0 also gets code 8 first,
	/// while kind 10 ends up with code 3 only.
	/// </summary>
	public Style BuildLastColumnSubheadingStyle(StyleKind kind)
	{
		Style style = new Style(Worksheets);
		style.HorizontalAlignment = TextAlignmentType.Center;
		if ((int)kind == 0)
		{
			style.chyq(8, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(128, 0, 0).ToArgb(), 0);
		}
		style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(128, 0, 0).ToArgb(), 0);
		return style;
	}

	public override void ApplyLastColumnSubheadingStyle()
	{
		SetElementStyle(TableStyleElementType.LastColumnSubheading, new CellStylePair[] { new CellStylePair((StyleKind)0, BuildLastColumnSubheadingStyle((StyleKind)0)), new CellStylePair((StyleKind)10, BuildLastColumnSubheadingStyle((StyleKind)10)) });
	}

	/// <summary>
	/// Kind 0 is centred, with chyq codes 3 and 4 in (128,0,0). Kind 11 gets bold (128,128,0) text
	/// on a solid (51,51,0) fill. Other kinds stay unmodified.
	/// </summary>
	public Style BuildGrandTotalColumnStyle(StyleKind kind)
	{
		Style style = new Style(Worksheets);
		if ((int)kind == 0)
		{
			style.HorizontalAlignment = TextAlignmentType.Center;
			style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(128, 0, 0).ToArgb(), 0);
			style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb(128, 0, 0).ToArgb(), 0);
		}
		else
		{
			if (kind == (StyleKind)11)
			{
				style.Font.IsBold = true;
				style.Font.Color = System.Drawing.Color.FromArgb(128, 128, 0);
				style.Pattern = BackgroundType.Solid;
				style.ForegroundColor = System.Drawing.Color.FromArgb(51, 51, 0);
			}
		}
		return style;
	}

	public override void ApplyGrandTotalColumnStyle()
	{
		// Kind 11 is registered before kind 0, the reverse of the branch order in
		// BuildGrandTotalColumnStyle.
		SetElementStyle(TableStyleElementType.GrandTotalColumn, new CellStylePair[] { new CellStylePair((StyleKind)11, BuildGrandTotalColumnStyle((StyleKind)11)), new CellStylePair((StyleKind)0, BuildGrandTotalColumnStyle((StyleKind)0)) });
	}
}
