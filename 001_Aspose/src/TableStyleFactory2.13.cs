/*
 * Builds four table styles that share one layout of thirteen Style objects. The methods differ
 * only in the theme number passed to most chyq calls (6, 7, 8 or 9) and in the StringTable key of
 * the style name. Each method creates its Style objects one after another into a fixed-size array
 * and configures them through chyq, Font.IsBold and Pattern. It then constructs a TableStyle on
 * worksheets.TableStyles and binds the array entries to table elements through cigk, in reverse
 * creation order. Nothing is kept between calls, and each call returns a newly constructed
 * TableStyle.
 */
using Aspose.Cells;
using Aspose.Cells.Tables;

/// <summary>
/// Has no fields, so each method's result depends only on its worksheets argument and the
/// StringTable lookups.
/// </summary>
internal sealed class TableStyleFactory2
{
	/// <summary>
	/// A null worksheets cannot succeed. At the latest, the worksheets.TableStyles read near the
	/// end throws NullReferenceException, and by then all thirteen Style objects have been built.
	/// </summary>
	internal static TableStyle CreateAccent3TableStyle7(WorksheetCollection worksheets)
	{
		Style style = null;
		// The length must match the number of creation blocks below. There are thirteen, so i ends
		// at 13. A fourteenth block would throw IndexOutOfRangeException, and a missing block
		// would leave a null entry to be passed to cigk.
		Style[] styles = new Style[13];
		// i is the write cursor: each block stores its new Style at i and then advances it. A
		// block's position in the source therefore fixes its array index and, through the binding
		// at the end, its table element.
		int i = 0;
		style = new Style(worksheets);
		// The Style is stored before it is configured. The array holds a reference, so the chyq
		// calls that follow still change the stored object.
		styles[i++] = style;
		// The first block lands at index 0, which is bound to PageFieldValues. Both of its calls
		// use the string overload with theme 6 and the fraction 0.7999816888943144.
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.7999816888943144);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.7999816888943144);
		// Index 1 repeats index 0 call for call. PageFieldLabels and PageFieldValues thus receive
		// equal settings held in separate Style objects, so editing one block leaves the other
		// element unchanged.
		style = new Style(worksheets);
		styles[i++] = style;
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.7999816888943144);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.7999816888943144);
		style = new Style(worksheets);
		styles[i++] = style;
		// Pattern is set to Solid in every block that also calls chyq with first arguments 1 and
		// 2: indexes 2, 3, 5, 6 and 11.
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 6, 0.7999816888943144);
		style.chyq(2, ColorType.Theme, 6, 0.7999816888943144);
		// Same theme as this block's two earlier calls, but with fraction 0.0 instead of
		// 0.7999816888943144.
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.0);
		style = new Style(worksheets);
		styles[i++] = style;
		// Index 3, bound to FirstRowSubheading, is the only block that uses first argument 0 with
		// both chyq overloads: once without a string (theme 0) and once with one (theme 6).
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 6, 0.3999755851924192);
		style.chyq(2, ColorType.Theme, 6, 0.3999755851924192);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.7999816888943144);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.3999755851924192);
		style = new Style(worksheets);
		styles[i++] = style;
		// Index 4 (FirstColumnSubheading) makes a single call and is the only place that uses the
		// fraction 0.5999938962981048.
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.5999938962981048);
		style = new Style(worksheets);
		styles[i++] = style;
		// Indexes 5, 6, 7 and 10 are the bold ones. Index 5 uses only themes 1 and 0, with
		// -0.1499984740745262 for first arguments 1 and 2, so it never touches this method's theme
		// 6 and comes out the same in all four methods.
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 0, -0.1499984740745262);
		style.chyq(2, ColorType.Theme, 0, -0.1499984740745262);
		style = new Style(worksheets);
		styles[i++] = style;
		// Index 6 matches index 3's first four calls and adds bold. It lacks index 3's two
		// string-form calls.
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 6, 0.3999755851924192);
		style.chyq(2, ColorType.Theme, 6, 0.3999755851924192);
		style = new Style(worksheets);
		styles[i++] = style;
		// Index 7 (FirstHeaderCell) sets only bold and theme 0, so like index 5 it is identical
		// across the class.
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style = new Style(worksheets);
		styles[i++] = style;
		// From here on, theme-6 calls use the negative fraction -0.249977111117893 instead of the
		// positive ones above. Index 8 is the only block with first arguments 3 and 4.
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 6, -0.249977111117893);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 6, -0.249977111117893);
		style = new Style(worksheets);
		styles[i++] = style;
		// Index 9 (FirstRowStripe) uses one string key and one fraction for first arguments 5, 0
		// and 7.
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 6, -0.249977111117893);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 6, -0.249977111117893);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 6, -0.249977111117893);
		style = new Style(worksheets);
		styles[i++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		// This is the one call per method that passes key -301365089; every other string-form call
		// uses -301361009.
		style.chyq(5, StringTable.xjd(-301365089), ColorType.Theme, 6, -0.249977111117893);
		style = new Style(worksheets);
		styles[i++] = style;
		// Index 11 (HeaderRow) has index 3's shape with -0.249977111117893 for every theme-6 call.
		// It has no string-form call with first argument 0.
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 6, -0.249977111117893);
		style.chyq(2, ColorType.Theme, 6, -0.249977111117893);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 6, -0.249977111117893);
		style = new Style(worksheets);
		styles[i++] = style;
		// This last block lands at index 12 and is bound to WholeTable; i equals 13 after it.
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.7999816888943144);
		// The name key differs in each method. The style is constructed against
		// worksheets.TableStyles and returned to the caller.
		TableStyle key = new TableStyle(worksheets.TableStyles, StringTable.xjd(-301185327));
		// Binding runs from index 12 down to 0: WholeTable gets the last Style created and
		// PageFieldValues the first. Reordering the creation blocks above therefore moves their
		// settings to other elements. Every call passes 1 as its second argument.
		key.cigk(TableStyleElementType.WholeTable, 1, styles[12]);
		key.cigk(TableStyleElementType.HeaderRow, 1, styles[11]);
		key.cigk(TableStyleElementType.GrandTotalRow, 1, styles[10]);
		key.cigk(TableStyleElementType.FirstRowStripe, 1, styles[9]);
		key.cigk(TableStyleElementType.FirstColumnStripe, 1, styles[8]);
		key.cigk(TableStyleElementType.FirstHeaderCell, 1, styles[7]);
		key.cigk(TableStyleElementType.FirstSubtotalRow, 1, styles[6]);
		key.cigk(TableStyleElementType.SecondSubtotalRow, 1, styles[5]);
		key.cigk(TableStyleElementType.FirstColumnSubheading, 1, styles[4]);
		key.cigk(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
		key.cigk(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
		key.cigk(TableStyleElementType.PageFieldLabels, 1, styles[1]);
		key.cigk(TableStyleElementType.PageFieldValues, 1, styles[0]);
		return key;
	}

	/// <summary>
	/// Same thirteen blocks and the same binding as CreateAccent3TableStyle7, with theme 7 wherever
	/// that method passes 6. The theme 0 and 1 calls and every fraction are unchanged.
	/// </summary>
	internal static TableStyle CreateAccent4TableStyle6(WorksheetCollection worksheets)
	{
		Style style = null;
		// One slot per creation block, read back by fixed index at the end, so the count of 13
		// must stay in step with the blocks.
		Style[] styles = new Style[13];
		int i = 0;
		style = new Style(worksheets);
		styles[i++] = style;
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.7999816888943144);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.7999816888943144);
		style = new Style(worksheets);
		styles[i++] = style;
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.7999816888943144);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.7999816888943144);
		style = new Style(worksheets);
		styles[i++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 7, 0.7999816888943144);
		style.chyq(2, ColorType.Theme, 7, 0.7999816888943144);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.0);
		style = new Style(worksheets);
		styles[i++] = style;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 7, 0.3999755851924192);
		style.chyq(2, ColorType.Theme, 7, 0.3999755851924192);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.7999816888943144);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.3999755851924192);
		style = new Style(worksheets);
		styles[i++] = style;
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.5999938962981048);
		style = new Style(worksheets);
		styles[i++] = style;
		// Bold with themes 1 and 0 only, so index 5 here equals index 5 in the other three
		// methods.
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 0, -0.1499984740745262);
		style.chyq(2, ColorType.Theme, 0, -0.1499984740745262);
		style = new Style(worksheets);
		styles[i++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 7, 0.3999755851924192);
		style.chyq(2, ColorType.Theme, 7, 0.3999755851924192);
		style = new Style(worksheets);
		styles[i++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style = new Style(worksheets);
		styles[i++] = style;
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 7, -0.249977111117893);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 7, -0.249977111117893);
		style = new Style(worksheets);
		styles[i++] = style;
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 7, -0.249977111117893);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 7, -0.249977111117893);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 7, -0.249977111117893);
		style = new Style(worksheets);
		styles[i++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		// The -301365089 key appears here too, now paired with theme 7.
		style.chyq(5, StringTable.xjd(-301365089), ColorType.Theme, 7, -0.249977111117893);
		style = new Style(worksheets);
		styles[i++] = style;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 7, -0.249977111117893);
		style.chyq(2, ColorType.Theme, 7, -0.249977111117893);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 7, -0.249977111117893);
		style = new Style(worksheets);
		styles[i++] = style;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.7999816888943144);
		// Only this name key (-301185479) and the theme number set this style apart from the
		// others in the class.
		TableStyle key = new TableStyle(worksheets.TableStyles, StringTable.xjd(-301185479));
		// Element order and indexes match the first method exactly: index 12 to WholeTable down to
		// index 0 to PageFieldValues.
		key.cigk(TableStyleElementType.WholeTable, 1, styles[12]);
		key.cigk(TableStyleElementType.HeaderRow, 1, styles[11]);
		key.cigk(TableStyleElementType.GrandTotalRow, 1, styles[10]);
		key.cigk(TableStyleElementType.FirstRowStripe, 1, styles[9]);
		key.cigk(TableStyleElementType.FirstColumnStripe, 1, styles[8]);
		key.cigk(TableStyleElementType.FirstHeaderCell, 1, styles[7]);
		key.cigk(TableStyleElementType.FirstSubtotalRow, 1, styles[6]);
		key.cigk(TableStyleElementType.SecondSubtotalRow, 1, styles[5]);
		key.cigk(TableStyleElementType.FirstColumnSubheading, 1, styles[4]);
		key.cigk(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
		key.cigk(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
		key.cigk(TableStyleElementType.PageFieldLabels, 1, styles[1]);
		key.cigk(TableStyleElementType.PageFieldValues, 1, styles[0]);
		return key;
	}

	/// <summary>
	/// Theme 8 variant with name key -301185503. The block layout, bold flags, Solid patterns and
	/// fractions are identical to the two methods above.
	/// </summary>
	internal static TableStyle CreateAccent5TableStyle6(WorksheetCollection worksheets)
	{
		Style style = null;
		Style[] styles = new Style[13];
		int i = 0;
		style = new Style(worksheets);
		styles[i++] = style;
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.7999816888943144);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.7999816888943144);
		style = new Style(worksheets);
		styles[i++] = style;
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.7999816888943144);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.7999816888943144);
		style = new Style(worksheets);
		styles[i++] = style;
		// As before, Solid is paired with the first-argument 1 and 2 calls, here at theme 8 with
		// 0.7999816888943144.
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 8, 0.7999816888943144);
		style.chyq(2, ColorType.Theme, 8, 0.7999816888943144);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.0);
		style = new Style(worksheets);
		styles[i++] = style;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 8, 0.3999755851924192);
		style.chyq(2, ColorType.Theme, 8, 0.3999755851924192);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.7999816888943144);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.3999755851924192);
		style = new Style(worksheets);
		styles[i++] = style;
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.5999938962981048);
		style = new Style(worksheets);
		styles[i++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 0, -0.1499984740745262);
		style.chyq(2, ColorType.Theme, 0, -0.1499984740745262);
		style = new Style(worksheets);
		styles[i++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 8, 0.3999755851924192);
		style.chyq(2, ColorType.Theme, 8, 0.3999755851924192);
		style = new Style(worksheets);
		styles[i++] = style;
		// Index 7 is again theme-independent, so FirstHeaderCell is the same here as in every
		// method of the class.
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style = new Style(worksheets);
		styles[i++] = style;
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 8, -0.249977111117893);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 8, -0.249977111117893);
		style = new Style(worksheets);
		styles[i++] = style;
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 8, -0.249977111117893);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 8, -0.249977111117893);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 8, -0.249977111117893);
		style = new Style(worksheets);
		styles[i++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		// Theme 8 with the alternate key -301365089, bound to GrandTotalRow through index 10.
		style.chyq(5, StringTable.xjd(-301365089), ColorType.Theme, 8, -0.249977111117893);
		style = new Style(worksheets);
		styles[i++] = style;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 8, -0.249977111117893);
		style.chyq(2, ColorType.Theme, 8, -0.249977111117893);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 8, -0.249977111117893);
		style = new Style(worksheets);
		styles[i++] = style;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.7999816888943144);
		// A null worksheets would throw at this TableStyles read if the Style constructors above
		// had not already failed.
		TableStyle key = new TableStyle(worksheets.TableStyles, StringTable.xjd(-301185503));
		// Same reverse binding, which keeps index 12 on WholeTable and index 0 on PageFieldValues.
		key.cigk(TableStyleElementType.WholeTable, 1, styles[12]);
		key.cigk(TableStyleElementType.HeaderRow, 1, styles[11]);
		key.cigk(TableStyleElementType.GrandTotalRow, 1, styles[10]);
		key.cigk(TableStyleElementType.FirstRowStripe, 1, styles[9]);
		key.cigk(TableStyleElementType.FirstColumnStripe, 1, styles[8]);
		key.cigk(TableStyleElementType.FirstHeaderCell, 1, styles[7]);
		key.cigk(TableStyleElementType.FirstSubtotalRow, 1, styles[6]);
		key.cigk(TableStyleElementType.SecondSubtotalRow, 1, styles[5]);
		key.cigk(TableStyleElementType.FirstColumnSubheading, 1, styles[4]);
		key.cigk(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
		key.cigk(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
		key.cigk(TableStyleElementType.PageFieldLabels, 1, styles[1]);
		key.cigk(TableStyleElementType.PageFieldValues, 1, styles[0]);
		return key;
	}

	/// <summary>
	/// Theme 9 variant with name key -301185527. Apart from those two values, it follows the same
	/// thirteen blocks and binding order as every method above.
	/// </summary>
	internal static TableStyle CreateAccent6TableStyle6(WorksheetCollection worksheets)
	{
		Style style = null;
		Style[] styles = new Style[13];
		int i = 0;
		style = new Style(worksheets);
		styles[i++] = style;
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.7999816888943144);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.7999816888943144);
		style = new Style(worksheets);
		styles[i++] = style;
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.7999816888943144);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.7999816888943144);
		style = new Style(worksheets);
		styles[i++] = style;
		// Index 2 (SecondRowSubheading) sets Solid and uses theme 9 for its two fill-side calls
		// and its string call, whose fraction is 0.0.
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 9, 0.7999816888943144);
		style.chyq(2, ColorType.Theme, 9, 0.7999816888943144);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.0);
		style = new Style(worksheets);
		styles[i++] = style;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 9, 0.3999755851924192);
		style.chyq(2, ColorType.Theme, 9, 0.3999755851924192);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.7999816888943144);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.3999755851924192);
		style = new Style(worksheets);
		styles[i++] = style;
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.5999938962981048);
		style = new Style(worksheets);
		styles[i++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 0, -0.1499984740745262);
		style.chyq(2, ColorType.Theme, 0, -0.1499984740745262);
		style = new Style(worksheets);
		styles[i++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 9, 0.3999755851924192);
		style.chyq(2, ColorType.Theme, 9, 0.3999755851924192);
		style = new Style(worksheets);
		styles[i++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style = new Style(worksheets);
		styles[i++] = style;
		// Index 8 (FirstColumnStripe) uses first arguments 3 and 4 with -0.249977111117893, as in
		// the other methods.
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 9, -0.249977111117893);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 9, -0.249977111117893);
		style = new Style(worksheets);
		styles[i++] = style;
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 9, -0.249977111117893);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 9, -0.249977111117893);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 9, -0.249977111117893);
		style = new Style(worksheets);
		styles[i++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(5, StringTable.xjd(-301365089), ColorType.Theme, 9, -0.249977111117893);
		style = new Style(worksheets);
		styles[i++] = style;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 9, -0.249977111117893);
		style.chyq(2, ColorType.Theme, 9, -0.249977111117893);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 9, -0.249977111117893);
		style = new Style(worksheets);
		styles[i++] = style;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		// The final block again becomes index 12, bound to WholeTable.
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.7999816888943144);
		// The name key is the only string lookup that differs from the other three methods besides
		// the shared -301361009 and -301365089 keys.
		TableStyle key = new TableStyle(worksheets.TableStyles, StringTable.xjd(-301185527));
		key.cigk(TableStyleElementType.WholeTable, 1, styles[12]);
		key.cigk(TableStyleElementType.HeaderRow, 1, styles[11]);
		key.cigk(TableStyleElementType.GrandTotalRow, 1, styles[10]);
		key.cigk(TableStyleElementType.FirstRowStripe, 1, styles[9]);
		key.cigk(TableStyleElementType.FirstColumnStripe, 1, styles[8]);
		key.cigk(TableStyleElementType.FirstHeaderCell, 1, styles[7]);
		key.cigk(TableStyleElementType.FirstSubtotalRow, 1, styles[6]);
		key.cigk(TableStyleElementType.SecondSubtotalRow, 1, styles[5]);
		key.cigk(TableStyleElementType.FirstColumnSubheading, 1, styles[4]);
		key.cigk(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
		key.cigk(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
		key.cigk(TableStyleElementType.PageFieldLabels, 1, styles[1]);
		// The first-created Style, index 0, goes to PageFieldValues last, completing the thirteen
		// bindings before the style is returned.
		key.cigk(TableStyleElementType.PageFieldValues, 1, styles[0]);
		return key;
	}
}
