/*
 * Builds seven table styles, each from its own fresh set of seven Style objects bound to the given
 * worksheet collection. Every builder fills a seven-slot array in a fixed order. It then creates a
 * TableStyle against the collection's TableStyles and hands the styles, in reverse slot order, to
 * seven table elements through cigk, always passing 1 as the middle argument. The builders share
 * no state: each call allocates new Style and TableStyle objects and returns the new TableStyle.
 * They differ in the theme indexes and numbers passed to chyq, in which styles get bold fonts and
 * solid patterns, and in the StringTable keys they use.
 */
using Aspose.Cells;
using Aspose.Cells.Tables;

internal sealed partial class TableStyleFactory
{
	/// <summary>
	/// Every selector 1 and 2 call to chyq in this method passes theme index 7.
	/// BuildAccent5TableStyle and BuildAccent6TableStyle repeat this body with 8 and 9, so a layout
	/// change made here normally has to be made in all three.
	/// </summary>
	internal static TableStyle BuildAccent4TableStyle(WorksheetCollection worksheets)
	{
		Style style = null;
		// The array holds exactly seven styles, one for each cigk call at the end. An eighth
		// array[num++] store would throw IndexOutOfRangeException.
		Style[] array = new Style[7];
		// num is the next free slot. The post-increment stores each new style before it is
		// configured, so slot 0 gets the first style and slot 6 the last. Storing first works
		// because the array keeps the reference, and the setters that follow change that same
		// object.
		int num = 0;
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		// The selector 1 and 2 calls take identical arguments in every style of this file. Here
		// both pass 0.5999938962981048, the value shared by the two stripe styles in slots 0 and
		// 1.
		style.chyq(1, ColorType.Theme, 7, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 7, 0.5999938962981048);
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 7, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 7, 0.5999938962981048);
		// Slots 2 and 3 end up on LastColumn and FirstColumn and are configured identically. Each
		// gets a bold font, selector 0 with theme index 0, and a solid pattern with theme index 7
		// at 0.0.
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 7, 0.0);
		style.chyq(2, ColorType.Theme, 7, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 7, 0.0);
		style.chyq(2, ColorType.Theme, 7, 0.0);
		// Slot 4 becomes the TotalRow style. It matches slots 2 and 3, plus one call to the
		// five-argument chyq overload with selector 5 and a StringTable key.
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 7, 0.0);
		style.chyq(2, ColorType.Theme, 7, 0.0);
		style.chyq(5, StringTable.xjd(-301360931), ColorType.Theme, 0, 0.0);
		// Slot 5 becomes the HeaderRow style. It differs from slot 4 only in the selector of the
		// string-overload call, 0 here instead of 5, with the same StringTable key.
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 7, 0.0);
		style.chyq(2, ColorType.Theme, 7, 0.0);
		style.chyq(0, StringTable.xjd(-301360931), ColorType.Theme, 0, 0.0);
		// Slot 6 becomes the WholeTable style. It is the only style in this method whose
		// four-argument selector 0 call passes theme index 1. Its selector 1 and 2 calls use
		// 0.7999816888943144 instead of the stripe value, and selectors 8 and 7 go through the
		// string overload with a second StringTable key.
		style = new Style(worksheets);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 7, 0.7999816888943144);
		style.chyq(2, ColorType.Theme, 7, 0.7999816888943144);
		style.chyq(8, StringTable.xjd(-301361009), ColorType.Theme, 0, 0.0);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 0, 0.0);
		// The TableStyle is constructed against worksheets.TableStyles with a StringTable string
		// as its second argument. Nothing here looks for an existing style, so each call yields a
		// new object.
		TableStyle tableStyle = new TableStyle(worksheets.TableStyles, StringTable.xjd(-301954990));
		// Slots are assigned in reverse: array[6] to WholeTable, [5] to HeaderRow, [4] to
		// TotalRow, [3] to FirstColumn, [2] to LastColumn, [1] to FirstRowStripe and [0] to
		// FirstColumnStripe. Reordering the construction blocks above without changing these
		// indexes would attach styles to the wrong elements.
		tableStyle.cigk(TableStyleElementType.WholeTable, 1, array[6]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1, array[5]);
		tableStyle.cigk(TableStyleElementType.TotalRow, 1, array[4]);
		tableStyle.cigk(TableStyleElementType.FirstColumn, 1, array[3]);
		tableStyle.cigk(TableStyleElementType.LastColumn, 1, array[2]);
		tableStyle.cigk(TableStyleElementType.FirstRowStripe, 1, array[1]);
		tableStyle.cigk(TableStyleElementType.FirstColumnStripe, 1, array[0]);
		return tableStyle;
	}

	/// <summary>
	/// Same layout as BuildAccent4TableStyle, except that every selector 1 and 2 call passes theme
	/// index 8. Theme indexes 0 and 1 and all numeric arguments are unchanged.
	/// </summary>
	internal static TableStyle BuildAccent5TableStyle(WorksheetCollection worksheets)
	{
		Style style = null;
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 8, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 8, 0.5999938962981048);
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 8, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 8, 0.5999938962981048);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 8, 0.0);
		style.chyq(2, ColorType.Theme, 8, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 8, 0.0);
		style.chyq(2, ColorType.Theme, 8, 0.0);
		// TotalRow style, again matching the column styles plus the selector 5 string-overload
		// call.
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 8, 0.0);
		style.chyq(2, ColorType.Theme, 8, 0.0);
		style.chyq(5, StringTable.xjd(-301360931), ColorType.Theme, 0, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 8, 0.0);
		style.chyq(2, ColorType.Theme, 8, 0.0);
		style.chyq(0, StringTable.xjd(-301360931), ColorType.Theme, 0, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 8, 0.7999816888943144);
		style.chyq(2, ColorType.Theme, 8, 0.7999816888943144);
		style.chyq(8, StringTable.xjd(-301361009), ColorType.Theme, 0, 0.0);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 0, 0.0);
		// Apart from theme index 8, only this StringTable key distinguishes the result from the
		// accent-4 builder.
		TableStyle tableStyle = new TableStyle(worksheets.TableStyles, StringTable.xjd(-301954631));
		tableStyle.cigk(TableStyleElementType.WholeTable, 1, array[6]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1, array[5]);
		tableStyle.cigk(TableStyleElementType.TotalRow, 1, array[4]);
		tableStyle.cigk(TableStyleElementType.FirstColumn, 1, array[3]);
		tableStyle.cigk(TableStyleElementType.LastColumn, 1, array[2]);
		tableStyle.cigk(TableStyleElementType.FirstRowStripe, 1, array[1]);
		tableStyle.cigk(TableStyleElementType.FirstColumnStripe, 1, array[0]);
		return tableStyle;
	}

	/// <summary>
	/// Same layout again, with theme index 9 in every selector 1 and 2 call.
	/// </summary>
	internal static TableStyle BuildAccent6TableStyle(WorksheetCollection worksheets)
	{
		Style style = null;
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 9, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 9, 0.5999938962981048);
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 9, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 9, 0.5999938962981048);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 9, 0.0);
		style.chyq(2, ColorType.Theme, 9, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 9, 0.0);
		style.chyq(2, ColorType.Theme, 9, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 9, 0.0);
		style.chyq(2, ColorType.Theme, 9, 0.0);
		style.chyq(5, StringTable.xjd(-301360931), ColorType.Theme, 0, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 9, 0.0);
		style.chyq(2, ColorType.Theme, 9, 0.0);
		style.chyq(0, StringTable.xjd(-301360931), ColorType.Theme, 0, 0.0);
		// WholeTable style, with the same 0.7999816888943144 argument and the selector 8 and 7
		// string-overload calls as the other two accent builders above.
		style = new Style(worksheets);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 9, 0.7999816888943144);
		style.chyq(2, ColorType.Theme, 9, 0.7999816888943144);
		style.chyq(8, StringTable.xjd(-301361009), ColorType.Theme, 0, 0.0);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 0, 0.0);
		// The constructor key is the only other difference from the accent-4 and accent-5 results.
		TableStyle tableStyle = new TableStyle(worksheets.TableStyles, StringTable.xjd(-301954656));
		tableStyle.cigk(TableStyleElementType.WholeTable, 1, array[6]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1, array[5]);
		tableStyle.cigk(TableStyleElementType.TotalRow, 1, array[4]);
		tableStyle.cigk(TableStyleElementType.FirstColumn, 1, array[3]);
		tableStyle.cigk(TableStyleElementType.LastColumn, 1, array[2]);
		tableStyle.cigk(TableStyleElementType.FirstRowStripe, 1, array[1]);
		tableStyle.cigk(TableStyleElementType.FirstColumnStripe, 1, array[0]);
		return tableStyle;
	}

	/// <summary>
	/// Uses a different layout from the accent-4 to accent-6 builders. The stripe styles pass theme
	/// index 0 with a negative fourth argument, -0.1499984740745262, while the bold column and
	/// header styles pass theme index 1 at 0.0.
	/// </summary>
	internal static TableStyle BuildGrayTableStyle(WorksheetCollection worksheets)
	{
		Style style = null;
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		// Both stripe slots carry this same negative value, so FirstRowStripe and
		// FirstColumnStripe end up configured alike.
		style.chyq(1, ColorType.Theme, 0, -0.1499984740745262);
		style.chyq(2, ColorType.Theme, 0, -0.1499984740745262);
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 0, -0.1499984740745262);
		style.chyq(2, ColorType.Theme, 0, -0.1499984740745262);
		// The column styles in slots 2 and 3 pass theme index 0 for selector 0 but theme index 1
		// for selectors 1 and 2.
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 1, 0.0);
		style.chyq(2, ColorType.Theme, 1, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 1, 0.0);
		style.chyq(2, ColorType.Theme, 1, 0.0);
		// Slot 4, the TotalRow style, gets no bold font and no pattern. Its only setting is the
		// string overload with selector 5 and theme index 1, using a StringTable key the accent-4
		// to accent-6 builders do not use.
		style = new Style(worksheets);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301365089), ColorType.Theme, 1, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 1, 0.0);
		style.chyq(2, ColorType.Theme, 1, 0.0);
		// The HeaderRow style adds a selector 0 string-overload call with theme index 1 and yet
		// another StringTable key.
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.0);
		// Slot 6, the WholeTable style, sets no pattern and makes no selector 1 or 2 call. Instead
		// it makes six string-overload calls, all with theme index 1. Selectors 3, 4, 8 and 7
		// share one key, and selectors 5 and 0 share another.
		style = new Style(worksheets);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 1, 0.0);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 1, 0.0);
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.0);
		style.chyq(8, StringTable.xjd(-301361009), ColorType.Theme, 1, 0.0);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 1, 0.0);
		// A separate StringTable key is passed to the constructor, so this result differs from the
		// others in that argument too.
		TableStyle tableStyle = new TableStyle(worksheets.TableStyles, StringTable.xjd(-301954673));
		tableStyle.cigk(TableStyleElementType.WholeTable, 1, array[6]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1, array[5]);
		tableStyle.cigk(TableStyleElementType.TotalRow, 1, array[4]);
		tableStyle.cigk(TableStyleElementType.FirstColumn, 1, array[3]);
		tableStyle.cigk(TableStyleElementType.LastColumn, 1, array[2]);
		tableStyle.cigk(TableStyleElementType.FirstRowStripe, 1, array[1]);
		tableStyle.cigk(TableStyleElementType.FirstColumnStripe, 1, array[0]);
		return tableStyle;
	}

	/// <summary>
	/// Shares the Gray builder's stripe, TotalRow and HeaderRow settings but passes theme index 4
	/// in the selector 1 and 2 calls of the column and header styles. BuildAccent2TableStyle and
	/// BuildAccent3TableStyle repeat it with 5 and 6.
	/// </summary>
	internal static TableStyle BuildAccent1TableStyle(WorksheetCollection worksheets)
	{
		Style style = null;
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 0, -0.1499984740745262);
		style.chyq(2, ColorType.Theme, 0, -0.1499984740745262);
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 0, -0.1499984740745262);
		style.chyq(2, ColorType.Theme, 0, -0.1499984740745262);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 4, 0.0);
		style.chyq(2, ColorType.Theme, 4, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 4, 0.0);
		style.chyq(2, ColorType.Theme, 4, 0.0);
		// The TotalRow slot again holds a single string-overload call and no font or pattern
		// setting.
		style = new Style(worksheets);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301365089), ColorType.Theme, 1, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 4, 0.0);
		style.chyq(2, ColorType.Theme, 4, 0.0);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.0);
		// This WholeTable style is smaller than the Gray one. It has one four-argument selector 0
		// call and two string-overload calls, selectors 5 and 0, sharing one key, with no selector
		// 3, 4, 8 or 7 calls.
		style = new Style(worksheets);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.0);
		// The constructor key distinguishes this result from the Gray builder's, alongside theme
		// index 4.
		TableStyle tableStyle = new TableStyle(worksheets.TableStyles, StringTable.xjd(-301954570));
		tableStyle.cigk(TableStyleElementType.WholeTable, 1, array[6]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1, array[5]);
		tableStyle.cigk(TableStyleElementType.TotalRow, 1, array[4]);
		tableStyle.cigk(TableStyleElementType.FirstColumn, 1, array[3]);
		tableStyle.cigk(TableStyleElementType.LastColumn, 1, array[2]);
		tableStyle.cigk(TableStyleElementType.FirstRowStripe, 1, array[1]);
		tableStyle.cigk(TableStyleElementType.FirstColumnStripe, 1, array[0]);
		return tableStyle;
	}

	/// <summary>
	/// Same layout as BuildAccent1TableStyle, with theme index 5 in the column and header styles'
	/// selector 1 and 2 calls.
	/// </summary>
	internal static TableStyle BuildAccent2TableStyle(WorksheetCollection worksheets)
	{
		Style style = null;
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 0, -0.1499984740745262);
		style.chyq(2, ColorType.Theme, 0, -0.1499984740745262);
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 0, -0.1499984740745262);
		style.chyq(2, ColorType.Theme, 0, -0.1499984740745262);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 5, 0.0);
		style.chyq(2, ColorType.Theme, 5, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 5, 0.0);
		style.chyq(2, ColorType.Theme, 5, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301365089), ColorType.Theme, 1, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 5, 0.0);
		style.chyq(2, ColorType.Theme, 5, 0.0);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.0);
		// The WholeTable style matches the accent-1 builder call for call.
		style = new Style(worksheets);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.0);
		// Constructor key specific to this builder.
		TableStyle tableStyle = new TableStyle(worksheets.TableStyles, StringTable.xjd(-301954595));
		tableStyle.cigk(TableStyleElementType.WholeTable, 1, array[6]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1, array[5]);
		tableStyle.cigk(TableStyleElementType.TotalRow, 1, array[4]);
		tableStyle.cigk(TableStyleElementType.FirstColumn, 1, array[3]);
		tableStyle.cigk(TableStyleElementType.LastColumn, 1, array[2]);
		tableStyle.cigk(TableStyleElementType.FirstRowStripe, 1, array[1]);
		tableStyle.cigk(TableStyleElementType.FirstColumnStripe, 1, array[0]);
		return tableStyle;
	}

	/// <summary>
	/// Same layout as BuildAccent1TableStyle, with theme index 6 in the column and header styles'
	/// selector 1 and 2 calls.
	/// </summary>
	internal static TableStyle BuildAccent3TableStyle(WorksheetCollection worksheets)
	{
		Style style = null;
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 0, -0.1499984740745262);
		style.chyq(2, ColorType.Theme, 0, -0.1499984740745262);
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 0, -0.1499984740745262);
		style.chyq(2, ColorType.Theme, 0, -0.1499984740745262);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 6, 0.0);
		style.chyq(2, ColorType.Theme, 6, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 6, 0.0);
		style.chyq(2, ColorType.Theme, 6, 0.0);
		// The TotalRow slot here uses the same key and theme index 1 as in the Gray and accent-1
		// and accent-2 builders.
		style = new Style(worksheets);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301365089), ColorType.Theme, 1, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 6, 0.0);
		style.chyq(2, ColorType.Theme, 6, 0.0);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.0);
		// Constructor key specific to this builder. The element assignments below follow the same
		// reverse order as every other builder in this file.
		TableStyle tableStyle = new TableStyle(worksheets.TableStyles, StringTable.xjd(-301954620));
		tableStyle.cigk(TableStyleElementType.WholeTable, 1, array[6]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1, array[5]);
		tableStyle.cigk(TableStyleElementType.TotalRow, 1, array[4]);
		tableStyle.cigk(TableStyleElementType.FirstColumn, 1, array[3]);
		tableStyle.cigk(TableStyleElementType.LastColumn, 1, array[2]);
		tableStyle.cigk(TableStyleElementType.FirstRowStripe, 1, array[1]);
		tableStyle.cigk(TableStyleElementType.FirstColumnStripe, 1, array[0]);
		return tableStyle;
	}
}
