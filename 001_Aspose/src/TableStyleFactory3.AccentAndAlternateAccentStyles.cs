/*
 * Builds two table styles that differ only in the name looked up for the style and in the theme
 * colour index used for their themed parts: 6 in the first method and 7 in the second. Each method
 * creates a TableStyleWrapper bound to the workbook's table style collection. It then repeatedly
 * creates a fresh Style, sets its font, fill, pattern and colours, and hands it to the wrapper for
 * one table element. Stripe fills are fixed grey RGB values, and four border elements share one
 * two-stop gradient with grey keyed colours. The wrapper returns with ten element styles assigned,
 * and no state is kept between calls.
 */
using System.Drawing;
using Aspose.Cells;

internal sealed partial class TableStyleFactory3
{
	/// <summary>
	/// Returns a new wrapper on every call. CreateAlternateAccentTableStyle repeats each step here
	/// with theme index 7 and a different name id, so a change to one method usually has to be
	/// mirrored in the other.
	/// </summary>
	internal static TableStyleWrapper CreateAccentTableStyle(WorksheetCollection worksheets)
	{
		// The wrapper takes both the TableStyles collection and the workbook of the passed
		// worksheets, so the result is tied to that workbook. Its name comes from the string table
		// by numeric id.
		TableStyleWrapper tableStyle = new TableStyleWrapper(worksheets.TableStyles, StringTable.GetString(-300969000), worksheets.GetWorkbook());
		Style style = null;
		// The null initialiser is replaced at once. Each element below gets its own new Style, so
		// no two elements are handed the same object, and later colour calls never touch a style
		// already given to the wrapper.
		style = new Style(worksheets);
		// Theme index 1 with zero tint and a white background. The four calls keyed by the
		// looked-up string then set slots 3, 4, 5 and 0 to theme index 6.
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		style.BackgroundColor = Color.White;
		style.SetColor(3, StringTable.GetString(-301361009), ColorType.Theme, 6, 0.0);
		style.SetColor(4, StringTable.GetString(-301361009), ColorType.Theme, 6, 0.0);
		style.SetColor(5, StringTable.GetString(-301361009), ColorType.Theme, 6, 0.0);
		style.SetColor(0, StringTable.GetString(-301361009), ColorType.Theme, 6, 0.0);
		// The whole-table and header-row styles go through SetElementStyle with the same second
		// argument, while every other element below uses SetStyleFor.
		tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, style);
		style = new Style(worksheets);
		// Header row: bold font and theme index 1 in slot 0. Only the slot-0 keyed colour is set
		// to theme 6, so keyed slots 3 to 5 keep the new Style's defaults.
		style.Font.IsBold = true;
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		style.SetColor(0, StringTable.GetString(-301361009), ColorType.Theme, 6, 0.0);
		tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, style);
		style = new Style(worksheets);
		// Color.FromArgb(...).ToArgb() packs alpha, red, green and blue into one int. Opaque black
		// gives 0xFF000000, which is -16777216 as a signed int.
		style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		style.Pattern = BackgroundType.Solid;
		// After the solid pattern, every slot gets grey 192, that is 0xFFC0C0C0 or -4144960.
		style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
		style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
		style.SetColor(3, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
		style.SetColor(4, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
		style.SetColor(5, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
		style.SetColor(0, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
		// The first stripe uses grey 192 and the second uses grey 223, so alternating rows differ
		// by 31 on each channel.
		tableStyle.SetStyleFor(TableStyleElement2.FirstRowStripe, style);
		style = new Style(worksheets);
		// Second stripe: slot 0 is grey 149, and the solid fill and keyed slots are grey 223, that
		// is 0xFFDFDFDF or -2105377.
		style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 149, 149, 149).ToArgb(), 0.0);
		style.Pattern = BackgroundType.Solid;
		style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
		style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
		style.SetColor(3, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
		style.SetColor(4, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
		style.SetColor(5, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
		style.SetColor(0, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.SecondRowStripe, style);
		style = new Style(worksheets);
		// First-column header: theme index 0 in slot 0, with a solid fill of theme 6 in slots 1
		// and 2 and in every keyed slot.
		style.SetColor(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.SetColor(1, ColorType.Theme, 6, 0.0);
		style.SetColor(2, ColorType.Theme, 6, 0.0);
		style.SetColor(3, StringTable.GetString(-301361009), ColorType.Theme, 6, 0.0);
		style.SetColor(4, StringTable.GetString(-301361009), ColorType.Theme, 6, 0.0);
		style.SetColor(5, StringTable.GetString(-301361009), ColorType.Theme, 6, 0.0);
		style.SetColor(0, StringTable.GetString(-301361009), ColorType.Theme, 6, 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.FirstColumnHeader, style);
		style = new Style(worksheets);
		// Last-column header: slot 0 uses theme 6 with a negative tint, while the fill and keyed
		// slots use theme 6 with a positive tint, so both come from the same theme colour.
		style.SetColor(0, ColorType.Theme, 6, -0.249977111117893);
		style.Pattern = BackgroundType.Solid;
		style.SetColor(1, ColorType.Theme, 6, 0.5999938962981048);
		style.SetColor(2, ColorType.Theme, 6, 0.5999938962981048);
		style.SetColor(3, StringTable.GetString(-301361009), ColorType.Theme, 6, 0.5999938962981048);
		style.SetColor(4, StringTable.GetString(-301361009), ColorType.Theme, 6, 0.5999938962981048);
		style.SetColor(5, StringTable.GetString(-301361009), ColorType.Theme, 6, 0.5999938962981048);
		style.SetColor(0, StringTable.GetString(-301361009), ColorType.Theme, 6, 0.5999938962981048);
		tableStyle.SetStyleFor(TableStyleElement2.LastColumnHeader, style);
		// One GradientData is built here and applied to four border styles. Its two arrays are
		// sized 2 and filled at matching indexes, so position i pairs with colour i: 0.0 with RGB
		// 248,225,98 and 1.0 with RGB 252,247,224, at angle 90.
		GradientData gradient = new GradientData();
		gradient.Angle = 90;
		gradient.StopPositions = new double[2];
		gradient.StopColors = new CellColor2[2];
		gradient.StopPositions[0] = 0.0;
		// Each stop gets its own CellColor2, so the two stops never refer to one object.
		CellColor2 startColor = new CellColor2(false);
		startColor.SetColor(ColorType.RGB, Color.FromArgb(255, 248, 225, 98).ToArgb());
		gradient.StopColors[0] = startColor;
		gradient.StopPositions[1] = 1.0;
		CellColor2 endColor = new CellColor2(false);
		endColor.SetColor(ColorType.RGB, Color.FromArgb(255, 252, 247, 224).ToArgb());
		gradient.StopColors[1] = endColor;
		style = new Style(worksheets);
		style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		// The keyed colours follow ApplyTo, so whatever ApplyTo writes, these four grey 153 calls
		// are applied last. Grey 153 is 0xFF999999 or -6710887.
		GradientData.ApplyTo(gradient, style);
		style.SetColor(3, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetColor(4, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetColor(5, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetColor(0, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		// The grand-total, first-row, first-column and last-column border styles are built by
		// identical steps; only the element passed to SetStyleFor differs.
		tableStyle.SetStyleFor(TableStyleElement2.GrandTotalBorder, style);
		style = new Style(worksheets);
		style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		// The same gradient instance is passed again and is not modified between calls, so all
		// four border styles use the same stops.
		GradientData.ApplyTo(gradient, style);
		style.SetColor(3, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetColor(4, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetColor(5, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetColor(0, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.FirstRowBorder, style);
		style = new Style(worksheets);
		style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		GradientData.ApplyTo(gradient, style);
		style.SetColor(3, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetColor(4, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetColor(5, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetColor(0, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.FirstColumnBorder, style);
		style = new Style(worksheets);
		style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		GradientData.ApplyTo(gradient, style);
		style.SetColor(3, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetColor(4, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetColor(5, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetColor(0, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.LastColumnBorder, style);
		// By this point ten element styles have been assigned, and the wrapper is returned without
		// further checks.
		return tableStyle;
	}

	/// <summary>
	/// Mirrors CreateAccentTableStyle step for step. It looks up name id -300969023 and uses theme
	/// index 7 wherever the first method uses 6. The RGB stripes, black text, gradient and grey
	/// border colours stay the same.
	/// </summary>
	internal static TableStyleWrapper CreateAlternateAccentTableStyle(WorksheetCollection worksheets)
	{
		// Same wrapper construction as the first method, so this style is also tied to the passed
		// worksheets' workbook.
		TableStyleWrapper tableStyle = new TableStyleWrapper(worksheets.TableStyles, StringTable.GetString(-300969023), worksheets.GetWorkbook());
		Style style = null;
		style = new Style(worksheets);
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		style.BackgroundColor = Color.White;
		// Keyed slots 3, 4, 5 and 0 get theme 7 with zero tint, on a white background and theme
		// index 1 in slot 0.
		style.SetColor(3, StringTable.GetString(-301361009), ColorType.Theme, 7, 0.0);
		style.SetColor(4, StringTable.GetString(-301361009), ColorType.Theme, 7, 0.0);
		style.SetColor(5, StringTable.GetString(-301361009), ColorType.Theme, 7, 0.0);
		style.SetColor(0, StringTable.GetString(-301361009), ColorType.Theme, 7, 0.0);
		// Registered through SetElementStyle like the header row, with the same second argument
		// used in the other method.
		tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, style);
		style = new Style(worksheets);
		style.Font.IsBold = true;
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		// Header row: bold, theme 1 in slot 0, and only the slot-0 keyed colour set to theme 7.
		style.SetColor(0, StringTable.GetString(-301361009), ColorType.Theme, 7, 0.0);
		tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, style);
		style = new Style(worksheets);
		// Stripe styles match the first method exactly: black on grey 192 for the first stripe,
		// and grey 149 on grey 223 for the second.
		style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		style.Pattern = BackgroundType.Solid;
		style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
		style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
		style.SetColor(3, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
		style.SetColor(4, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
		style.SetColor(5, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
		style.SetColor(0, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.FirstRowStripe, style);
		style = new Style(worksheets);
		style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 149, 149, 149).ToArgb(), 0.0);
		style.Pattern = BackgroundType.Solid;
		style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
		style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
		style.SetColor(3, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
		style.SetColor(4, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
		style.SetColor(5, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
		style.SetColor(0, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.SecondRowStripe, style);
		style = new Style(worksheets);
		// First-column header: theme 0 in slot 0 over a solid theme-7 fill in slots 1 and 2 and
		// all keyed slots.
		style.SetColor(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.SetColor(1, ColorType.Theme, 7, 0.0);
		style.SetColor(2, ColorType.Theme, 7, 0.0);
		style.SetColor(3, StringTable.GetString(-301361009), ColorType.Theme, 7, 0.0);
		style.SetColor(4, StringTable.GetString(-301361009), ColorType.Theme, 7, 0.0);
		style.SetColor(5, StringTable.GetString(-301361009), ColorType.Theme, 7, 0.0);
		style.SetColor(0, StringTable.GetString(-301361009), ColorType.Theme, 7, 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.FirstColumnHeader, style);
		style = new Style(worksheets);
		// Same tint pair as the last-column header in the first method, a negative tint in slot 0
		// and a positive tint elsewhere, now on theme 7.
		style.SetColor(0, ColorType.Theme, 7, -0.249977111117893);
		style.Pattern = BackgroundType.Solid;
		style.SetColor(1, ColorType.Theme, 7, 0.5999938962981048);
		style.SetColor(2, ColorType.Theme, 7, 0.5999938962981048);
		style.SetColor(3, StringTable.GetString(-301361009), ColorType.Theme, 7, 0.5999938962981048);
		style.SetColor(4, StringTable.GetString(-301361009), ColorType.Theme, 7, 0.5999938962981048);
		style.SetColor(5, StringTable.GetString(-301361009), ColorType.Theme, 7, 0.5999938962981048);
		style.SetColor(0, StringTable.GetString(-301361009), ColorType.Theme, 7, 0.5999938962981048);
		tableStyle.SetStyleFor(TableStyleElement2.LastColumnHeader, style);
		// A second GradientData with the same angle and stops is built here rather than shared, so
		// each call's border styles refer only to a gradient built within that call.
		GradientData gradient = new GradientData();
		gradient.Angle = 90;
		gradient.StopPositions = new double[2];
		gradient.StopColors = new CellColor2[2];
		gradient.StopPositions[0] = 0.0;
		CellColor2 startColor = new CellColor2(false);
		startColor.SetColor(ColorType.RGB, Color.FromArgb(255, 248, 225, 98).ToArgb());
		gradient.StopColors[0] = startColor;
		gradient.StopPositions[1] = 1.0;
		CellColor2 endColor = new CellColor2(false);
		endColor.SetColor(ColorType.RGB, Color.FromArgb(255, 252, 247, 224).ToArgb());
		gradient.StopColors[1] = endColor;
		style = new Style(worksheets);
		style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		// As in the first method, slot 0 is black before ApplyTo and the keyed slots are set to
		// grey 153 afterwards.
		GradientData.ApplyTo(gradient, style);
		style.SetColor(3, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetColor(4, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetColor(5, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetColor(0, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.GrandTotalBorder, style);
		style = new Style(worksheets);
		style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		GradientData.ApplyTo(gradient, style);
		style.SetColor(3, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetColor(4, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetColor(5, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetColor(0, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		// First-row border: identical steps to the grand-total border, reusing the unchanged
		// gradient.
		tableStyle.SetStyleFor(TableStyleElement2.FirstRowBorder, style);
		style = new Style(worksheets);
		style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		GradientData.ApplyTo(gradient, style);
		style.SetColor(3, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetColor(4, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetColor(5, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetColor(0, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		// First-column border: same steps again, with the gradient still unmodified.
		tableStyle.SetStyleFor(TableStyleElement2.FirstColumnBorder, style);
		style = new Style(worksheets);
		style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		GradientData.ApplyTo(gradient, style);
		style.SetColor(3, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetColor(4, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetColor(5, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetColor(0, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		// Last-column border completes the ten element styles, the same set the first method
		// assigns.
		tableStyle.SetStyleFor(TableStyleElement2.LastColumnBorder, style);
		return tableStyle;
	}
}
