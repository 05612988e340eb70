/*
 * Builds two table styles that differ only in the theme color index used for their accents and in
 * the name string they are created under. Each method first creates a TableStyleWrapper over the
 * workbook's TableStyles collection. It then builds one Style per table element, bound to the same
 * WorksheetCollection, sets its color, fill and font values, and hands it to the wrapper before
 * moving on. The whole table and header row go through SetElementStyle, while the first column,
 * subheading, grand total and four subtotal elements go through SetStyleFor. Neither method keeps
 * state between calls, and each returns its own wrapper.
 */
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Tables;

internal sealed partial class TableStyleFactory3
{
	/// <summary>
	/// Builds the variant whose accent is theme color index 4; every Theme-typed call below uses 4
	/// except those using 0 and 1.
	/// </summary>
	internal static TableStyleWrapper CreateAccent1TableStyle(WorksheetCollection worksheets)
	{
		// The name comes from StringTable by a fixed key, and the Accent2 variant passes a
		// different key, so the two wrappers get different names. The third argument is taken from
		// the same WorksheetCollection that was passed in.
		TableStyleWrapper tableStyle = new TableStyleWrapper(worksheets.TableStyles, StringTable.xjd(-300969074), worksheets.cjfx());
		Aspose.Cells.Style style = new Aspose.Cells.Style(worksheets);
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.BackgroundColor = Color.White;
		// The four string-keyed calls share one key and one color and cover indices 3, 4, 5 and 0.
		// Most elements below repeat this pattern, so a change of accent color here means changing
		// all four together.
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 4, 0.0);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 4, 0.0);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 4, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 4, 0.0);
		tableStyle.SetElementStyle(TableStyleElementType.WholeTable, 1, style);
		// A new Style is made for each element, so settings made on the previous one are not
		// carried into the object passed for the next. The bold font set next is one such setting.
		style = new Aspose.Cells.Style(worksheets);
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		// The header row sets only index 0 of the string-keyed calls, where the whole-table
		// element sets 3, 4, 5 and 0.
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 4, 0.0);
		tableStyle.SetElementStyle(TableStyleElementType.HeaderRow, 1, style);
		style = new Aspose.Cells.Style(worksheets);
		// FromArgb with alpha 255 gives an opaque color, and ToArgb packs it into the int the RGB
		// overload takes. Here 0,0,0 is black and 192,192,192 is the gray used for every later
		// call in this element.
		style.chyq(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		// In each filled element, Pattern is set to Solid after index 0 and before indices 1 and
		// 2. The same order is used throughout this file.
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
		style.chyq(2, ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.FirstColumn, style);
		style = new Aspose.Cells.Style(worksheets);
		// The first-row subheading uses the darker gray 149 at index 0 and the lighter gray 223
		// for the other six calls.
		style.chyq(0, ColorType.RGB, Color.FromArgb(255, 149, 149, 149).ToArgb(), 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
		style.chyq(2, ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.FirstRowSubheading, style);
		style = new Aspose.Cells.Style(worksheets);
		// The grand total column uses theme color 0 at index 0 and accent theme 4 for the other
		// six calls, all with a last argument of 0.0.
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 4, 0.0);
		style.chyq(2, ColorType.Theme, 4, 0.0);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 4, 0.0);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 4, 0.0);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 4, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 4, 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.GrandTotalColumn, style);
		style = new Aspose.Cells.Style(worksheets);
		// The grand total row uses accent theme 4 throughout but with non-zero last arguments:
		// -0.249977111117893 for index 0 and 0.5999938962981048 for the other six calls. Only that
		// argument separates these values from the plain accent used in the grand total column.
		style.chyq(0, ColorType.Theme, 4, -0.249977111117893);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 4, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 4, 0.5999938962981048);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 4, 0.5999938962981048);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 4, 0.5999938962981048);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 4, 0.5999938962981048);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 4, 0.5999938962981048);
		tableStyle.SetStyleFor(TableStyleElement2.GrandTotalRow, style);
		// One two-stop gradient is built here and passed to all four subtotal elements, so editing
		// its stops or angle changes the fill of every subtotal element at once.
		GradientData gradient = new GradientData
		{
			Angle = 90,
			StopPositions = new double[2],
			StopColors = new CellColor2[2]
		};
		// new double[2] already holds zeros, so this line only states the first stop position
		// explicitly. The stops run from 0.0 to 1.0.
		gradient.StopPositions[0] = 0.0;
		CellColor2 gradientColor = new CellColor2(false);
		// The first stop is 248,225,98 and the second is 252,247,224, both with alpha 255.
		gradientColor.SetColor(ColorType.RGB, Color.FromArgb(255, 248, 225, 98).ToArgb());
		gradient.StopColors[0] = gradientColor;
		gradient.StopPositions[1] = 1.0;
		CellColor2 gradientColor2 = new CellColor2(false);
		gradientColor2.SetColor(ColorType.RGB, Color.FromArgb(255, 252, 247, 224).ToArgb());
		gradient.StopColors[1] = gradientColor2;
		style = new Aspose.Cells.Style(worksheets);
		// Each subtotal element sets index 0 to black before ApplyTo and then makes the four
		// string-keyed calls with gray 153.
		style.chyq(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		GradientData.ApplyTo(gradient, style);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.SubtotalColumn1, style);
		// SubtotalColumn2, SubtotalRow1 and SubtotalRow2 repeat the SubtotalColumn1 steps with a
		// fresh Style each time, so a change to the subtotal look has to be made in all four
		// blocks.
		style = new Aspose.Cells.Style(worksheets);
		style.chyq(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		GradientData.ApplyTo(gradient, style);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.SubtotalColumn2, style);
		style = new Aspose.Cells.Style(worksheets);
		style.chyq(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		GradientData.ApplyTo(gradient, style);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.SubtotalRow1, style);
		style = new Aspose.Cells.Style(worksheets);
		style.chyq(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		GradientData.ApplyTo(gradient, style);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.SubtotalRow2, style);
		// The wrapper carries ten element styles when it is returned.
		return tableStyle;
	}

	/// <summary>
	/// Builds the same element styles as CreateAccent1TableStyle with theme index 5 in place of 4
	/// and a different name key. The RGB grays, black, white, theme colors 0 and 1 and the gradient
	/// stops are identical, so a change to the shared look must be made in both methods.
	/// </summary>
	internal static TableStyleWrapper CreateAccent2TableStyle(WorksheetCollection worksheets)
	{
		// This is a different StringTable key from the Accent1 variant, while the third argument
		// comes from the same worksheets.cjfx() call.
		TableStyleWrapper tableStyle = new TableStyleWrapper(worksheets.TableStyles, StringTable.xjd(-300968969), worksheets.cjfx());
		Aspose.Cells.Style style = new Aspose.Cells.Style(worksheets);
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.BackgroundColor = Color.White;
		// The whole-table element sets theme 1 at index 0 and a white background, and uses accent
		// theme 5 for string-keyed indices 3, 4, 5 and 0.
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.0);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.0);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.0);
		tableStyle.SetElementStyle(TableStyleElementType.WholeTable, 1, style);
		style = new Aspose.Cells.Style(worksheets);
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.0);
		// The header row is bold, and only index 0 of the string-keyed calls is set, here to theme
		// 5.
		tableStyle.SetElementStyle(TableStyleElementType.HeaderRow, 1, style);
		style = new Aspose.Cells.Style(worksheets);
		// FirstColumn and FirstRowSubheading use fixed RGB grays with no theme reference, so they
		// come out the same in both accent variants.
		style.chyq(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
		style.chyq(2, ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.FirstColumn, style);
		style = new Aspose.Cells.Style(worksheets);
		style.chyq(0, ColorType.RGB, Color.FromArgb(255, 149, 149, 149).ToArgb(), 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
		style.chyq(2, ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.FirstRowSubheading, style);
		style = new Aspose.Cells.Style(worksheets);
		// The grand total column uses theme 0 at index 0 and accent theme 5 for the other six
		// calls.
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 5, 0.0);
		style.chyq(2, ColorType.Theme, 5, 0.0);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.0);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.0);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.GrandTotalColumn, style);
		style = new Aspose.Cells.Style(worksheets);
		// These are the same non-zero last arguments as the Accent1 grand total row, applied to
		// theme 5: the negative one at index 0, the positive one elsewhere.
		style.chyq(0, ColorType.Theme, 5, -0.249977111117893);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 5, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 5, 0.5999938962981048);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.5999938962981048);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.5999938962981048);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.5999938962981048);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.5999938962981048);
		tableStyle.SetStyleFor(TableStyleElement2.GrandTotalRow, style);
		// The gradient is built again here rather than shared with CreateAccent1TableStyle, with
		// the same angle of 90 and the same two stop colors, so the subtotal fills match across
		// both variants.
		GradientData gradient = new GradientData
		{
			Angle = 90,
			StopPositions = new double[2],
			StopColors = new CellColor2[2]
		};
		gradient.StopPositions[0] = 0.0;
		CellColor2 gradientColor = new CellColor2(false);
		gradientColor.SetColor(ColorType.RGB, Color.FromArgb(255, 248, 225, 98).ToArgb());
		gradient.StopColors[0] = gradientColor;
		gradient.StopPositions[1] = 1.0;
		CellColor2 gradientColor2 = new CellColor2(false);
		gradientColor2.SetColor(ColorType.RGB, Color.FromArgb(255, 252, 247, 224).ToArgb());
		gradient.StopColors[1] = gradientColor2;
		style = new Aspose.Cells.Style(worksheets);
		// The subtotal elements are not themed; they use black at index 0, the shared gradient and
		// gray 153, exactly as in the Accent1 variant.
		style.chyq(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		GradientData.ApplyTo(gradient, style);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.SubtotalColumn1, style);
		// SubtotalColumn2, SubtotalRow1 and SubtotalRow2 below repeat this block with a fresh
		// Style each time.
		style = new Aspose.Cells.Style(worksheets);
		style.chyq(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		GradientData.ApplyTo(gradient, style);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.SubtotalColumn2, style);
		style = new Aspose.Cells.Style(worksheets);
		style.chyq(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		GradientData.ApplyTo(gradient, style);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.SubtotalRow1, style);
		style = new Aspose.Cells.Style(worksheets);
		style.chyq(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		GradientData.ApplyTo(gradient, style);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.SubtotalRow2, style);
		// As in the Accent1 variant, the returned wrapper carries ten element styles.
		return tableStyle;
	}
}
