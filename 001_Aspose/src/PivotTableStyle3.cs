/// <summary>
/// Builds one fixed pivot table style. The constructor registers the table style under a name taken
/// from the string table. Each Apply method pairs StyleKind values with fresh Aspose.Cells.Style
/// objects from a matching Create helper and passes the pairs to SetElementStyle. The row-style
/// overrides each return a single new style. Colors are limited to black, white, grays and RGB
/// 128,128,0, and borders are set through SetBorder.
/// </summary>
internal sealed class PivotTableStyle3 : PivotTableStyleBuilder {
	
	internal PivotTableStyle3(Aspose.Cells.WorksheetCollection worksheets, Aspose.Cells.Pivot.PivotTable pivotTable) : base(worksheets, pivotTable) {
		// Runs in the constructor, so the table style exists before any Apply or style method can
		// be called on this instance.
		this.CreateTableStyle(StringTable.Get(-301172894));
	}
	
	public Aspose.Cells.Style CreateBodyStyle(StyleKind kind) {
		// A new Style on every call means no two element pairs share or change the same instance.
		Aspose.Cells.Style e = new Aspose.Cells.Style(Worksheets);
		// Kinds not listed below get the new style unchanged.
		switch (kind) {
		case StyleKind.Data:
			e.SetBorder(3, StringTable.Get(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(128, 128, 0).ToArgb(), 0d);
			break;
		case StyleKind.LeftAligned:
			e.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Left;
			break;
		case StyleKind.RightAligned:
			e.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Right;
			break;
		}
		return e;
	}
	
	public override void ApplyWholeTableStyle() {
		// Data gets only the colored border, and the two aligned kinds get only their horizontal
		// alignment.
		SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.WholeTable, new CellStylePair[]{new CellStylePair(StyleKind.Data, CreateBodyStyle(StyleKind.Data)), new CellStylePair(StyleKind.LeftAligned, CreateBodyStyle(StyleKind.LeftAligned)), new CellStylePair(StyleKind.RightAligned, CreateBodyStyle(StyleKind.RightAligned))});
	}
	
	public override Aspose.Cells.Style HeaderRowStyle() {
		// Same settings as GrandTotalRowStyle: bold white 11-point text on a solid black fill,
		// with a black border.
		Aspose.Cells.Style e = new Aspose.Cells.Style(Worksheets){Font = { IsBold = true, Size = 11, Color = System.Drawing.Color.White }, Pattern = Aspose.Cells.BackgroundType.Solid, ForegroundColor = System.Drawing.Color.Black};
		e.SetBorder(3, StringTable.Get(-301365065), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
		return e;
	}
	
	public override Aspose.Cells.Style FirstSubtotalRowStyle() {
		// Has only the gray fill and bold text, with no border, unlike the second and third
		// subtotal styles.
		return new Aspose.Cells.Style(Worksheets){Font = { IsBold = true }, Pattern = Aspose.Cells.BackgroundType.Solid, ForegroundColor = System.Drawing.Color.FromArgb(192, 192, 192)};
	}
	
	public override Aspose.Cells.Style SecondSubtotalRowStyle() {
		Aspose.Cells.Style e = new Aspose.Cells.Style(Worksheets){Font = { IsBold = true }};
		e.SetBorder(5, StringTable.Get(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
		return e;
	}
	
	public override Aspose.Cells.Style ThirdSubtotalRowStyle() {
		// The text and the border use the same gray, RGB 128,128,128.
		Aspose.Cells.Style e = new Aspose.Cells.Style(Worksheets){Font = { IsBold = true, Color = System.Drawing.Color.FromArgb(128, 128, 128) }};
		e.SetBorder(5, StringTable.Get(-301360926), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(128, 128, 128).ToArgb(), 0d);
		return e;
	}
	
	public Aspose.Cells.Style CreateTitleStyle(StyleKind kind) {
		// Ignores kind, so Title and Header in the first-row subheading both get the same bold
		// 18-point style.
		return new Aspose.Cells.Style(Worksheets){Font = { IsBold = true, Size = 18 }};
	}
	
	public override void ApplyFirstRowSubheadingStyle() {
		SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, new CellStylePair[]{new CellStylePair(StyleKind.Title, CreateTitleStyle(StyleKind.Title)), new CellStylePair(StyleKind.Header, CreateTitleStyle(StyleKind.Header))});
	}
	
	public Aspose.Cells.Style CreateSecondRowStyle(StyleKind kind) {
		Aspose.Cells.Style e = new Aspose.Cells.Style(Worksheets);
		// Header and Data share bold white text on a solid RGB 128,128,0 fill, Bordered gets only
		// a border, and any other kind stays plain.
		switch (kind) {
		case StyleKind.Bordered:
			e.SetBorder(0, StringTable.Get(-301361006), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(128, 128, 0).ToArgb(), 0d);
			break;
		case StyleKind.Header:
		case StyleKind.Data:
			e.Font.IsBold = true;
			e.Font.Color = System.Drawing.Color.White;
			e.Pattern = Aspose.Cells.BackgroundType.Solid;
			e.ForegroundColor = System.Drawing.Color.FromArgb(128, 128, 0);
			break;
		}
		return e;
	}
	
	public override void ApplySecondRowSubheadingStyle() {
		SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, new CellStylePair[]{new CellStylePair(StyleKind.Data, CreateSecondRowStyle(StyleKind.Data)), new CellStylePair(StyleKind.Bordered, CreateSecondRowStyle(StyleKind.Bordered)), new CellStylePair(StyleKind.Header, CreateSecondRowStyle(StyleKind.Header))});
	}
	
	public Aspose.Cells.Style CreateThirdRowStyle(StyleKind kind) {
		// Ignores kind, so Label and Header get the same bold text and black border.
		Aspose.Cells.Style g = new Aspose.Cells.Style(Worksheets){Font = { IsBold = true }};
		g.SetBorder(0, StringTable.Get(-301361020), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
		return g;
	}
	
	public override void ApplyThirdRowSubheadingStyle() {
		SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.ThirdRowSubheading, new CellStylePair[]{new CellStylePair(StyleKind.Label, CreateThirdRowStyle(StyleKind.Label)), new CellStylePair(StyleKind.Header, CreateThirdRowStyle(StyleKind.Header))});
	}
	
	public Aspose.Cells.Style CreateLastRowStyle(StyleKind kind) {
		// Ignores kind, and ApplyLastRowSubheadingStyle pairs it only with LastItem.
		Aspose.Cells.Style g = new Aspose.Cells.Style(Worksheets){Font = { Color = System.Drawing.Color.FromArgb(128, 128, 0) }};
		g.SetBorder(4, StringTable.Get(-301361006), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(128, 128, 0).ToArgb(), 0d);
		return g;
	}
	
	public override void ApplyLastRowSubheadingStyle() {
		SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.LastRowSubheading, new CellStylePair[]{new CellStylePair(StyleKind.LastItem, CreateLastRowStyle(StyleKind.LastItem))});
	}
	
	public override Aspose.Cells.Style GrandTotalRowStyle() {
		Aspose.Cells.Style e = new Aspose.Cells.Style(Worksheets){Font = { IsBold = true, Size = 11, Color = System.Drawing.Color.White }, Pattern = Aspose.Cells.BackgroundType.Solid, ForegroundColor = System.Drawing.Color.Black};
		e.SetBorder(3, StringTable.Get(-301365065), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
		return e;
	}
}
