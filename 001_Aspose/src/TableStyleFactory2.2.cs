/*
 * Builds four table styles, one per method, each from the WorksheetCollection passed in. Each
 * method fills a local Style array in a fixed order. It then binds those slots to table elements
 * from the highest index down. The three accent methods match call for call, except for the theme
 * index in some calls (7, 8 or 9) and the StringTable id that names the style. The neutral method
 * has its own eleven-slot layout. Nothing is shared between calls: every call creates new Style
 * objects and a new TableStyle and returns that TableStyle.
 */
using Aspose.Cells;
using Aspose.Cells.Tables;

/// <summary>
/// Has no fields, only static methods, so repeated calls see no state left by earlier ones.
/// </summary>
internal sealed class TableStyleFactory2
{
	/// <summary>
	/// Returns a table style with thirteen element styles. Every Style and the TableStyle are built
	/// against c. A null c fails at the latest when c.TableStyles is read before the binding step.
	/// </summary>
	internal static TableStyle CreateAccent4Style(WorksheetCollection c)
	{
		Style style = null;
		Style[] array = new Style[13];
		// num is the next free slot. Each block creates a Style, stores it at num and then
		// increments num, so the k-th block lands at index k-1 and num ends at 13. A fourteenth
		// block without a larger array would throw IndexOutOfRangeException.
		int num = 0;
		style = new Style(c);
		// The reference is stored before any setting is applied, so the calls that follow still
		// change the entry held in the array.
		array[num++] = style;
		// Slot 0, later bound to PageFieldValues, makes three calls with StringTable id
		// -301361020, theme index 1 and a trailing value near 0.5, using first arguments 4, 5 and
		// 0. Slot 1 below uses 3, 5 and 0 instead.
		style.chyq(4, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style = new Style(c);
		array[num++] = style;
		style.chyq(3, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		// Slots 2 and 3 (SecondRowSubheading and FirstRowSubheading) both set bold text and call
		// the overload without a string, with theme index 1 and trailing value 0. Only slot 3 adds
		// a solid fill and further calls.
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0d);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0d);
		// In every style of this class, calls whose first argument is 1 or 2 come after Pattern is
		// set to BackgroundType.Solid. New styles of this kind match that order.
		style.Pattern = BackgroundType.Solid;
		// This is the accent-dependent theme index: 7 here, 8 in CreateAccent5Style and 9 in
		// CreateAccent6Style. The trailing value is near 0.6 for the calls with first argument 1
		// and 2, and near 0.8 for the string call that follows.
		style.chyq(1, ColorType.Theme, 7, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 7, 0.5999938962981048);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 7, 0.7999816888943144);
		style = new Style(c);
		array[num++] = style;
		// Slots 4 and 5 are identical single-call styles (first argument 5, accent index, value
		// near 0.8). They are bound to ThirdColumnSubheading and SecondColumnSubheading.
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 7, 0.7999816888943144);
		style = new Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 7, 0.7999816888943144);
		// Slot 6 (FirstSubtotalRow) repeats slot 3 without its final string call.
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0d);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 7, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 7, 0.5999938962981048);
		// Slots 7 and 8 are identical and use the other StringTable id, -301361009, with a value
		// near 0.4. They become SecondColumnStripe and FirstColumnStripe.
		style = new Style(c);
		array[num++] = style;
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.3999755851924192);
		style = new Style(c);
		array[num++] = style;
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.3999755851924192);
		// Slot 9 (SecondRowStripe) uses id -301361009 on first arguments 5 and 0, with a value
		// near 0.6.
		style = new Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.5999938962981048);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.5999938962981048);
		// Slots 10 and 11 are identical and bound to GrandTotalRow and HeaderRow. They set bold
		// text at theme index 0, then call with first arguments 1 and 2 at theme index 1 and a
		// value near 0.25. No accent index appears, so these two are the same in all three accent
		// methods.
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0d);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 1, 0.249977111117893);
		style.chyq(2, ColorType.Theme, 1, 0.249977111117893);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0d);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 1, 0.249977111117893);
		style.chyq(2, ColorType.Theme, 1, 0.249977111117893);
		// Slot 12 (WholeTable) combines calls with first arguments 1 and 2 at the accent index
		// (near 0.8) with string calls on 3, 4, 5 and 0 at theme index 1 (near 0.5). Slots 0 and 1
		// each use part of that same set.
		style = new Style(c);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 1, 0d);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 7, 0.7999816888943144);
		style.chyq(2, ColorType.Theme, 7, 0.7999816888943144);
		style.chyq(3, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style.chyq(4, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		// The name is looked up by id -301185678. The other three methods pass ids -301185701,
		// -301185716 and -301180235.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301185678));
		// Binding reads the array from the top down: array[12] goes to WholeTable and array[0] to
		// PageFieldValues. Reordering the build blocks above without changing these indexes moves
		// styles onto other elements. Each call passes 1 as its second argument.
		tableStyle.cigk(TableStyleElementType.WholeTable, 1, array[12]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1, array[11]);
		tableStyle.cigk(TableStyleElementType.GrandTotalRow, 1, array[10]);
		tableStyle.cigk(TableStyleElementType.SecondRowStripe, 1, array[9]);
		tableStyle.cigk(TableStyleElementType.FirstColumnStripe, 1, array[8]);
		tableStyle.cigk(TableStyleElementType.SecondColumnStripe, 1, array[7]);
		tableStyle.cigk(TableStyleElementType.FirstSubtotalRow, 1, array[6]);
		tableStyle.cigk(TableStyleElementType.SecondColumnSubheading, 1, array[5]);
		tableStyle.cigk(TableStyleElementType.ThirdColumnSubheading, 1, array[4]);
		tableStyle.cigk(TableStyleElementType.FirstRowSubheading, 1, array[3]);
		tableStyle.cigk(TableStyleElementType.SecondRowSubheading, 1, array[2]);
		tableStyle.cigk(TableStyleElementType.PageFieldLabels, 1, array[1]);
		tableStyle.cigk(TableStyleElementType.PageFieldValues, 1, array[0]);
		return tableStyle;
	}

	/// <summary>
	/// Same thirteen-slot layout and binding as CreateAccent4Style. It uses theme index 8 in place
	/// of 7 in the accent-dependent calls and name id -301185701.
	/// </summary>
	internal static TableStyle CreateAccent5Style(WorksheetCollection c)
	{
		Style style = null;
		Style[] array = new Style[13];
		int num = 0;
		style = new Style(c);
		array[num++] = style;
		// Slots 0 and 1 are unchanged from the other accent methods because they use only theme
		// index 1.
		style.chyq(4, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style = new Style(c);
		array[num++] = style;
		style.chyq(3, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0d);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0d);
		style.Pattern = BackgroundType.Solid;
		// Theme index 8 appears wherever CreateAccent4Style uses 7. Calls at theme index 0 or 1
		// keep the same arguments.
		style.chyq(1, ColorType.Theme, 8, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 8, 0.5999938962981048);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 8, 0.7999816888943144);
		style = new Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 8, 0.7999816888943144);
		style = new Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 8, 0.7999816888943144);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0d);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 8, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 8, 0.5999938962981048);
		style = new Style(c);
		array[num++] = style;
		// Slots 7 and 8 are again identical, at index 8 with a value near 0.4.
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.3999755851924192);
		style = new Style(c);
		array[num++] = style;
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.3999755851924192);
		style = new Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.5999938962981048);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.5999938962981048);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0d);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 1, 0.249977111117893);
		style.chyq(2, ColorType.Theme, 1, 0.249977111117893);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0d);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 1, 0.249977111117893);
		style.chyq(2, ColorType.Theme, 1, 0.249977111117893);
		style = new Style(c);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 1, 0d);
		style.Pattern = BackgroundType.Solid;
		// For WholeTable, only the calls with first arguments 1 and 2 take the accent index; the
		// border-like string calls stay at theme index 1.
		style.chyq(1, ColorType.Theme, 8, 0.7999816888943144);
		style.chyq(2, ColorType.Theme, 8, 0.7999816888943144);
		style.chyq(3, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style.chyq(4, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		// Name id -301185701 is the only other difference besides the theme index.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301185701));
		// Same top-down binding as in CreateAccent4Style, so slot positions must stay aligned with
		// these indexes.
		tableStyle.cigk(TableStyleElementType.WholeTable, 1, array[12]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1, array[11]);
		tableStyle.cigk(TableStyleElementType.GrandTotalRow, 1, array[10]);
		tableStyle.cigk(TableStyleElementType.SecondRowStripe, 1, array[9]);
		tableStyle.cigk(TableStyleElementType.FirstColumnStripe, 1, array[8]);
		tableStyle.cigk(TableStyleElementType.SecondColumnStripe, 1, array[7]);
		tableStyle.cigk(TableStyleElementType.FirstSubtotalRow, 1, array[6]);
		tableStyle.cigk(TableStyleElementType.SecondColumnSubheading, 1, array[5]);
		tableStyle.cigk(TableStyleElementType.ThirdColumnSubheading, 1, array[4]);
		tableStyle.cigk(TableStyleElementType.FirstRowSubheading, 1, array[3]);
		tableStyle.cigk(TableStyleElementType.SecondRowSubheading, 1, array[2]);
		tableStyle.cigk(TableStyleElementType.PageFieldLabels, 1, array[1]);
		tableStyle.cigk(TableStyleElementType.PageFieldValues, 1, array[0]);
		return tableStyle;
	}

	/// <summary>
	/// Same layout and binding as the other accent methods, with theme index 9 in the
	/// accent-dependent calls and name id -301185716.
	/// </summary>
	internal static TableStyle CreateAccent6Style(WorksheetCollection c)
	{
		Style style = null;
		Style[] array = new Style[13];
		int num = 0;
		style = new Style(c);
		array[num++] = style;
		style.chyq(4, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style = new Style(c);
		array[num++] = style;
		style.chyq(3, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0d);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0d);
		style.Pattern = BackgroundType.Solid;
		// Index 9 replaces 7 here and in every later accent-dependent call of this method.
		style.chyq(1, ColorType.Theme, 9, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 9, 0.5999938962981048);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 9, 0.7999816888943144);
		style = new Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 9, 0.7999816888943144);
		style = new Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 9, 0.7999816888943144);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0d);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 9, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 9, 0.5999938962981048);
		style = new Style(c);
		array[num++] = style;
		// Slots 7 and 8 are identical, at index 9 with a value near 0.4.
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.3999755851924192);
		style = new Style(c);
		array[num++] = style;
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.3999755851924192);
		style = new Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.5999938962981048);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.5999938962981048);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0d);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 1, 0.249977111117893);
		style.chyq(2, ColorType.Theme, 1, 0.249977111117893);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0d);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 1, 0.249977111117893);
		style.chyq(2, ColorType.Theme, 1, 0.249977111117893);
		style = new Style(c);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 1, 0d);
		style.Pattern = BackgroundType.Solid;
		// The WholeTable fill calls use index 9 near 0.8, while the four string calls stay at
		// theme index 1.
		style.chyq(1, ColorType.Theme, 9, 0.7999816888943144);
		style.chyq(2, ColorType.Theme, 9, 0.7999816888943144);
		style.chyq(3, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style.chyq(4, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		// The name is looked up by id -301185716.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301185716));
		tableStyle.cigk(TableStyleElementType.WholeTable, 1, array[12]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1, array[11]);
		tableStyle.cigk(TableStyleElementType.GrandTotalRow, 1, array[10]);
		tableStyle.cigk(TableStyleElementType.SecondRowStripe, 1, array[9]);
		tableStyle.cigk(TableStyleElementType.FirstColumnStripe, 1, array[8]);
		tableStyle.cigk(TableStyleElementType.SecondColumnStripe, 1, array[7]);
		tableStyle.cigk(TableStyleElementType.FirstSubtotalRow, 1, array[6]);
		tableStyle.cigk(TableStyleElementType.SecondColumnSubheading, 1, array[5]);
		tableStyle.cigk(TableStyleElementType.ThirdColumnSubheading, 1, array[4]);
		tableStyle.cigk(TableStyleElementType.FirstRowSubheading, 1, array[3]);
		tableStyle.cigk(TableStyleElementType.SecondRowSubheading, 1, array[2]);
		tableStyle.cigk(TableStyleElementType.PageFieldLabels, 1, array[1]);
		tableStyle.cigk(TableStyleElementType.PageFieldValues, 1, array[0]);
		return tableStyle;
	}

	/// <summary>
	/// Builds eleven element styles instead of thirteen. It binds FirstRowStripe,
	/// FirstSubtotalColumn and FirstColumnSubheading, and leaves out the second and third stripe
	/// and subheading elements and PageFieldValues. It is the only method here with negative
	/// trailing values.
	/// </summary>
	internal static TableStyle CreateNeutralStyle(WorksheetCollection c)
	{
		Style style = null;
		// With eleven blocks, num ends at 11 and binding starts from array[10].
		Style[] array = new Style[11];
		int num = 0;
		// Slots 0, 1 and 4 are identical (bold, theme index 0, value 0). They become
		// PageFieldLabels, SecondRowSubheading and FirstSubtotalRow.
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0d);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0d);
		// Slot 2 (FirstRowSubheading) adds a fill at theme index 1 near 0.5. It also makes a
		// string call at theme index 4 near 0.8, the only use of index 4 in this class.
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0d);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 1, 0.499984740745262);
		style.chyq(2, ColorType.Theme, 1, 0.499984740745262);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 4, 0.7999816888943144);
		style = new Style(c);
		array[num++] = style;
		// Slot 3 (FirstColumnSubheading) makes a single call at theme index 0 with value near
		// -0.35.
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.3499862666707358);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0d);
		style = new Style(c);
		array[num++] = style;
		// Slot 5 (FirstSubtotalColumn) has a fill at theme index 1 near 0.5. It also calls id
		// -301361009 on first arguments 3, 4, 5 and 0, all at theme index 0 near -0.35.
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 1, 0.499984740745262);
		style.chyq(2, ColorType.Theme, 1, 0.499984740745262);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.3499862666707358);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.3499862666707358);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.3499862666707358);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.3499862666707358);
		style = new Style(c);
		array[num++] = style;
		// Slot 6 (FirstColumnStripe) uses first arguments 3 and 4 near -0.25. Slot 7
		// (FirstRowStripe) below uses 5 and 0 near -0.35.
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.249977111117893);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.249977111117893);
		style = new Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.3499862666707358);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.3499862666707358);
		// Slots 8 and 9 are identical and bound to GrandTotalRow and HeaderRow: bold at theme
		// index 0, with a solid fill at theme index 1 and value 0.
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0d);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 1, 0d);
		style.chyq(2, ColorType.Theme, 1, 0d);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0d);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 1, 0d);
		style.chyq(2, ColorType.Theme, 1, 0d);
		style = new Style(c);
		array[num++] = style;
		// Slot 10 (WholeTable) has no bold and no string calls. Its first-argument-0 call precedes
		// Pattern, and the two fill calls use theme index 0 near -0.45.
		style.chyq(0, ColorType.Theme, 0, -0.1499984740745262);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 0, -0.4499954222235786);
		style.chyq(2, ColorType.Theme, 0, -0.4499954222235786);
		// The name is looked up by id -301180235.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301180235));
		// Binding covers array[10] down to array[0], pairing WholeTable with the last-built style
		// and PageFieldLabels with the first.
		tableStyle.cigk(TableStyleElementType.WholeTable, 1, array[10]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1, array[9]);
		tableStyle.cigk(TableStyleElementType.GrandTotalRow, 1, array[8]);
		tableStyle.cigk(TableStyleElementType.FirstRowStripe, 1, array[7]);
		tableStyle.cigk(TableStyleElementType.FirstColumnStripe, 1, array[6]);
		tableStyle.cigk(TableStyleElementType.FirstSubtotalColumn, 1, array[5]);
		tableStyle.cigk(TableStyleElementType.FirstSubtotalRow, 1, array[4]);
		tableStyle.cigk(TableStyleElementType.FirstColumnSubheading, 1, array[3]);
		tableStyle.cigk(TableStyleElementType.FirstRowSubheading, 1, array[2]);
		tableStyle.cigk(TableStyleElementType.SecondRowSubheading, 1, array[1]);
		tableStyle.cigk(TableStyleElementType.PageFieldLabels, 1, array[0]);
		return tableStyle;
	}
}
