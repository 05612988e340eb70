/*
 * Builds a table style named "TableStyleLight16" in code, one element at a time, and returns it in
 * a wrapper tied to the workbook that owns the given worksheets. BuildTableStyle2 creates a
 * TableStyleWrapper, then repeatedly makes a new Style from the same WorksheetCollection. It sets
 * colors, a pattern or gradient, and border colors on that Style, then hands it to the wrapper for
 * one element. The two table-level elements, WholeTable and HeaderRow, go through SetElementStyle,
 * and eight TableStyleElement2 item states go through SetStyleFor. Nothing is stored on the class;
 * all results live in the returned wrapper.
 */
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Tables;

internal sealed partial class TableStyleFactory3
{
	internal static TableStyleWrapper BuildTableStyle2(WorksheetCollection worksheets)
	{
		// The wrapper receives the worksheets' TableStyles collection, the style name and the
		// workbook, and every later SetElementStyle or SetStyleFor call stores into it, so it must
		// exist before any element is built.
		TableStyleWrapper tableStyleCollection = new TableStyleWrapper(worksheets.TableStyles, "TableStyleLight16", worksheets.GetWorkbook());
		Style style = null;
		// Each element gets its own new Style, so this method never carries a property set for one
		// element, such as the header's bold font, into another element.
		style = new Style(worksheets);
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		style.BackgroundColor = Color.White;
		// Within each block the four border calls pass the same palette name and the same color,
		// differing only in the first argument. The whole-table borders use theme color 8 with
		// tint 0.0, while the later item styles use fixed RGB greys.
		style.SetBorderColor(3, "TableStyleElementPalette3Color2", ColorType.Theme, 8, 0.0);
		style.SetBorderColor(4, "TableStyleElementPalette3Color2", ColorType.Theme, 8, 0.0);
		style.SetBorderColor(5, "TableStyleElementPalette3Color2", ColorType.Theme, 8, 0.0);
		style.SetBorderColor(0, "TableStyleElementPalette3Color2", ColorType.Theme, 8, 0.0);
		// The argument 1 is passed unchanged for both table-level elements, WholeTable here and
		// HeaderRow below.
		tableStyleCollection.SetElementStyle(TableStyleElementType.WholeTable, 1, style);
		style = new Style(worksheets);
		// The header differs from the whole table by its bold font and by setting only one border,
		// the one with first argument 0.
		style.Font.IsBold = true;
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		style.SetBorderColor(0, "TableStyleElementPalette3Color2", ColorType.Theme, 8, 0.0);
		tableStyleCollection.SetElementStyle(TableStyleElementType.HeaderRow, 1, style);
		// In the four non-hovered item states, the WithData variants set slot 0 to black (0,0,0)
		// and the WithNoData variants set it to grey (130,130,130). Unselected states put white in
		// slots 1 and 2, and selected states use theme color 8 there, with tint 0.5999938962981048
		// with data and 0.7999816888943144 without.
		style = new Style(worksheets);
		// Color.FromArgb(...).ToArgb() packs alpha, red, green and blue into one int with alpha in
		// the top byte. For example, (255, 204, 204, 204) gives 0xFFCCCCCC, which is -3355444 as a
		// signed int, so every opaque RGB value passed here is negative.
		style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		// The non-hovered item styles each set a Solid pattern between the slot 0 call and the
		// slot 1 and 2 calls, while the hovered styles set no Pattern and call
		// GradientData.ApplyTo instead.
		style.Pattern = BackgroundType.Solid;
		style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0.0);
		style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0.0);
		style.SetBorderColor(3, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
		style.SetBorderColor(4, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
		style.SetBorderColor(5, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
		style.SetBorderColor(0, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
		tableStyleCollection.SetStyleFor(TableStyleElement2.UnselectedItemWithData, style);
		style = new Style(worksheets);
		style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 130, 130, 130).ToArgb(), 0.0);
		style.Pattern = BackgroundType.Solid;
		style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0.0);
		style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0.0);
		style.SetBorderColor(3, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
		style.SetBorderColor(4, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
		style.SetBorderColor(5, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
		style.SetBorderColor(0, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
		tableStyleCollection.SetStyleFor(TableStyleElement2.UnselectedItemWithNoData, style);
		style = new Style(worksheets);
		style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		style.Pattern = BackgroundType.Solid;
		style.SetColor(1, ColorType.Theme, 8, 0.5999938962981048);
		style.SetColor(2, ColorType.Theme, 8, 0.5999938962981048);
		style.SetBorderColor(3, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetBorderColor(4, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetBorderColor(5, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetBorderColor(0, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		tableStyleCollection.SetStyleFor(TableStyleElement2.SelectedItemWithData, style);
		style = new Style(worksheets);
		style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 130, 130, 130).ToArgb(), 0.0);
		style.Pattern = BackgroundType.Solid;
		style.SetColor(1, ColorType.Theme, 8, 0.7999816888943144);
		style.SetColor(2, ColorType.Theme, 8, 0.7999816888943144);
		style.SetBorderColor(3, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
		style.SetBorderColor(4, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
		style.SetBorderColor(5, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
		style.SetBorderColor(0, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
		tableStyleCollection.SetStyleFor(TableStyleElement2.SelectedItemWithNoData, style);
		// One GradientData describes a two-stop gradient at angle 90. StopPositions and StopColors
		// are both sized 2 and filled index for index, so position 0.0 pairs with RGB (248,225,98)
		// and position 1.0 pairs with RGB (252,247,224).
		GradientData gradientData = new GradientData();
		gradientData.Angle = 90;
		gradientData.StopPositions = new double[2];
		gradientData.StopColors = new CellColor2[2];
		gradientData.StopPositions[0] = 0.0;
		CellColor2 startColor = new CellColor2(false);
		startColor.SetColor(ColorType.RGB, Color.FromArgb(255, 248, 225, 98).ToArgb());
		gradientData.StopColors[0] = startColor;
		gradientData.StopPositions[1] = 1.0;
		CellColor2 endColor = new CellColor2(false);
		endColor.SetColor(ColorType.RGB, Color.FromArgb(255, 252, 247, 224).ToArgb());
		gradientData.StopColors[1] = endColor;
		style = new Style(worksheets);
		style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		// The same gradientData instance is passed to ApplyTo for all four hovered styles, after
		// slot 0 is set and before the borders. These four blocks set identical values: black at
		// slot 0, this gradient, and (153,153,153) borders, the same border grey as
		// SelectedItemWithData.
		GradientData.ApplyTo(gradientData, style);
		style.SetBorderColor(3, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetBorderColor(4, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetBorderColor(5, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetBorderColor(0, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		tableStyleCollection.SetStyleFor(TableStyleElement2.HoveredUnselectedItemWithData, style);
		style = new Style(worksheets);
		style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		GradientData.ApplyTo(gradientData, style);
		style.SetBorderColor(3, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetBorderColor(4, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetBorderColor(5, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetBorderColor(0, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		tableStyleCollection.SetStyleFor(TableStyleElement2.HoveredSelectedItemWithData, style);
		style = new Style(worksheets);
		style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		GradientData.ApplyTo(gradientData, style);
		style.SetBorderColor(3, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetBorderColor(4, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetBorderColor(5, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetBorderColor(0, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		tableStyleCollection.SetStyleFor(TableStyleElement2.HoveredUnselectedItemWithNoData, style);
		style = new Style(worksheets);
		style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		GradientData.ApplyTo(gradientData, style);
		style.SetBorderColor(3, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetBorderColor(4, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetBorderColor(5, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.SetBorderColor(0, "TableStyleElementPalette3Color2", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		tableStyleCollection.SetStyleFor(TableStyleElement2.HoveredSelectedItemWithNoData, style);
		// The returned wrapper now holds ten element styles, two table-level and eight item
		// states.
		return tableStyleCollection;
	}
}
