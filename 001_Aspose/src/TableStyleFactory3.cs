/*
 * Builds one table style named "MediumStyle2" for a worksheet collection by filling a
 * TableStyleWrapper with freshly made Style objects. The single static method creates the wrapper
 * first. For each target it then makes a new Style from the same collection, sets it through chyq
 * calls and a few properties, and registers it: two table elements go through SetElementStyle and
 * eight item states through SetStyleFor. One GradientData is built midway and handed to the four
 * hovered states. No state is kept between calls, and each call returns a new wrapper.
 */
using Aspose.Cells;
using Aspose.Cells.Tables;

internal sealed partial class TableStyleFactory3
{
	/// <summary>
	/// Sets up nothing, since all the work is in the static BuildTableStyles.
	/// </summary>
	public TableStyleFactory3()
	{
	}

	/// <summary>
	/// The collection is dereferenced at once through c.TableStyles, so a null c throws before
	/// anything is built. The same c is passed to every new Style and to c.cjfx().
	/// </summary>
	internal static TableStyleWrapper BuildTableStyles(WorksheetCollection c)
	{
		TableStyleWrapper tableStyle = new TableStyleWrapper(c.TableStyles, "MediumStyle2", c.cjfx());
		Style style = null;
		style = new Style(c);
		// Index 0 is set here by the short overload and again below by the overload taking
		// "#tableText1". These are separate calls with different argument lists, so neither one
		// stands in for the other.
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.BackgroundColor = System.Drawing.Color.White;
		style.chyq(3, "#tableText1", ColorType.Theme, 4, 0.0);
		style.chyq(4, "#tableText1", ColorType.Theme, 4, 0.0);
		style.chyq(5, "#tableText1", ColorType.Theme, 4, 0.0);
		style.chyq(0, "#tableText1", ColorType.Theme, 4, 0.0);
		// WholeTable and HeaderRow both pass the same value 1 as the middle argument.
		tableStyle.SetElementStyle(TableStyleElementType.WholeTable, 1, style);
		// A fresh Style is made for each target, so no target starts from the settings left by the
		// previous one.
		style = new Style(c);
		// Unlike the whole-table style, this one sets no BackgroundColor; it adds bold and the
		// same theme-1 and theme-4 index-0 values.
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(0, "#tableText1", ColorType.Theme, 4, 0.0);
		tableStyle.SetElementStyle(TableStyleElementType.HeaderRow, 1, style);
		style = new Style(c);
		// FromArgb(255, r, g, b).ToArgb() packs an opaque colour into a signed int. For example,
		// (255, 204, 204, 204) gives 0xFFCCCCCC, which is -3355444 as an int.
		style.chyq(0, ColorType.RGB, System.Drawing.Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.RGB, System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(), 0.0);
		style.chyq(2, ColorType.RGB, System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(), 0.0);
		style.chyq(3, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
		style.chyq(4, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
		style.chyq(5, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
		style.chyq(0, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.UnselectedItemWithData, style);
		style = new Style(c);
		// This differs from the with-data state above only in the RGB values: 130 grey instead of
		// black at index 0, and 224 grey instead of 204 for the "#tableText1" group.
		style.chyq(0, ColorType.RGB, System.Drawing.Color.FromArgb(255, 130, 130, 130).ToArgb(), 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.RGB, System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(), 0.0);
		style.chyq(2, ColorType.RGB, System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(), 0.0);
		style.chyq(3, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
		style.chyq(4, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
		style.chyq(5, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
		style.chyq(0, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.UnselectedItemWithNoData, style);
		style = new Style(c);
		style.chyq(0, ColorType.RGB, System.Drawing.Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		style.Pattern = BackgroundType.Solid;
		// The selected states use theme colour 4 at indices 1 and 2 in place of white. With data
		// passes 0.5999938962981048 here, while no data passes 0.7999816888943144.
		style.chyq(1, ColorType.Theme, 4, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 4, 0.5999938962981048);
		style.chyq(3, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(4, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(5, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(0, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.SelectedItemWithData, style);
		style = new Style(c);
		style.chyq(0, ColorType.RGB, System.Drawing.Color.FromArgb(255, 130, 130, 130).ToArgb(), 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 4, 0.7999816888943144);
		style.chyq(2, ColorType.Theme, 4, 0.7999816888943144);
		style.chyq(3, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
		style.chyq(4, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
		style.chyq(5, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
		style.chyq(0, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.SelectedItemWithNoData, style);
		// The gradient is built once and the same object is passed to all four hovered styles.
		// StopPositions and StopColors are both sized 2, so adding a stop means resizing both
		// arrays together.
		GradientData gradient = new GradientData
		{
			Angle = 90,
			StopPositions = new double[2],
			StopColors = new CellColor2[2]
		};
		gradient.StopPositions[0] = 0.0;
		// Each stop gets its own CellColor2 instance, and the start and end colours are set as
		// RGB.
		CellColor2 startColor = new CellColor2(false);
		startColor.SetColor(ColorType.RGB, System.Drawing.Color.FromArgb(255, 248, 225, 98).ToArgb());
		gradient.StopColors[0] = startColor;
		gradient.StopPositions[1] = 1.0;
		CellColor2 endColor = new CellColor2(false);
		endColor.SetColor(ColorType.RGB, System.Drawing.Color.FromArgb(255, 252, 247, 224).ToArgb());
		gradient.StopColors[1] = endColor;
		style = new Style(c);
		style.chyq(0, ColorType.RGB, System.Drawing.Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		// The hovered styles set no Pattern and no index 1 or 2 value. The gradient is applied
		// after the index-0 colour and before the "#tableText1" group.
		GradientData.ApplyTo(gradient, style);
		style.chyq(3, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(4, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(5, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(0, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.HoveredUnselectedItemWithData, style);
		// This and the next two hovered states repeat exactly the same settings as
		// HoveredUnselectedItemWithData. A change meant for every hovered state therefore has to
		// be made in all four blocks.
		style = new Style(c);
		style.chyq(0, ColorType.RGB, System.Drawing.Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		GradientData.ApplyTo(gradient, style);
		style.chyq(3, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(4, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(5, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(0, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.HoveredSelectedItemWithData, style);
		style = new Style(c);
		style.chyq(0, ColorType.RGB, System.Drawing.Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		GradientData.ApplyTo(gradient, style);
		style.chyq(3, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(4, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(5, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(0, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.HoveredUnselectedItemWithNoData, style);
		style = new Style(c);
		style.chyq(0, ColorType.RGB, System.Drawing.Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
		GradientData.ApplyTo(gradient, style);
		style.chyq(3, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(4, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(5, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		style.chyq(0, "#tableText1", ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
		tableStyle.SetStyleFor(TableStyleElement2.HoveredSelectedItemWithNoData, style);
		// The wrapper goes back to the caller with all ten targets set; nothing in this method
		// stores it elsewhere.
		return tableStyle;
	}
}
