/*
 * Builds four ready-made table styles that differ only in one theme colour index (6, 7, 8 or 9)
 * and in the name key passed to StringTable.xjd; every other value is repeated verbatim, including
 * the fractional arguments and the string keys. Each method creates twelve new Style objects tied
 * to the given WorksheetCollection and stores them in a local array in creation order. It
 * configures them through Font.IsBold, Pattern and the two chyq overloads, then binds each one to
 * a TableStyleElementType on a new TableStyle through cigk. Nothing is cached between calls, so
 * each call returns a new TableStyle built from new Style instances.
 */
using Aspose.Cells.Tables;
using Aspose.Cells.Drawing;
using Aspose.Cells;

/// <summary>
/// Creates predefined table styles in the accent colours of the theme.
/// </summary>
internal sealed partial class TableStyleFactory2
{
	/// <summary>
	/// Creates the accent 3 table style.
	/// </summary>
	/// <param name="sheets">The worksheets.</param>
	/// <returns>The table style.</returns>
	internal static TableStyle CreateAccent3TableStyle3(WorksheetCollection sheets)
	{
		// The array length must equal the number of Style blocks below, which is twelve. temp
		// advances once per block and ends at 12, so a thirteenth block added without enlarging
		// the array would throw IndexOutOfRangeException at its temp++ store.
		Style[] dataStyles = new Style[12];
		// temp also fixes each style's creation-order index: the first block lands at 0 and the
		// last at 11. The cigk calls at the end read the array by these fixed positions, not by
		// variable name.
		int temp = 0;

		// Index 0. Only bold and the no-string chyq overload, with first argument 0 and theme
		// colour 1, are set here; the second subtotal row block at index 4 is configured
		// identically.
		Style secondRowSubheadingStyle = new Style(sheets);
		dataStyles[temp++] = secondRowSubheadingStyle;
		secondRowSubheadingStyle.Font.IsBold = true;
		secondRowSubheadingStyle.chyq(0, ColorType.Theme, 1, 0.0);

		// Index 1. Besides the bold and theme-colour-1 call shared with index 0, this block sets a
		// solid pattern and makes calls with first arguments 1 and 2 in this method's accent
		// colour (6). It then makes a string-keyed call with theme colour 0.
		Style firstRowSubheadingStyle = new Style(sheets);
		dataStyles[temp++] = firstRowSubheadingStyle;
		firstRowSubheadingStyle.Font.IsBold = true;
		firstRowSubheadingStyle.chyq(0, ColorType.Theme, 1, 0.0);
		// Only this block and the first subtotal row block set Pattern; the other ten styles keep
		// whatever a new Style starts with.
		firstRowSubheadingStyle.Pattern = BackgroundType.Solid;
		firstRowSubheadingStyle.chyq(1, ColorType.Theme, 6, 0.7999816888943144);
		firstRowSubheadingStyle.chyq(2, ColorType.Theme, 6, 0.7999816888943144);
		// This overload takes a string key from StringTable.xjd ahead of the colour type. Key
		// -301361009 is used for most string-keyed calls in the method, while the header and grand
		// total rows also use -301361020.
		firstRowSubheadingStyle.chyq(0, StringTable.xjd(-301361009),
				ColorType.Theme, 0, 0.0);

		// Indices 2 and 3 receive the same single chyq call with first argument 5, so the third
		// and second column subheadings are built alike; editing one without the other makes them
		// diverge.
		Style thirdColumnSubheadingStyle = new Style(sheets);
		dataStyles[temp++] = thirdColumnSubheadingStyle;
		thirdColumnSubheadingStyle.chyq(5, StringTable.xjd(-301361009),
				ColorType.Theme, 6, 0.7999816888943144);

		Style secondColumnSubheadingStyle = new Style(sheets);
		dataStyles[temp++] = secondColumnSubheadingStyle;
		secondColumnSubheadingStyle.chyq(5, StringTable.xjd(-301361009),
				ColorType.Theme, 6, 0.7999816888943144);

		// Index 4 matches index 0 call for call.
		Style secondSubtotalRowStyle = new Style(sheets);
		dataStyles[temp++] = secondSubtotalRowStyle;
		secondSubtotalRowStyle.Font.IsBold = true;
		secondSubtotalRowStyle.chyq(0, ColorType.Theme, 1, 0.0);

		// Index 5 repeats the bold, pattern, first-argument 1 and 2 calls of index 1. Its
		// string-keyed calls, with first arguments 5 and 0, use the accent colour with
		// 0.5999938962981048 instead of theme colour 0 with 0.0.
		Style firstSubtotalRowStyle = new Style(sheets);
		dataStyles[temp++] = firstSubtotalRowStyle;
		firstSubtotalRowStyle.Font.IsBold = true;
		firstSubtotalRowStyle.chyq(0, ColorType.Theme, 1, 0.0);
		firstSubtotalRowStyle.Pattern = BackgroundType.Solid;
		firstSubtotalRowStyle.chyq(1, ColorType.Theme, 6, 0.7999816888943144);
		firstSubtotalRowStyle.chyq(2, ColorType.Theme, 6, 0.7999816888943144);
		firstSubtotalRowStyle.chyq(5, StringTable.xjd(-301361009),
				ColorType.Theme, 6, 0.5999938962981048);
		firstSubtotalRowStyle.chyq(0, StringTable.xjd(-301361009),
				ColorType.Theme, 6, 0.5999938962981048);

		// Index 6 and index 7 make string-keyed calls with the same four first arguments, 3, 4, 5
		// and 0, in the accent colour. They differ only in the last value: 0.0 for the column
		// stripe here, 0.5999938962981048 for the row stripe.
		Style firstColumnStripeStyle = new Style(sheets);
		dataStyles[temp++] = firstColumnStripeStyle;
		firstColumnStripeStyle.chyq(3, StringTable.xjd(-301361009),
				ColorType.Theme, 6, 0.0);
		firstColumnStripeStyle.chyq(4, StringTable.xjd(-301361009),
				ColorType.Theme, 6, 0.0);
		firstColumnStripeStyle.chyq(5, StringTable.xjd(-301361009),
				ColorType.Theme, 6, 0.0);
		firstColumnStripeStyle.chyq(0, StringTable.xjd(-301361009),
				ColorType.Theme, 6, 0.0);

		Style firstRowStripeStyle = new Style(sheets);
		dataStyles[temp++] = firstRowStripeStyle;
		firstRowStripeStyle.chyq(3, StringTable.xjd(-301361009),
				ColorType.Theme, 6, 0.5999938962981048);
		firstRowStripeStyle.chyq(4, StringTable.xjd(-301361009),
				ColorType.Theme, 6, 0.5999938962981048);
		firstRowStripeStyle.chyq(5, StringTable.xjd(-301361009),
				ColorType.Theme, 6, 0.5999938962981048);
		firstRowStripeStyle.chyq(0, StringTable.xjd(-301361009),
				ColorType.Theme, 6, 0.5999938962981048);

		// Index 8 makes just one call, with first argument 4 and key -301361009 in the accent
		// colour. It matches one of the four calls the column stripe makes.
		Style firstColumnStyle = new Style(sheets);
		dataStyles[temp++] = firstColumnStyle;
		firstColumnStyle.chyq(4, StringTable.xjd(-301361009),
				ColorType.Theme, 6, 0.0);

		// Index 9 uses key -301361020 for its four calls with first arguments 3, 4, 5 and 0, where
		// the stripes use -301361009.
		Style grandTotalRowStyle = new Style(sheets);
		dataStyles[temp++] = grandTotalRowStyle;
		grandTotalRowStyle.Font.IsBold = true;
		grandTotalRowStyle.chyq(0, ColorType.Theme, 1, 0.0);
		grandTotalRowStyle.chyq(3, StringTable.xjd(-301361020),
				ColorType.Theme, 6, 0.0);
		grandTotalRowStyle.chyq(4, StringTable.xjd(-301361020),
				ColorType.Theme, 6, 0.0);
		grandTotalRowStyle.chyq(5, StringTable.xjd(-301361020),
				ColorType.Theme, 6, 0.0);
		grandTotalRowStyle.chyq(0, StringTable.xjd(-301361020),
				ColorType.Theme, 6, 0.0);

		// Index 10 repeats every call of index 9 and adds one more: first argument 7, key
		// -301361009 and theme colour 0. That extra call is the only difference between the header
		// row and grand total row styles.
		Style headerRowStyle = new Style(sheets);
		dataStyles[temp++] = headerRowStyle;
		headerRowStyle.Font.IsBold = true;
		headerRowStyle.chyq(0, ColorType.Theme, 1, 0.0);
		headerRowStyle.chyq(3, StringTable.xjd(-301361020),
				ColorType.Theme, 6, 0.0);
		headerRowStyle.chyq(4, StringTable.xjd(-301361020),
				ColorType.Theme, 6, 0.0);
		headerRowStyle.chyq(5, StringTable.xjd(-301361020),
				ColorType.Theme, 6, 0.0);
		headerRowStyle.chyq(0, StringTable.xjd(-301361020),
				ColorType.Theme, 6, 0.0);
		headerRowStyle.chyq(7, StringTable.xjd(-301361009),
				ColorType.Theme, 0, 0.0);

		// Index 11, the last slot filled, is the only style that pairs the no-string overload with
		// the accent colour. It passes the negative value -0.249977111117893 there, plus a
		// first-argument-7 call with 0.7999816888943144.
		Style wholeTableStyle = new Style(sheets);
		dataStyles[temp++] = wholeTableStyle;
		wholeTableStyle.chyq(0, ColorType.Theme, 6, -0.249977111117893);
		wholeTableStyle.chyq(7, StringTable.xjd(-301361009),
				ColorType.Theme, 6, 0.7999816888943144);

		// The TableStyle is built against sheets.TableStyles, so sheets must not be null. Besides
		// the theme index, the name key given to StringTable.xjd here is the only value that
		// changes between the four methods.
		TableStyle tableStyle = new TableStyle(sheets.TableStyles, StringTable.xjd(-301186871));

		// Elements are bound from index 11 down to 0, reversing creation order. Each index must
		// match the block that filled it: dataStyles[11] is wholeTableStyle because it was the
		// twelfth block. Inserting or moving a block above shifts every binding silently. Every
		// cigk call passes 1 as its second argument.
		tableStyle.cigk(TableStyleElementType.WholeTable, 1,
				dataStyles[11]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1,
				dataStyles[10]);
		tableStyle.cigk(TableStyleElementType.GrandTotalRow, 1,
				dataStyles[9]);
		tableStyle.cigk(TableStyleElementType.FirstColumn, 1,
				dataStyles[8]);
		tableStyle.cigk(TableStyleElementType.FirstRowStripe, 1,
				dataStyles[7]);
		tableStyle.cigk(TableStyleElementType.FirstColumnStripe, 1,
				dataStyles[6]);
		tableStyle.cigk(TableStyleElementType.FirstSubtotalRow, 1,
				dataStyles[5]);
		tableStyle.cigk(TableStyleElementType.SecondSubtotalRow, 1,
				dataStyles[4]);
		tableStyle.cigk(TableStyleElementType.SecondColumnSubheading,
				1, dataStyles[3]);
		tableStyle.cigk(TableStyleElementType.ThirdColumnSubheading,
				1, dataStyles[2]);
		tableStyle.cigk(TableStyleElementType.FirstRowSubheading, 1,
				dataStyles[1]);
		tableStyle.cigk(TableStyleElementType.SecondRowSubheading,
				1, dataStyles[0]);

		// Repeated calls produce separate TableStyle objects rather than one shared instance.
		return tableStyle;
	}

	/// <summary>
	/// Creates the accent 4 table style.
	/// </summary>
	/// <param name="sheets">The worksheets.</param>
	/// <returns>The table style.</returns>
	internal static TableStyle CreateAccent4TableStyle3(WorksheetCollection sheets)
	{
		// Same twelve-slot layout as CreateAccent3TableStyle3; only the accent index (7 instead of
		// 6) and the name key differ.
		Style[] dataStyles = new Style[12];
		int temp = 0;

		Style secondRowSubheadingStyle = new Style(sheets);
		dataStyles[temp++] = secondRowSubheadingStyle;
		secondRowSubheadingStyle.Font.IsBold = true;
		secondRowSubheadingStyle.chyq(0, ColorType.Theme, 1, 0.0);

		Style firstRowSubheadingStyle = new Style(sheets);
		dataStyles[temp++] = firstRowSubheadingStyle;
		firstRowSubheadingStyle.Font.IsBold = true;
		firstRowSubheadingStyle.chyq(0, ColorType.Theme, 1, 0.0);
		firstRowSubheadingStyle.Pattern = BackgroundType.Solid;
		// Theme colour 7 replaces 6 here and in every accent-coloured call below. Calls using
		// theme colours 0 and 1 are unchanged, so retargeting the accent must not touch those
		// arguments.
		firstRowSubheadingStyle.chyq(1, ColorType.Theme, 7, 0.7999816888943144);
		firstRowSubheadingStyle.chyq(2, ColorType.Theme, 7, 0.7999816888943144);
		firstRowSubheadingStyle.chyq(0, StringTable.xjd(-301361009),
				ColorType.Theme, 0, 0.0);

		Style thirdColumnSubheadingStyle = new Style(sheets);
		dataStyles[temp++] = thirdColumnSubheadingStyle;
		thirdColumnSubheadingStyle.chyq(5, StringTable.xjd(-301361009),
				ColorType.Theme, 7, 0.7999816888943144);

		Style secondColumnSubheadingStyle = new Style(sheets);
		dataStyles[temp++] = secondColumnSubheadingStyle;
		secondColumnSubheadingStyle.chyq(5, StringTable.xjd(-301361009),
				ColorType.Theme, 7, 0.7999816888943144);

		Style secondSubtotalRowStyle = new Style(sheets);
		dataStyles[temp++] = secondSubtotalRowStyle;
		secondSubtotalRowStyle.Font.IsBold = true;
		secondSubtotalRowStyle.chyq(0, ColorType.Theme, 1, 0.0);

		Style firstSubtotalRowStyle = new Style(sheets);
		dataStyles[temp++] = firstSubtotalRowStyle;
		firstSubtotalRowStyle.Font.IsBold = true;
		firstSubtotalRowStyle.chyq(0, ColorType.Theme, 1, 0.0);
		firstSubtotalRowStyle.Pattern = BackgroundType.Solid;
		firstSubtotalRowStyle.chyq(1, ColorType.Theme, 7, 0.7999816888943144);
		firstSubtotalRowStyle.chyq(2, ColorType.Theme, 7, 0.7999816888943144);
		// The 0.5999938962981048 value on these two string-keyed calls separates the first
		// subtotal row from the first row subheading, whose string-keyed call uses theme colour 0
		// with 0.0.
		firstSubtotalRowStyle.chyq(5, StringTable.xjd(-301361009),
				ColorType.Theme, 7, 0.5999938962981048);
		firstSubtotalRowStyle.chyq(0, StringTable.xjd(-301361009),
				ColorType.Theme, 7, 0.5999938962981048);

		Style firstColumnStripeStyle = new Style(sheets);
		dataStyles[temp++] = firstColumnStripeStyle;
		firstColumnStripeStyle.chyq(3, StringTable.xjd(-301361009),
				ColorType.Theme, 7, 0.0);
		firstColumnStripeStyle.chyq(4, StringTable.xjd(-301361009),
				ColorType.Theme, 7, 0.0);
		firstColumnStripeStyle.chyq(5, StringTable.xjd(-301361009),
				ColorType.Theme, 7, 0.0);
		firstColumnStripeStyle.chyq(0, StringTable.xjd(-301361009),
				ColorType.Theme, 7, 0.0);

		Style firstRowStripeStyle = new Style(sheets);
		dataStyles[temp++] = firstRowStripeStyle;
		// The row stripe repeats the column stripe's four first arguments, changing only the final
		// value from 0.0 to 0.5999938962981048.
		firstRowStripeStyle.chyq(3, StringTable.xjd(-301361009),
				ColorType.Theme, 7, 0.5999938962981048);
		firstRowStripeStyle.chyq(4, StringTable.xjd(-301361009),
				ColorType.Theme, 7, 0.5999938962981048);
		firstRowStripeStyle.chyq(5, StringTable.xjd(-301361009),
				ColorType.Theme, 7, 0.5999938962981048);
		firstRowStripeStyle.chyq(0, StringTable.xjd(-301361009),
				ColorType.Theme, 7, 0.5999938962981048);

		Style firstColumnStyle = new Style(sheets);
		dataStyles[temp++] = firstColumnStyle;
		firstColumnStyle.chyq(4, StringTable.xjd(-301361009),
				ColorType.Theme, 7, 0.0);

		Style grandTotalRowStyle = new Style(sheets);
		dataStyles[temp++] = grandTotalRowStyle;
		grandTotalRowStyle.Font.IsBold = true;
		grandTotalRowStyle.chyq(0, ColorType.Theme, 1, 0.0);
		grandTotalRowStyle.chyq(3, StringTable.xjd(-301361020),
				ColorType.Theme, 7, 0.0);
		grandTotalRowStyle.chyq(4, StringTable.xjd(-301361020),
				ColorType.Theme, 7, 0.0);
		grandTotalRowStyle.chyq(5, StringTable.xjd(-301361020),
				ColorType.Theme, 7, 0.0);
		grandTotalRowStyle.chyq(0, StringTable.xjd(-301361020),
				ColorType.Theme, 7, 0.0);

		Style headerRowStyle = new Style(sheets);
		dataStyles[temp++] = headerRowStyle;
		headerRowStyle.Font.IsBold = true;
		headerRowStyle.chyq(0, ColorType.Theme, 1, 0.0);
		headerRowStyle.chyq(3, StringTable.xjd(-301361020),
				ColorType.Theme, 7, 0.0);
		headerRowStyle.chyq(4, StringTable.xjd(-301361020),
				ColorType.Theme, 7, 0.0);
		headerRowStyle.chyq(5, StringTable.xjd(-301361020),
				ColorType.Theme, 7, 0.0);
		headerRowStyle.chyq(0, StringTable.xjd(-301361020),
				ColorType.Theme, 7, 0.0);
		// As in the accent 3 method, this first-argument-7 call with theme colour 0 is what
		// separates the header row from the grand total row.
		headerRowStyle.chyq(7, StringTable.xjd(-301361009),
				ColorType.Theme, 0, 0.0);

		Style wholeTableStyle = new Style(sheets);
		dataStyles[temp++] = wholeTableStyle;
		// The negative fractional value paired with the accent colour appears only on the whole
		// table style, in each of the four methods.
		wholeTableStyle.chyq(0, ColorType.Theme, 7, -0.249977111117893);
		wholeTableStyle.chyq(7, StringTable.xjd(-301361009),
				ColorType.Theme, 7, 0.7999816888943144);

		// Key -301187023 supplies this style's name. Each method uses its own key here, so a
		// copied method left with the same key would construct a second style with an identical
		// name.
		TableStyle tableStyle = new TableStyle(sheets.TableStyles, StringTable.xjd(-301187023));

		// Bindings run in the same reverse index order as the accent 3 method, and the
		// index-to-element pairing must stay in step with the block order above.
		tableStyle.cigk(TableStyleElementType.WholeTable, 1,
				dataStyles[11]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1,
				dataStyles[10]);
		tableStyle.cigk(TableStyleElementType.GrandTotalRow, 1,
				dataStyles[9]);
		tableStyle.cigk(TableStyleElementType.FirstColumn, 1,
				dataStyles[8]);
		tableStyle.cigk(TableStyleElementType.FirstRowStripe, 1,
				dataStyles[7]);
		tableStyle.cigk(TableStyleElementType.FirstColumnStripe, 1,
				dataStyles[6]);
		tableStyle.cigk(TableStyleElementType.FirstSubtotalRow, 1,
				dataStyles[5]);
		tableStyle.cigk(TableStyleElementType.SecondSubtotalRow, 1,
				dataStyles[4]);
		tableStyle.cigk(TableStyleElementType.SecondColumnSubheading,
				1, dataStyles[3]);
		tableStyle.cigk(TableStyleElementType.ThirdColumnSubheading,
				1, dataStyles[2]);
		tableStyle.cigk(TableStyleElementType.FirstRowSubheading, 1,
				dataStyles[1]);
		tableStyle.cigk(TableStyleElementType.SecondRowSubheading,
				1, dataStyles[0]);
		// Like the other methods, this returns a fresh TableStyle on every call.
		return tableStyle;
	}

	/// <summary>
	/// Creates the accent 5 table style.
	/// </summary>
	/// <param name="sheets">The worksheets.</param>
	/// <returns>The table style.</returns>
	internal static TableStyle CreateAccent5TableStyle4(WorksheetCollection sheets)
	{
		// Same structure as the two methods above, with theme colour 8 as the accent index.
		Style[] dataStyles = new Style[12];
		int temp = 0;

		Style secondRowSubheadingStyle = new Style(sheets);
		dataStyles[temp++] = secondRowSubheadingStyle;
		secondRowSubheadingStyle.Font.IsBold = true;
		secondRowSubheadingStyle.chyq(0, ColorType.Theme, 1, 0.0);

		Style firstRowSubheadingStyle = new Style(sheets);
		dataStyles[temp++] = firstRowSubheadingStyle;
		firstRowSubheadingStyle.Font.IsBold = true;
		firstRowSubheadingStyle.chyq(0, ColorType.Theme, 1, 0.0);
		firstRowSubheadingStyle.Pattern = BackgroundType.Solid;
		// The values 0.7999816888943144, 0.5999938962981048 and -0.249977111117893 are identical
		// in all four methods. They do not depend on the accent index, so only the index itself
		// needs changing per variant.
		firstRowSubheadingStyle.chyq(1, ColorType.Theme, 8, 0.7999816888943144);
		firstRowSubheadingStyle.chyq(2, ColorType.Theme, 8, 0.7999816888943144);
		firstRowSubheadingStyle.chyq(0, StringTable.xjd(-301361009),
				ColorType.Theme, 0, 0.0);

		Style thirdColumnSubheadingStyle = new Style(sheets);
		dataStyles[temp++] = thirdColumnSubheadingStyle;
		thirdColumnSubheadingStyle.chyq(5, StringTable.xjd(-301361009),
				ColorType.Theme, 8, 0.7999816888943144);

		Style secondColumnSubheadingStyle = new Style(sheets);
		dataStyles[temp++] = secondColumnSubheadingStyle;
		secondColumnSubheadingStyle.chyq(5, StringTable.xjd(-301361009),
				ColorType.Theme, 8, 0.7999816888943144);

		// Index 4 again mirrors index 0: bold and theme colour 1, with no fill or string-keyed
		// calls.
		Style secondSubtotalRowStyle = new Style(sheets);
		dataStyles[temp++] = secondSubtotalRowStyle;
		secondSubtotalRowStyle.Font.IsBold = true;
		secondSubtotalRowStyle.chyq(0, ColorType.Theme, 1, 0.0);

		Style firstSubtotalRowStyle = new Style(sheets);
		dataStyles[temp++] = firstSubtotalRowStyle;
		firstSubtotalRowStyle.Font.IsBold = true;
		firstSubtotalRowStyle.chyq(0, ColorType.Theme, 1, 0.0);
		firstSubtotalRowStyle.Pattern = BackgroundType.Solid;
		firstSubtotalRowStyle.chyq(1, ColorType.Theme, 8, 0.7999816888943144);
		firstSubtotalRowStyle.chyq(2, ColorType.Theme, 8, 0.7999816888943144);
		firstSubtotalRowStyle.chyq(5, StringTable.xjd(-301361009),
				ColorType.Theme, 8, 0.5999938962981048);
		firstSubtotalRowStyle.chyq(0, StringTable.xjd(-301361009),
				ColorType.Theme, 8, 0.5999938962981048);

		Style firstColumnStripeStyle = new Style(sheets);
		dataStyles[temp++] = firstColumnStripeStyle;
		firstColumnStripeStyle.chyq(3, StringTable.xjd(-301361009),
				ColorType.Theme, 8, 0.0);
		firstColumnStripeStyle.chyq(4, StringTable.xjd(-301361009),
				ColorType.Theme, 8, 0.0);
		firstColumnStripeStyle.chyq(5, StringTable.xjd(-301361009),
				ColorType.Theme, 8, 0.0);
		firstColumnStripeStyle.chyq(0, StringTable.xjd(-301361009),
				ColorType.Theme, 8, 0.0);

		Style firstRowStripeStyle = new Style(sheets);
		dataStyles[temp++] = firstRowStripeStyle;
		firstRowStripeStyle.chyq(3, StringTable.xjd(-301361009),
				ColorType.Theme, 8, 0.5999938962981048);
		firstRowStripeStyle.chyq(4, StringTable.xjd(-301361009),
				ColorType.Theme, 8, 0.5999938962981048);
		firstRowStripeStyle.chyq(5, StringTable.xjd(-301361009),
				ColorType.Theme, 8, 0.5999938962981048);
		firstRowStripeStyle.chyq(0, StringTable.xjd(-301361009),
				ColorType.Theme, 8, 0.5999938962981048);

		Style firstColumnStyle = new Style(sheets);
		dataStyles[temp++] = firstColumnStyle;
		firstColumnStyle.chyq(4, StringTable.xjd(-301361009),
				ColorType.Theme, 8, 0.0);

		Style grandTotalRowStyle = new Style(sheets);
		dataStyles[temp++] = grandTotalRowStyle;
		grandTotalRowStyle.Font.IsBold = true;
		grandTotalRowStyle.chyq(0, ColorType.Theme, 1, 0.0);
		grandTotalRowStyle.chyq(3, StringTable.xjd(-301361020),
				ColorType.Theme, 8, 0.0);
		grandTotalRowStyle.chyq(4, StringTable.xjd(-301361020),
				ColorType.Theme, 8, 0.0);
		grandTotalRowStyle.chyq(5, StringTable.xjd(-301361020),
				ColorType.Theme, 8, 0.0);
		grandTotalRowStyle.chyq(0, StringTable.xjd(-301361020),
				ColorType.Theme, 8, 0.0);

		Style headerRowStyle = new Style(sheets);
		dataStyles[temp++] = headerRowStyle;
		headerRowStyle.Font.IsBold = true;
		headerRowStyle.chyq(0, ColorType.Theme, 1, 0.0);
		// The header and grand total rows use key -301361020 for their accent-coloured calls in
		// all four methods. Index 10 then adds the same first-argument-7 call as before.
		headerRowStyle.chyq(3, StringTable.xjd(-301361020),
				ColorType.Theme, 8, 0.0);
		headerRowStyle.chyq(4, StringTable.xjd(-301361020),
				ColorType.Theme, 8, 0.0);
		headerRowStyle.chyq(5, StringTable.xjd(-301361020),
				ColorType.Theme, 8, 0.0);
		headerRowStyle.chyq(0, StringTable.xjd(-301361020),
				ColorType.Theme, 8, 0.0);
		headerRowStyle.chyq(7, StringTable.xjd(-301361009),
				ColorType.Theme, 0, 0.0);

		Style wholeTableStyle = new Style(sheets);
		dataStyles[temp++] = wholeTableStyle;
		// The whole table style is the only one here that uses both the negative value and first
		// argument 7 in the accent colour.
		wholeTableStyle.chyq(0, ColorType.Theme, 8, -0.249977111117893);
		wholeTableStyle.chyq(7, StringTable.xjd(-301361009),
				ColorType.Theme, 8, 0.7999816888943144);

		// Key -301187047 supplies this style's name, distinct from the keys of the other three
		// methods.
		TableStyle tableStyle = new TableStyle(sheets.TableStyles, StringTable.xjd(-301187047));

		// dataStyles[0] through [11] map to second row subheading through whole table exactly as
		// in the methods above. Creation order and these indices must change together.
		tableStyle.cigk(TableStyleElementType.WholeTable, 1,
				dataStyles[11]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1,
				dataStyles[10]);
		tableStyle.cigk(TableStyleElementType.GrandTotalRow, 1,
				dataStyles[9]);
		tableStyle.cigk(TableStyleElementType.FirstColumn, 1,
				dataStyles[8]);
		tableStyle.cigk(TableStyleElementType.FirstRowStripe, 1,
				dataStyles[7]);
		tableStyle.cigk(TableStyleElementType.FirstColumnStripe, 1,
				dataStyles[6]);
		tableStyle.cigk(TableStyleElementType.FirstSubtotalRow, 1,
				dataStyles[5]);
		tableStyle.cigk(TableStyleElementType.SecondSubtotalRow, 1,
				dataStyles[4]);
		tableStyle.cigk(TableStyleElementType.SecondColumnSubheading,
				1, dataStyles[3]);
		tableStyle.cigk(TableStyleElementType.ThirdColumnSubheading,
				1, dataStyles[2]);
		tableStyle.cigk(TableStyleElementType.FirstRowSubheading, 1,
				dataStyles[1]);
		tableStyle.cigk(TableStyleElementType.SecondRowSubheading,
				1, dataStyles[0]);
		return tableStyle;
	}

	/// <summary>
	/// Creates the accent 6 table style.
	/// </summary>
	/// <param name="sheets">The worksheets.</param>
	/// <returns>The table style.</returns>
	internal static TableStyle CreateAccent6TableStyle4(WorksheetCollection sheets)
	{
		// Last of the four variants, with theme colour 9 as the accent index; every other value
		// matches the other methods.
		Style[] dataStyles = new Style[12];
		int temp = 0;

		Style secondRowSubheadingStyle = new Style(sheets);
		dataStyles[temp++] = secondRowSubheadingStyle;
		secondRowSubheadingStyle.Font.IsBold = true;
		secondRowSubheadingStyle.chyq(0, ColorType.Theme, 1, 0.0);

		Style firstRowSubheadingStyle = new Style(sheets);
		dataStyles[temp++] = firstRowSubheadingStyle;
		firstRowSubheadingStyle.Font.IsBold = true;
		firstRowSubheadingStyle.chyq(0, ColorType.Theme, 1, 0.0);
		firstRowSubheadingStyle.Pattern = BackgroundType.Solid;
		// Accent colour 9 with 0.7999816888943144, as in the corresponding lines of the other
		// three methods.
		firstRowSubheadingStyle.chyq(1, ColorType.Theme, 9, 0.7999816888943144);
		firstRowSubheadingStyle.chyq(2, ColorType.Theme, 9, 0.7999816888943144);
		firstRowSubheadingStyle.chyq(0, StringTable.xjd(-301361009),
				ColorType.Theme, 0, 0.0);

		Style thirdColumnSubheadingStyle = new Style(sheets);
		dataStyles[temp++] = thirdColumnSubheadingStyle;
		thirdColumnSubheadingStyle.chyq(5, StringTable.xjd(-301361009),
				ColorType.Theme, 9, 0.7999816888943144);

		Style secondColumnSubheadingStyle = new Style(sheets);
		dataStyles[temp++] = secondColumnSubheadingStyle;
		secondColumnSubheadingStyle.chyq(5, StringTable.xjd(-301361009),
				ColorType.Theme, 9, 0.7999816888943144);

		Style secondSubtotalRowStyle = new Style(sheets);
		dataStyles[temp++] = secondSubtotalRowStyle;
		secondSubtotalRowStyle.Font.IsBold = true;
		secondSubtotalRowStyle.chyq(0, ColorType.Theme, 1, 0.0);

		Style firstSubtotalRowStyle = new Style(sheets);
		dataStyles[temp++] = firstSubtotalRowStyle;
		firstSubtotalRowStyle.Font.IsBold = true;
		firstSubtotalRowStyle.chyq(0, ColorType.Theme, 1, 0.0);
		firstSubtotalRowStyle.Pattern = BackgroundType.Solid;
		firstSubtotalRowStyle.chyq(1, ColorType.Theme, 9, 0.7999816888943144);
		firstSubtotalRowStyle.chyq(2, ColorType.Theme, 9, 0.7999816888943144);
		// The first subtotal row's string-keyed calls switch from 0.7999816888943144 to
		// 0.5999938962981048, as in the other methods.
		firstSubtotalRowStyle.chyq(5, StringTable.xjd(-301361009),
				ColorType.Theme, 9, 0.5999938962981048);
		firstSubtotalRowStyle.chyq(0, StringTable.xjd(-301361009),
				ColorType.Theme, 9, 0.5999938962981048);

		Style firstColumnStripeStyle = new Style(sheets);
		dataStyles[temp++] = firstColumnStripeStyle;
		firstColumnStripeStyle.chyq(3, StringTable.xjd(-301361009),
				ColorType.Theme, 9, 0.0);
		firstColumnStripeStyle.chyq(4, StringTable.xjd(-301361009),
				ColorType.Theme, 9, 0.0);
		firstColumnStripeStyle.chyq(5, StringTable.xjd(-301361009),
				ColorType.Theme, 9, 0.0);
		firstColumnStripeStyle.chyq(0, StringTable.xjd(-301361009),
				ColorType.Theme, 9, 0.0);

		Style firstRowStripeStyle = new Style(sheets);
		dataStyles[temp++] = firstRowStripeStyle;
		firstRowStripeStyle.chyq(3, StringTable.xjd(-301361009),
				ColorType.Theme, 9, 0.5999938962981048);
		firstRowStripeStyle.chyq(4, StringTable.xjd(-301361009),
				ColorType.Theme, 9, 0.5999938962981048);
		firstRowStripeStyle.chyq(5, StringTable.xjd(-301361009),
				ColorType.Theme, 9, 0.5999938962981048);
		firstRowStripeStyle.chyq(0, StringTable.xjd(-301361009),
				ColorType.Theme, 9, 0.5999938962981048);

		Style firstColumnStyle = new Style(sheets);
		dataStyles[temp++] = firstColumnStyle;
		firstColumnStyle.chyq(4, StringTable.xjd(-301361009),
				ColorType.Theme, 9, 0.0);

		Style grandTotalRowStyle = new Style(sheets);
		dataStyles[temp++] = grandTotalRowStyle;
		grandTotalRowStyle.Font.IsBold = true;
		grandTotalRowStyle.chyq(0, ColorType.Theme, 1, 0.0);
		grandTotalRowStyle.chyq(3, StringTable.xjd(-301361020),
				ColorType.Theme, 9, 0.0);
		grandTotalRowStyle.chyq(4, StringTable.xjd(-301361020),
				ColorType.Theme, 9, 0.0);
		grandTotalRowStyle.chyq(5, StringTable.xjd(-301361020),
				ColorType.Theme, 9, 0.0);
		grandTotalRowStyle.chyq(0, StringTable.xjd(-301361020),
				ColorType.Theme, 9, 0.0);

		Style headerRowStyle = new Style(sheets);
		dataStyles[temp++] = headerRowStyle;
		headerRowStyle.Font.IsBold = true;
		headerRowStyle.chyq(0, ColorType.Theme, 1, 0.0);
		headerRowStyle.chyq(3, StringTable.xjd(-301361020),
				ColorType.Theme, 9, 0.0);
		headerRowStyle.chyq(4, StringTable.xjd(-301361020),
				ColorType.Theme, 9, 0.0);
		headerRowStyle.chyq(5, StringTable.xjd(-301361020),
				ColorType.Theme, 9, 0.0);
		headerRowStyle.chyq(0, StringTable.xjd(-301361020),
				ColorType.Theme, 9, 0.0);
		headerRowStyle.chyq(7, StringTable.xjd(-301361009),
				ColorType.Theme, 0, 0.0);

		Style wholeTableStyle = new Style(sheets);
		dataStyles[temp++] = wholeTableStyle;
		// The no-string call with the negative value sits on slot index 11, which the first cigk
		// call below reads.
		wholeTableStyle.chyq(0, ColorType.Theme, 9, -0.249977111117893);
		wholeTableStyle.chyq(7, StringTable.xjd(-301361009),
				ColorType.Theme, 9, 0.7999816888943144);

		// Key -301187071 supplies this style's name.
		TableStyle tableStyle = new TableStyle(sheets.TableStyles, StringTable.xjd(-301187071));

		// Reverse binding as before: index 11 goes to WholeTable first and index 0 to
		// SecondRowSubheading last.
		tableStyle.cigk(TableStyleElementType.WholeTable, 1,
				dataStyles[11]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1,
				dataStyles[10]);
		tableStyle.cigk(TableStyleElementType.GrandTotalRow, 1,
				dataStyles[9]);
		tableStyle.cigk(TableStyleElementType.FirstColumn, 1,
				dataStyles[8]);
		tableStyle.cigk(TableStyleElementType.FirstRowStripe, 1,
				dataStyles[7]);
		tableStyle.cigk(TableStyleElementType.FirstColumnStripe, 1,
				dataStyles[6]);
		tableStyle.cigk(TableStyleElementType.FirstSubtotalRow, 1,
				dataStyles[5]);
		tableStyle.cigk(TableStyleElementType.SecondSubtotalRow, 1,
				dataStyles[4]);
		tableStyle.cigk(TableStyleElementType.SecondColumnSubheading,
				1, dataStyles[3]);
		tableStyle.cigk(TableStyleElementType.ThirdColumnSubheading,
				1, dataStyles[2]);
		tableStyle.cigk(TableStyleElementType.FirstRowSubheading, 1,
				dataStyles[1]);
		tableStyle.cigk(TableStyleElementType.SecondRowSubheading,
				1, dataStyles[0]);
		// The caller receives a newly built TableStyle; no state from earlier calls is reused.
		return tableStyle;
	}
}
