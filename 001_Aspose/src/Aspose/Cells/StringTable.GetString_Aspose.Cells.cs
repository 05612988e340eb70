/*
 * Builds one complete table style per call: a wrapper is created from the workbook's table-style
 * collection, a name from the string table and the current style content, and is then given two
 * table-element styles and eight item-state styles. Each slot gets its own freshly built Style,
 * set up through SetBorder calls, a fill pattern or a shared two-stop gradient, then handed over
 * through SetElementStyle or SetStyleFor. Nothing is cached or kept between calls, so every call
 * builds and returns a new wrapper.
 */
using Aspose.Cells;

namespace Aspose.Cells
{
	/// <summary>
	/// Holds no state, so its one method can be called any number of times and each call starts
	/// from nothing.
	/// </summary>
	internal sealed class TableStyleFactory3
	{
		/// <summary>
		/// The worksheets argument is dereferenced right away for TableStyles and GetStyleContent
		/// and is passed to every Style constructor, so it must not be null.
		/// </summary>
		internal static TableStyleWrapper BuildTableStyle(Aspose.Cells.WorksheetCollection worksheets)
		{
			// The name comes from a fixed string-table entry, so every call yields a wrapper with
			// the same name.
			TableStyleWrapper result = new TableStyleWrapper(worksheets.TableStyles, StringTable.GetString(-300969418), worksheets.GetStyleContent());
			Aspose.Cells.Style style = null;
			// A new Style is created before each slot; reusing one object would carry settings
			// such as the bold font or the solid pattern into the next slot's style.
			style = new Aspose.Cells.Style(worksheets);
			style.SetBorder(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
			// Only the whole-table style sets BackgroundColor; the others keep whatever a new
			// Style starts with.
			style.BackgroundColor = System.Drawing.Color.White;
			// Indices 3, 4, 5 and then 0 get the same string-table entry and theme color 5; the
			// same four-index run closes every style below, changing only its color.
			style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.0);
			style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.0);
			style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.0);
			style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.0);
			// Both element-level styles pass the same 1 alongside their element type.
			result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, style);
			style = new Aspose.Cells.Style(worksheets);
			// The header style differs from the whole-table one by the bold font and by skipping
			// the white background and the index 3 to 5 calls.
			style.Font.IsBold = true;
			style.SetBorder(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
			style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.0);
			result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, style);
			style = new Aspose.Cells.Style(worksheets);
			// ToArgb packs alpha and RGB into one signed int, so FromArgb(255, 0, 0, 0) gives
			// 0xFF000000, passed as -16777216.
			style.SetBorder(0, Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
			style.Pattern = Aspose.Cells.BackgroundType.Solid;
			style.SetBorder(1, Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(), 0.0);
			style.SetBorder(2, Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(), 0.0);
			// Gray 204 gives 0xFFCCCCCC, which arrives as -3355444.
			style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
			style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
			style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
			style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
			// The four plain item states differ in the index-0 color (black with data, gray 130
			// without), the index-1 and index-2 values (white RGB when unselected, theme 5 when
			// selected) and the edge gray.
			result.SetStyleFor(TableStyleElement2.UnselectedItemWithData, style);
			style = new Aspose.Cells.Style(worksheets);
			style.SetBorder(0, Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 130, 130, 130).ToArgb(), 0.0);
			style.Pattern = Aspose.Cells.BackgroundType.Solid;
			style.SetBorder(1, Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(), 0.0);
			style.SetBorder(2, Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb(), 0.0);
			style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
			style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
			style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
			style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
			// Only the gray 130 at index 0 and the lighter 224 edges set this no-data state apart
			// from the with-data one above.
			result.SetStyleFor(TableStyleElement2.UnselectedItemWithNoData, style);
			style = new Aspose.Cells.Style(worksheets);
			style.SetBorder(0, Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
			style.Pattern = Aspose.Cells.BackgroundType.Solid;
			// Selected states swap the white RGB values for theme color 5 with a nonzero fourth
			// argument, the with-data state using a smaller number than the no-data state below.
			style.SetBorder(1, Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
			style.SetBorder(2, Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
			style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
			style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
			style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
			style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
			result.SetStyleFor(TableStyleElement2.SelectedItemWithData, style);
			style = new Aspose.Cells.Style(worksheets);
			style.SetBorder(0, Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 130, 130, 130).ToArgb(), 0.0);
			style.Pattern = Aspose.Cells.BackgroundType.Solid;
			style.SetBorder(1, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
			style.SetBorder(2, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
			style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
			style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
			style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
			style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
			// The selected no-data edges reuse the 204 gray of the unselected with-data state.
			result.SetStyleFor(TableStyleElement2.SelectedItemWithNoData, style);
			// One gradient object serves all four hovered styles, so editing it between ApplyTo
			// calls would make those styles differ.
			GradientData gradient = new GradientData();
			gradient.Angle = 90;
			// Both arrays are given two entries, one per stop, with stops at 0.0 and 1.0.
			gradient.StopPositions = new double[]
			{
				0.0,
				1.0
			};
			// The stop colors must exist before the SetColor calls below, which reach them through
			// this array.
			gradient.StopColors = new CellColor2[]
			{
				new CellColor2(false),
				new CellColor2(false)
			};
			// Stop 0 is the deeper color (248, 225, 98) and stop 1 the paler one (252, 247, 224).
			gradient.StopColors[0].SetColor(Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 248, 225, 98).ToArgb());
			gradient.StopColors[1].SetColor(Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 252, 247, 224).ToArgb());
			style = new Aspose.Cells.Style(worksheets);
			style.SetBorder(0, Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
			// The index-0 black is set before ApplyTo and the edge run after it, so if ApplyTo
			// touches the same settings this order decides which value remains.
			GradientData.ApplyTo(gradient, style);
			style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
			style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
			style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
			style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
			// The four hovered states get equal settings: black at index 0, the shared gradient
			// and gray 153 edges (0xFF999999, passed as -6710887), whether selected or not and
			// with or without data.
			result.SetStyleFor(TableStyleElement2.HoveredUnselectedItemWithData, style);
			style = new Aspose.Cells.Style(worksheets);
			style.SetBorder(0, Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
			GradientData.ApplyTo(gradient, style);
			style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
			style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
			style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
			style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
			result.SetStyleFor(TableStyleElement2.HoveredSelectedItemWithData, style);
			style = new Aspose.Cells.Style(worksheets);
			style.SetBorder(0, Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
			GradientData.ApplyTo(gradient, style);
			style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
			style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
			style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
			style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
			result.SetStyleFor(TableStyleElement2.HoveredUnselectedItemWithNoData, style);
			style = new Aspose.Cells.Style(worksheets);
			style.SetBorder(0, Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
			GradientData.ApplyTo(gradient, style);
			style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
			style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
			style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
			style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
			result.SetStyleFor(TableStyleElement2.HoveredSelectedItemWithNoData, style);
			// Ten slots are filled by this point, two through SetElementStyle and eight through
			// SetStyleFor.
			return result;
		}
	}
}
