/*
 * Builds six predefined table styles, one per method, each from the WorksheetCollection passed in.
 * Every method creates seven Style objects in a fixed order and sets bold, a solid pattern and
 * theme colors with tints on them through chyq. It then creates a TableStyle under
 * worksheets.TableStyles, binds the seven styles to table elements through cigk, and returns it.
 * The methods share no fields, so they can be called in any order, and each call creates new Style
 * and TableStyle objects.
 */
using Aspose.Cells;
using Aspose.Cells.Tables;

internal sealed partial class TableStyleFactory
{
	/// <summary>
	/// Dark variant keyed on theme color 8: both stripes use tint about -0.25, the total row
	/// darkens to about -0.5, and the whole table uses the untinted color.
	/// </summary>
	internal static TableStyle BuildAccent5DarkTableStyle(WorksheetCollection worksheets)
	{
		Style style = null;
		// Slots are filled in creation order through num++, and the cigk calls at the end read
		// them back by fixed index, so inserting or removing a style block shifts every later
		// element onto the wrong style.
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		// Calls with first argument 1 and 2 always carry the same theme index and tint in this
		// file; editing only one of the pair makes them disagree.
		style.chyq(1, ColorType.Theme, 8, -0.249977111117893);
		style.chyq(2, ColorType.Theme, 8, -0.249977111117893);
		// Same settings as the previous block, so both stripe elements end up looking identical.
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 8, -0.249977111117893);
		style.chyq(2, ColorType.Theme, 8, -0.249977111117893);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 8, -0.249977111117893);
		style.chyq(2, ColorType.Theme, 8, -0.249977111117893);
		// The five-argument overload adds a string key and a leading code; the column and
		// total-row styles use codes 3, 4 and 5, and the header style uses 0, all with theme 0 and
		// no tint.
		style.chyq(3, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 8, -0.249977111117893);
		style.chyq(2, ColorType.Theme, 8, -0.249977111117893);
		style.chyq(4, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		// Tint about -0.5 against -0.25 elsewhere, so the total row is drawn darker than the
		// stripes and columns.
		style.chyq(1, ColorType.Theme, 8, -0.499984740745262);
		style.chyq(2, ColorType.Theme, 8, -0.499984740745262);
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		// The header fill uses theme 1 with no tint rather than the accent color used by the other
		// styles.
		style.chyq(1, ColorType.Theme, 1, 0.0);
		style.chyq(2, ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		// Whole-table fill is theme 8 with tint 0.0, the untinted base that the stripes darken.
		style.chyq(1, ColorType.Theme, 8, 0.0);
		style.chyq(2, ColorType.Theme, 8, 0.0);
		// The name is read from StringTable by a negative key; each method uses a different key,
		// so each style gets its own name.
		TableStyle tableStyle = new TableStyle(worksheets.TableStyles, StringTable.xjd(-301953093));
		// Binding runs in reverse creation order: array[6], built last, becomes WholeTable, and
		// array[0], built first, becomes FirstColumnStripe. The middle argument is 1 for all seven
		// bindings.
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
	/// Identical in structure to the Accent5 dark builder, with theme index 9 wherever that one
	/// uses 8, and a different name key.
	/// </summary>
	internal static TableStyle BuildAccent6DarkTableStyle(WorksheetCollection worksheets)
	{
		Style style = null;
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 9, -0.249977111117893);
		style.chyq(2, ColorType.Theme, 9, -0.249977111117893);
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 9, -0.249977111117893);
		style.chyq(2, ColorType.Theme, 9, -0.249977111117893);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 9, -0.249977111117893);
		style.chyq(2, ColorType.Theme, 9, -0.249977111117893);
		style.chyq(3, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 9, -0.249977111117893);
		style.chyq(2, ColorType.Theme, 9, -0.249977111117893);
		style.chyq(4, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		// Total-row tint about -0.5, darker than the -0.25 used for stripes and columns, as in the
		// Accent5 dark builder.
		style.chyq(1, ColorType.Theme, 9, -0.499984740745262);
		style.chyq(2, ColorType.Theme, 9, -0.499984740745262);
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		// The header fill stays on theme 1, so it does not change with the accent index used
		// elsewhere in this method.
		style.chyq(1, ColorType.Theme, 1, 0.0);
		style.chyq(2, ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 9, 0.0);
		style.chyq(2, ColorType.Theme, 9, 0.0);
		// The name key differs from the Accent5 dark one, so the two styles differ in name as well
		// as color.
		TableStyle tableStyle = new TableStyle(worksheets.TableStyles, StringTable.xjd(-301953107));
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
	/// Neutral variant built only on theme indexes 0 and 1: stripes darken theme 0 by about 0.35,
	/// the whole table by about 0.15, and the header is filled with theme 1.
	/// </summary>
	internal static TableStyle BuildNeutralTableStyle(WorksheetCollection worksheets)
	{
		Style style = null;
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 0, -0.3499862666707358);
		style.chyq(2, ColorType.Theme, 0, -0.3499862666707358);
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 0, -0.3499862666707358);
		style.chyq(2, ColorType.Theme, 0, -0.3499862666707358);
		// The first and last column styles here only set bold text and theme 1; they get no fill,
		// so they show the whole-table fill.
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		// Only the total-row style gets the five-argument call, with code 5 and a different key
		// from the dark builders, all on theme 1.
		style.chyq(5, StringTable.xjd(-301365089), ColorType.Theme, 1, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		// The header pairs a theme 0 first-argument color with a theme 1 fill, reversing the roles
		// those two indexes have in the column styles.
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 1, 0.0);
		style.chyq(2, ColorType.Theme, 1, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		// Tint about -0.15 is lighter than the stripe tint of about -0.35, so striped rows and
		// columns appear darker than plain cells.
		style.chyq(1, ColorType.Theme, 0, -0.1499984740745262);
		style.chyq(2, ColorType.Theme, 0, -0.1499984740745262);
		TableStyle tableStyle = new TableStyle(worksheets.TableStyles, StringTable.xjd(-301953129));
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
	/// Light variant on theme 4: stripes use tint about 0.6 and the whole table about 0.8, so
	/// positive tints lighten here where the dark builders darken.
	/// </summary>
	internal static TableStyle BuildAccent1TableStyle2(WorksheetCollection worksheets)
	{
		Style style = null;
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 4, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 4, 0.5999938962981048);
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 4, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 4, 0.5999938962981048);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		// As in the neutral builder, only the total row carries the five-argument call, code 5, on
		// theme 1.
		style.chyq(5, StringTable.xjd(-301365089), ColorType.Theme, 1, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		// The header fill uses theme 5, one index above the theme 4 used for stripes and the whole
		// table.
		style.chyq(1, ColorType.Theme, 5, 0.0);
		style.chyq(2, ColorType.Theme, 5, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		// Tint about 0.8 against 0.6 for the stripes, so the whole table is lighter than the
		// striped bands.
		style.chyq(1, ColorType.Theme, 4, 0.7999816888943144);
		style.chyq(2, ColorType.Theme, 4, 0.7999816888943144);
		TableStyle tableStyle = new TableStyle(worksheets.TableStyles, StringTable.xjd(-301953031));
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
	/// Same layout as the Accent1 light builder, shifted to theme 6 for stripes and the whole table
	/// and theme 7 for the header fill.
	/// </summary>
	internal static TableStyle BuildAccent3TableStyle2(WorksheetCollection worksheets)
	{
		Style style = null;
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 6, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 6, 0.5999938962981048);
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 6, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 6, 0.5999938962981048);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		// Total row again gets code 5 with the same key and theme 1 as the other light builders.
		style.chyq(5, StringTable.xjd(-301365089), ColorType.Theme, 1, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		// The header fill is theme 7, one above the theme 6 used for the body of this style.
		style.chyq(1, ColorType.Theme, 7, 0.0);
		style.chyq(2, ColorType.Theme, 7, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 6, 0.7999816888943144);
		style.chyq(2, ColorType.Theme, 6, 0.7999816888943144);
		// The name key is distinct from the other light builders, so each returned style carries
		// its own name.
		TableStyle tableStyle = new TableStyle(worksheets.TableStyles, StringTable.xjd(-301953053));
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
	/// Same layout as the other light builders on theme 8, with the header filled from theme 9,
	/// which the Accent6 dark builder uses as its main color.
	/// </summary>
	internal static TableStyle BuildAccent5LightTableStyle(WorksheetCollection worksheets)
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
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(5, StringTable.xjd(-301365089), ColorType.Theme, 1, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		// Header fill theme 9 with no tint; changing the pattern from Solid would affect how this
		// fill appears.
		style.chyq(1, ColorType.Theme, 9, 0.0);
		style.chyq(2, ColorType.Theme, 9, 0.0);
		style = new Style(worksheets);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		// Tint about 0.8 makes the whole table lighter than the 0.6 stripes, as in the other light
		// builders.
		style.chyq(1, ColorType.Theme, 8, 0.7999816888943144);
		style.chyq(2, ColorType.Theme, 8, 0.7999816888943144);
		TableStyle tableStyle = new TableStyle(worksheets.TableStyles, StringTable.xjd(-301953068));
		// Same reverse-index binding as every method here; reordering the style blocks above
		// without updating these indexes would swap element looks.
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
