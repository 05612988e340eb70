/*
 * Builds five predefined TableStyle objects for a workbook, each from a fixed recipe of Style
 * objects. Every method follows the same pattern. It creates Style instances bound to the given
 * WorksheetCollection one at a time and stores each in the next slot of a local array through a
 * post-incremented counter. It sets bold, solid pattern and theme colours on each style, then
 * creates a TableStyle named by a StringTable lookup and assigns the array slots to table elements
 * in reverse order. The methods share no state and each call returns new objects, so they can be
 * called in any order.
 */
#pragma warning disable
using Aspose.Cells;
using Aspose.Cells.Rendering;
using Aspose.Cells.Drawing;
using Aspose.Cells.Tables;

internal sealed partial class TableStyleFactory2
{
	/// <summary>
	/// Builds eleven styles and maps all eleven onto elements, from WholeTable down to
	/// PageFieldValues. Theme index 4 recurs in most colour calls; the bold text calls use index 1
	/// and the ninth style's slot-1/2 calls use index 0.
	/// </summary>
	internal static TableStyle CreateAccent1PivotStyle(WorksheetCollection c)
	{
		// The null initializer is never read; each block below reassigns style before it is used.
		Style style = (Style) null;
		// Length 11 matches the eleven creation blocks exactly. Adding a block without growing the
		// array makes style2[num++] throw IndexOutOfRangeException, and removing one leaves a null
		// slot that is still passed to SetStyleElement.
		Style[] style2 = new Style[11];
		int num = 0;

		// Slot 0. Because the mapping at the end walks the array backwards, this first-built style
		// ends up on PageFieldValues.
		style = new Style(c);
		// style2[num++] stores into the current slot and then advances num, so slot numbers follow
		// creation order.
		style2[num++] = style;

		style.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 4, 0d);
		style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 4, 0d);

		// Slot 1 (PageFieldLabels) gets the same two string-overload calls as slot 0.
		style = new Style(c);
		style2[num++] = style;

		style.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 4, 0d);
		style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 4, 0d);

		style = new Style(c);
		style2[num++] = style;

		style.SetThemeColor(0, ColorType.Theme, 4, 0d);

		// Slots 3 and 5 (FirstRowSubheading, FirstSubtotalRow) are identical: bold plus a plain
		// slot-0 call at theme 1.
		style = new Style(c);
		style2[num++] = style;

		style.Font.IsBold = true;
		style.SetThemeColor(0, ColorType.Theme, 1, 0d);

		style = new Style(c);
		style2[num++] = style;

		style.SetThemeColor(0, ColorType.Theme, 4, 0d);

		style = new Style(c);
		style2[num++] = style;

		style.Font.IsBold = true;

		style.SetThemeColor(0, ColorType.Theme, 1, 0d);

		// Slot 6, which becomes FirstColumnStripe. Slots 1 and 2 are always set together with the
		// same index and value, and every style in this file that touches them sets Pattern to
		// Solid first.
		style = new Style(c);
		style2[num++] = style;

		style.Pattern = BackgroundType.Solid;
		style.SetThemeColor(1, ColorType.Theme, 4, 0.7999816888943144);
		style.SetThemeColor(2, ColorType.Theme, 4, 0.7999816888943144);
		style.SetThemeColor(3, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.5999938962981048);
		style.SetThemeColor(4, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.5999938962981048);
		style.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.5999938962981048);
		style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.5999938962981048);
		style.SetThemeColor(8, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.5999938962981048);
		style.SetThemeColor(7, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.5999938962981048);

		// Slot 7 (FirstRowStripe) repeats slot 6's fill but makes string-overload calls only for
		// slots 5 and 0.
		style = new Style(c);
		style2[num++] = style;

		style.Pattern = BackgroundType.Solid;
		style.SetThemeColor(1, ColorType.Theme, 4, 0.7999816888943144);
		style.SetThemeColor(2, ColorType.Theme, 4, 0.7999816888943144);
		style.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.5999938962981048);
		style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.5999938962981048);

		// Slot 8 (GrandTotalRow): bold, a fill at theme 0 with value 0, and string-overload calls
		// on slots 5 and 0 at theme 4.
		style = new Style(c);
		style2[num++] = style;

		style.Font.IsBold = true;

		style.SetThemeColor(0, ColorType.Theme, 1, 0d);

		style.Pattern = BackgroundType.Solid;

		style.SetThemeColor(1, ColorType.Theme, 0, 0d);
		style.SetThemeColor(2, ColorType.Theme, 0, 0d);

		style.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 4, 0d);
		style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 4, 0d);

		style = new Style(c);
		style2[num++] = style;

		style.Font.IsBold = true;

		style.SetThemeColor(0, ColorType.Theme, 1, 0d);

		style.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 4, 0d);
		style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 4, 0d);

		// Slot 10, the last built, becomes WholeTable.
		style = new Style(c);
		style2[num++] = style;

		style.SetThemeColor(0, ColorType.Theme, 1, 0d);

		style.SetThemeColor(7, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.7999816888943144);

		// Elements are assigned from the highest slot down, so style2[10] is WholeTable and
		// style2[0] is PageFieldValues. Swapping two creation blocks above silently swaps which
		// elements they style.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.GetString(-301186279));
		tableStyle.SetStyleElement(TableStyleElementType.WholeTable, 1, style2[10]);
		tableStyle.SetStyleElement(TableStyleElementType.HeaderRow, 1, style2[9]);
		tableStyle.SetStyleElement(TableStyleElementType.GrandTotalRow, 1, style2[8]);
		tableStyle.SetStyleElement(TableStyleElementType.FirstRowStripe, 1, style2[7]);
		tableStyle.SetStyleElement(TableStyleElementType.FirstColumnStripe, 1, style2[6]);
		tableStyle.SetStyleElement(TableStyleElementType.FirstSubtotalRow, 1, style2[5]);
		tableStyle.SetStyleElement(TableStyleElementType.SecondSubtotalRow, 1, style2[4]);
		tableStyle.SetStyleElement(TableStyleElementType.FirstRowSubheading, 1, style2[3]);
		tableStyle.SetStyleElement(TableStyleElementType.SecondRowSubheading, 1, style2[2]);
		tableStyle.SetStyleElement(TableStyleElementType.PageFieldLabels, 1, style2[1]);
		tableStyle.SetStyleElement(TableStyleElementType.PageFieldValues, 1, style2[0]);

		return tableStyle;
	}

	/// <summary>
	/// Unlike CreateAccent1PivotStyle this maps no WholeTable. Its last slot goes to HeaderRow, and
	/// FirstSubtotalColumn takes slot 6. The recipe matches CreateAccent6PivotStyle except for
	/// theme index 8 and the name lookup.
	/// </summary>
	internal static TableStyle CreateAccent5PivotStyle(WorksheetCollection c)
	{
		Style style = (Style) null;
		// Eleven slots for eleven blocks; the same sizing rule as in CreateAccent1PivotStyle
		// applies.
		Style[] style2 = new Style[11];
		int num = 0;

		// Slots 0 and 1 (PageFieldValues, PageFieldLabels) receive identical settings. Each gets a
		// solid fill at theme 8 with 0.7999816888943144 and a string-overload slot-0 call at theme
		// 8 with 0.3999755851924192.
		style = new Style(c);
		style2[num++] = style;
		style.Pattern = BackgroundType.Solid;

		style.SetThemeColor(1, ColorType.Theme, 8, 0.7999816888943144);

		style.SetThemeColor(2, ColorType.Theme, 8, 0.7999816888943144);

		style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 8, 0.3999755851924192);

		style = new Style(c);
		style2[num++] = style;

		style.Pattern = BackgroundType.Solid;

		style.SetThemeColor(1, ColorType.Theme, 8, 0.7999816888943144);

		style.SetThemeColor(2, ColorType.Theme, 8, 0.7999816888943144);

		style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 8, 0.3999755851924192);

		// Slots 2 and 4 (SecondRowSubheading, SecondSubtotalRow) are bold with a plain slot-0 call
		// at theme 1 and nothing else.
		style = new Style(c);
		style2[num++] = style;

		style.Font.IsBold = true;

		style.SetThemeColor(0, ColorType.Theme, 1, 0d);

		// Slot 3 (FirstRowSubheading) makes two slot-0 calls: first the plain overload at theme 1,
		// then the string overload at theme 8.
		style = new Style(c);
		style2[num++] = style;

		style.Font.IsBold = true;

		style.SetThemeColor(0, ColorType.Theme, 1, 0d);

		style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 8, 0.3999755851924192);

		style = new Style(c);
		style2[num++] = style;

		style.Font.IsBold = true;

		style.SetThemeColor(0, ColorType.Theme, 1, 0d);

		// Slot 5 (FirstSubtotalRow) adds string-overload calls on slots 5 and 0 at theme 8 with
		// value 0.
		style = new Style(c);
		style2[num++] = style;

		style.Font.IsBold = true;

		style.SetThemeColor(0, ColorType.Theme, 1, 0d);

		style.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 8, 0d);
		style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 8, 0d);

		// Slots 6, 7 and 8 (FirstSubtotalColumn, FirstColumnStripe, FirstRowStripe) share a solid
		// fill at theme 0 with -0.1499984740745262. Only slot 7 adds slots 3 and 4 at
		// -0.249977111117893.
		style = new Style(c);
		style2[num++] = style;

		style.Pattern = BackgroundType.Solid;

		style.SetThemeColor(1, ColorType.Theme, 0, -0.1499984740745262);

		style.SetThemeColor(2, ColorType.Theme, 0, -0.1499984740745262);

		style = new Style(c);
		style2[num++] = style;

		style.Pattern = BackgroundType.Solid;

		style.SetThemeColor(1, ColorType.Theme, 0, -0.1499984740745262);

		style.SetThemeColor(2, ColorType.Theme, 0, -0.1499984740745262);

		style.SetThemeColor(3, StringTable.GetString(-301361009), ColorType.Theme, 0, -0.249977111117893);
		style.SetThemeColor(4, StringTable.GetString(-301361009), ColorType.Theme, 0, -0.249977111117893);

		style = new Style(c);
		style2[num++] = style;

		style.Pattern = BackgroundType.Solid;

		style.SetThemeColor(1, ColorType.Theme, 0, -0.1499984740745262);

		style.SetThemeColor(2, ColorType.Theme, 0, -0.1499984740745262);

		// Slot 9 (GrandTotalRow) is bold with a theme-8 fill and a string-overload call on slot 5.
		style = new Style(c);
		style2[num++] = style;

		style.Font.IsBold = true;

		style.SetThemeColor(0, ColorType.Theme, 1, 0d);

		style.Pattern = BackgroundType.Solid;

		style.SetThemeColor(1, ColorType.Theme, 8, 0.7999816888943144);

		style.SetThemeColor(2, ColorType.Theme, 8, 0.7999816888943144);

		style.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 8, 0.3999755851924192);

		// Slot 10 (HeaderRow) matches slot 9 except that its string-overload call targets slot 0
		// instead of slot 5.
		style = new Style(c);
		style2[num++] = style;

		style.Font.IsBold = true;

		style.SetThemeColor(0, ColorType.Theme, 1, 0d);

		style.Pattern = BackgroundType.Solid;

		style.SetThemeColor(1, ColorType.Theme, 8, 0.7999816888943144);

		style.SetThemeColor(2, ColorType.Theme, 8, 0.7999816888943144);

		style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 8, 0.3999755851924192);

		// Reverse mapping as before: style2[10] goes to HeaderRow and style2[0] to
		// PageFieldValues.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.GetString(-301186575));
		tableStyle.SetStyleElement(TableStyleElementType.HeaderRow, 1, style2[10]);
		tableStyle.SetStyleElement(TableStyleElementType.GrandTotalRow, 1, style2[9]);
		tableStyle.SetStyleElement(TableStyleElementType.FirstRowStripe, 1, style2[8]);
		tableStyle.SetStyleElement(TableStyleElementType.FirstColumnStripe, 1, style2[7]);
		tableStyle.SetStyleElement(TableStyleElementType.FirstSubtotalColumn, 1, style2[6]);
		tableStyle.SetStyleElement(TableStyleElementType.FirstSubtotalRow, 1, style2[5]);
		tableStyle.SetStyleElement(TableStyleElementType.SecondSubtotalRow, 1, style2[4]);
		tableStyle.SetStyleElement(TableStyleElementType.FirstRowSubheading, 1, style2[3]);
		tableStyle.SetStyleElement(TableStyleElementType.SecondRowSubheading, 1, style2[2]);
		tableStyle.SetStyleElement(TableStyleElementType.PageFieldLabels, 1, style2[1]);
		tableStyle.SetStyleElement(TableStyleElementType.PageFieldValues, 1, style2[0]);
		return tableStyle;
	}

	/// <summary>
	/// Same block sequence and mapping as CreateAccent5PivotStyle with theme index 9 in place of 8,
	/// so a change to one recipe has to be repeated in the other to keep the two matching.
	/// </summary>
	internal static TableStyle CreateAccent6PivotStyle(WorksheetCollection c)
	{
		Style style = (Style) null;
		Style[] style2 = new Style[11];
		int num = 0;

		// Slots 0 and 1 become PageFieldValues and PageFieldLabels and are identical, using theme
		// 9.
		style = new Style(c);
		style2[num++] = style;
		style.Pattern = BackgroundType.Solid;

		style.SetThemeColor(1, ColorType.Theme, 9, 0.7999816888943144);

		style.SetThemeColor(2, ColorType.Theme, 9, 0.7999816888943144);

		style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 9, 0.3999755851924192);

		style = new Style(c);
		style2[num++] = style;

		style.Pattern = BackgroundType.Solid;

		style.SetThemeColor(1, ColorType.Theme, 9, 0.7999816888943144);

		style.SetThemeColor(2, ColorType.Theme, 9, 0.7999816888943144);

		style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 9, 0.3999755851924192);

		style = new Style(c);
		style2[num++] = style;

		style.Font.IsBold = true;

		style.SetThemeColor(0, ColorType.Theme, 1, 0d);

		style = new Style(c);
		style2[num++] = style;

		style.Font.IsBold = true;

		style.SetThemeColor(0, ColorType.Theme, 1, 0d);

		style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 9, 0.3999755851924192);

		style = new Style(c);
		style2[num++] = style;

		style.Font.IsBold = true;

		style.SetThemeColor(0, ColorType.Theme, 1, 0d);

		// Slot 5 (FirstSubtotalRow) adds string-overload calls on slots 5 and 0 at theme 9 with
		// value 0.
		style = new Style(c);
		style2[num++] = style;

		style.Font.IsBold = true;

		style.SetThemeColor(0, ColorType.Theme, 1, 0d);

		style.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 9, 0d);
		style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 9, 0d);

		// Slots 6 to 8 use theme 0 fills, unaffected by the accent index; only slot 7 adds the
		// slot-3/4 calls.
		style = new Style(c);
		style2[num++] = style;

		style.Pattern = BackgroundType.Solid;

		style.SetThemeColor(1, ColorType.Theme, 0, -0.1499984740745262);

		style.SetThemeColor(2, ColorType.Theme, 0, -0.1499984740745262);

		style = new Style(c);
		style2[num++] = style;

		style.Pattern = BackgroundType.Solid;

		style.SetThemeColor(1, ColorType.Theme, 0, -0.1499984740745262);

		style.SetThemeColor(2, ColorType.Theme, 0, -0.1499984740745262);

		style.SetThemeColor(3, StringTable.GetString(-301361009), ColorType.Theme, 0, -0.249977111117893);
		style.SetThemeColor(4, StringTable.GetString(-301361009), ColorType.Theme, 0, -0.249977111117893);

		style = new Style(c);
		style2[num++] = style;

		style.Pattern = BackgroundType.Solid;

		style.SetThemeColor(1, ColorType.Theme, 0, -0.1499984740745262);

		style.SetThemeColor(2, ColorType.Theme, 0, -0.1499984740745262);

		// Slots 9 and 10 (GrandTotalRow, HeaderRow) differ only in the final string-overload call:
		// slot 5 here, slot 0 in the next block.
		style = new Style(c);
		style2[num++] = style;

		style.Font.IsBold = true;

		style.SetThemeColor(0, ColorType.Theme, 1, 0d);

		style.Pattern = BackgroundType.Solid;

		style.SetThemeColor(1, ColorType.Theme, 9, 0.7999816888943144);

		style.SetThemeColor(2, ColorType.Theme, 9, 0.7999816888943144);

		style.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 9, 0.3999755851924192);

		style = new Style(c);
		style2[num++] = style;

		style.Font.IsBold = true;

		style.SetThemeColor(0, ColorType.Theme, 1, 0d);

		style.Pattern = BackgroundType.Solid;

		style.SetThemeColor(1, ColorType.Theme, 9, 0.7999816888943144);

		style.SetThemeColor(2, ColorType.Theme, 9, 0.7999816888943144);

		style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 9, 0.3999755851924192);

		// The eleven element types and their order match the mapping in CreateAccent5PivotStyle.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.GetString(-301186599));
		tableStyle.SetStyleElement(TableStyleElementType.HeaderRow, 1, style2[10]);
		tableStyle.SetStyleElement(TableStyleElementType.GrandTotalRow, 1, style2[9]);
		tableStyle.SetStyleElement(TableStyleElementType.FirstRowStripe, 1, style2[8]);
		tableStyle.SetStyleElement(TableStyleElementType.FirstColumnStripe, 1, style2[7]);
		tableStyle.SetStyleElement(TableStyleElementType.FirstSubtotalColumn, 1, style2[6]);
		tableStyle.SetStyleElement(TableStyleElementType.FirstSubtotalRow, 1, style2[5]);
		tableStyle.SetStyleElement(TableStyleElementType.SecondSubtotalRow, 1, style2[4]);
		tableStyle.SetStyleElement(TableStyleElementType.FirstRowSubheading, 1, style2[3]);
		tableStyle.SetStyleElement(TableStyleElementType.SecondRowSubheading, 1, style2[2]);
		tableStyle.SetStyleElement(TableStyleElementType.PageFieldLabels, 1, style2[1]);
		tableStyle.SetStyleElement(TableStyleElementType.PageFieldValues, 1, style2[0]);
		return tableStyle;
	}

	/// <summary>
	/// Builds ten styles for ten elements. Compared with the pivot recipes it drops the two
	/// subheading rows and PageFieldValues and adds FirstColumn. Its string-overload calls use
	/// theme 1 with 0.499984740745262, except slot 3, which uses theme 0.
	/// </summary>
	internal static TableStyle CreateDarkTableStyle(WorksheetCollection c)
	{
		Style style = (Style) null;
		// Ten slots for ten blocks; the mapping reads slot 9 first.
		Style[] style2 = new Style[10];
		int num = 0;

		// Slots 0, 1 and 2 (PageFieldLabels, SecondSubtotalRow, FirstSubtotalRow) are identical:
		// bold with a plain slot-0 call at theme 1.
		style = new Style(c);
		style2[num++] = style;
		style.Font.IsBold = true;

		style.SetThemeColor(0, ColorType.Theme, 1, 0d);

		style = new Style(c);
		style2[num++] = style;
		style.Font.IsBold = true;

		style.SetThemeColor(0, ColorType.Theme, 1, 0d);

		style = new Style(c);
		style2[num++] = style;
		style.Font.IsBold = true;

		style.SetThemeColor(0, ColorType.Theme, 1, 0d);

		// Slot 3 (FirstSubtotalColumn) adds slots 3 and 4 at theme 0 with -0.3499862666707358.
		style = new Style(c);
		style2[num++] = style;
		style.Font.IsBold = true;

		style.SetThemeColor(0, ColorType.Theme, 1, 0d);

		style.SetThemeColor(3, StringTable.GetString(-301361009), ColorType.Theme, 0, -0.3499862666707358);
		style.SetThemeColor(4, StringTable.GetString(-301361009), ColorType.Theme, 0, -0.3499862666707358);

		// Slot 4 (FirstColumnStripe) has only the solid fill. Slot 5 (FirstRowStripe) repeats it
		// and adds slots 5 and 0 at theme 1.
		style = new Style(c);
		style2[num++] = style;

		style.Pattern = BackgroundType.Solid;

		style.SetThemeColor(1, ColorType.Theme, 0, -0.1499984740745262);

		style.SetThemeColor(2, ColorType.Theme, 0, -0.1499984740745262);

		style = new Style(c);
		style2[num++] = style;

		style.Pattern = BackgroundType.Solid;

		style.SetThemeColor(1, ColorType.Theme, 0, -0.1499984740745262);

		style.SetThemeColor(2, ColorType.Theme, 0, -0.1499984740745262);

		style.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.499984740745262);
		style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.499984740745262);

		// Slot 6 becomes FirstColumn; slots 7 and 8 (GrandTotalRow, HeaderRow) add one
		// string-overload call each, on slot 5 and slot 0.
		style = new Style(c);
		style2[num++] = style;

		style.Font.IsBold = true;

		style.SetThemeColor(0, ColorType.Theme, 1, 0d);

		style = new Style(c);
		style2[num++] = style;

		style.Font.IsBold = true;

		style.SetThemeColor(0, ColorType.Theme, 1, 0d);

		style.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.499984740745262);

		style = new Style(c);
		style2[num++] = style;

		style.Font.IsBold = true;

		style.SetThemeColor(0, ColorType.Theme, 1, 0d);

		style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.499984740745262);

		// Slot 9 (WholeTable) is the only style here that is not bold. It makes string-overload
		// calls on slots 3, 4, 5, 0 and 8.
		style = new Style(c);
		style2[num++] = style;

		style.SetThemeColor(0, ColorType.Theme, 1, 0d);

		style.SetThemeColor(3, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.499984740745262);
		style.SetThemeColor(4, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.499984740745262);
		style.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.499984740745262);
		style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.499984740745262);
		style.SetThemeColor(8, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.499984740745262);

		// style2[9] goes to WholeTable and style2[0] to PageFieldLabels. The element order is the
		// same as in CreateAccent1TableStyle3.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.GetString(-301186623));
		tableStyle.SetStyleElement(TableStyleElementType.WholeTable, 1, style2[9]);
		tableStyle.SetStyleElement(TableStyleElementType.HeaderRow, 1, style2[8]);
		tableStyle.SetStyleElement(TableStyleElementType.GrandTotalRow, 1, style2[7]);
		tableStyle.SetStyleElement(TableStyleElementType.FirstColumn, 1, style2[6]);
		tableStyle.SetStyleElement(TableStyleElementType.FirstRowStripe, 1, style2[5]);
		tableStyle.SetStyleElement(TableStyleElementType.FirstColumnStripe, 1, style2[4]);
		tableStyle.SetStyleElement(TableStyleElementType.FirstSubtotalColumn, 1, style2[3]);
		tableStyle.SetStyleElement(TableStyleElementType.FirstSubtotalRow, 1, style2[2]);
		tableStyle.SetStyleElement(TableStyleElementType.SecondSubtotalRow, 1, style2[1]);
		tableStyle.SetStyleElement(TableStyleElementType.PageFieldLabels, 1, style2[0]);
		return tableStyle;
	}

	/// <summary>
	/// Same ten-element layout and mapping order as CreateDarkTableStyle, but no style sets bold.
	/// Every style except slots 4 and 5 makes a plain slot-0 call at theme 4 with
	/// -0.249977111117893.
	/// </summary>
	internal static TableStyle CreateAccent1TableStyle3(WorksheetCollection c)
	{
		Style style = (Style) null;
		Style[] style2 = new Style[10];
		int num = 0;

		// Slots 0 to 3 (PageFieldLabels, SecondSubtotalRow, FirstSubtotalRow, FirstSubtotalColumn)
		// are identical and carry only that plain slot-0 call.
		style = new Style(c);
		style2[num++] = style;

		style.SetThemeColor(0, ColorType.Theme, 4, -0.249977111117893);

		style = new Style(c);
		style2[num++] = style;

		style.SetThemeColor(0, ColorType.Theme, 4, -0.249977111117893);

		style = new Style(c);
		style2[num++] = style;

		style.SetThemeColor(0, ColorType.Theme, 4, -0.249977111117893);

		style = new Style(c);
		style2[num++] = style;

		style.SetThemeColor(0, ColorType.Theme, 4, -0.249977111117893);

		// Slot 4 (FirstColumnStripe) has only a solid fill at theme 4 with 0.7999816888943144.
		style = new Style(c);
		style2[num++] = style;

		style.Pattern = BackgroundType.Solid;

		style.SetThemeColor(1, ColorType.Theme, 4, 0.7999816888943144);

		style.SetThemeColor(2, ColorType.Theme, 4, 0.7999816888943144);

		// Slot 5 (FirstRowStripe) repeats that fill and adds string-overload calls on slots 5 and
		// 0 at theme 1 with 0.499984740745262.
		style = new Style(c);
		style2[num++] = style;

		style.Pattern = BackgroundType.Solid;

		style.SetThemeColor(1, ColorType.Theme, 4, 0.7999816888943144);

		style.SetThemeColor(2, ColorType.Theme, 4, 0.7999816888943144);

		style.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.499984740745262);
		style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.499984740745262);

		style = new Style(c);
		style2[num++] = style;

		style.SetThemeColor(0, ColorType.Theme, 4, -0.249977111117893);

		// Slots 7 and 8 (GrandTotalRow, HeaderRow) each add one string-overload call at theme 4
		// with value 0, on slot 5 and slot 0 respectively.
		style = new Style(c);
		style2[num++] = style;

		style.SetThemeColor(0, ColorType.Theme, 4, -0.249977111117893);

		style.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 4, 0d);

		style = new Style(c);
		style2[num++] = style;

		style.SetThemeColor(0, ColorType.Theme, 4, -0.249977111117893);

		style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 4, 0d);

		// Slot 9 (WholeTable) makes string-overload calls on slots 3, 4, 5, 0 and 8, all at theme
		// 4 with value 0.
		style = new Style(c);
		style2[num++] = style;

		style.SetThemeColor(0, ColorType.Theme, 4, -0.249977111117893);

		style.SetThemeColor(3, StringTable.GetString(-301361009), ColorType.Theme, 4, 0d);
		style.SetThemeColor(4, StringTable.GetString(-301361009), ColorType.Theme, 4, 0d);
		style.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 4, 0d);
		style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 4, 0d);
		style.SetThemeColor(8, StringTable.GetString(-301361009), ColorType.Theme, 4, 0d);

		// Reverse mapping: the last-built style2[9] is WholeTable and the first-built style2[0] is
		// PageFieldLabels.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.GetString(-301186775));
		tableStyle.SetStyleElement(TableStyleElementType.WholeTable, 1, style2[9]);
		tableStyle.SetStyleElement(TableStyleElementType.HeaderRow, 1, style2[8]);
		tableStyle.SetStyleElement(TableStyleElementType.GrandTotalRow, 1, style2[7]);
		tableStyle.SetStyleElement(TableStyleElementType.FirstColumn, 1, style2[6]);
		tableStyle.SetStyleElement(TableStyleElementType.FirstRowStripe, 1, style2[5]);
		tableStyle.SetStyleElement(TableStyleElementType.FirstColumnStripe, 1, style2[4]);
		tableStyle.SetStyleElement(TableStyleElementType.FirstSubtotalColumn, 1, style2[3]);
		tableStyle.SetStyleElement(TableStyleElementType.FirstSubtotalRow, 1, style2[2]);
		tableStyle.SetStyleElement(TableStyleElementType.SecondSubtotalRow, 1, style2[1]);
		tableStyle.SetStyleElement(TableStyleElementType.PageFieldLabels, 1, style2[0]);
		return tableStyle;
	}
}
