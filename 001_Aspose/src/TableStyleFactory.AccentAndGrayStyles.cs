internal sealed partial class TableStyleFactory
{
	internal static Aspose.Cells.Tables.TableStyle CreateAccent4TableStyle(Aspose.Cells.WorksheetCollection worksheets)
	{
		Aspose.Cells.Style style = null;
		// The seven slots are filled strictly in creation order through index++, so index runs 0
		// to 7 and the element assignments at the end rely on that order. Creating an eighth style
		// without growing the array throws IndexOutOfRangeException at the next styles[index++].
		Aspose.Cells.Style[] styles = new Aspose.Cells.Style[7];
		int index = 0;
		style = new Aspose.Cells.Style(worksheets);
		// The style is stored before its properties are set. This works because Aspose.Cells.Style
		// is a class: the array slot and the local variable refer to the same object, so every
		// later setter on style also changes styles[0].
		styles[index++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		// The four-argument chyq overload takes an int selector, ColorType.Theme, a theme index (7
		// throughout this method wherever an accent color is used) and a fraction. Selectors 1 and
		// 2 always get identical color arguments here, right after Pattern is set to Solid.
		style.chyq(1, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
		// styles[1] is built exactly like styles[0] but as a separate object. The two stripe
		// elements therefore never share one Style instance, even though their settings match.
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
		// styles[2] and styles[3] are identical: a bold font plus a selector-0 call with theme
		// index 1 and fraction 0.0. Neither one sets a Pattern, so they carry no fill settings of
		// their own.
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		// styles[4] starts like styles[2] and styles[3], then adds one keyed call.
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		// The five-argument chyq overload adds a StringTable.xjd value as its second argument.
		// Here it uses key -301365089 with selector 5 and theme index 7 at fraction 0.0, and this
		// is the only keyed call on this style.
		style.chyq(5, StringTable.xjd(-301365089), Aspose.Cells.ColorType.Theme, 7, 0.0);
		// styles[5] is the only style in this method with font theme index 0 and a Solid fill at
		// fraction 0.0. The stripe styles use the same theme index 7 but at fraction
		// 0.7999816888943144.
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 7, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 7, 0.0);
		// styles[6] never sets Pattern. It gets a font call with theme index 1, then five keyed
		// calls.
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		// The keyed calls on selectors 3, 4, 5, 0 and 7 all pass the same key (-301361009), theme
		// index 7 and fraction 0.3999755851924192. Selector 0 is used twice on this style: once
		// through the four-argument overload and once through the keyed overload.
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
		style.chyq(7, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
		// The style name comes from StringTable.xjd with a key unique to this method, and the
		// table style is constructed against worksheets.TableStyles. A null worksheets argument is
		// dereferenced here at the latest and throws NullReferenceException.
		Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301954836));
		// Styles are assigned in reverse creation order. Tracing index: styles[6] goes to
		// WholeTable, [5] to HeaderRow, [4] to TotalRow, [3] to FirstColumn, [2] to LastColumn,
		// [1] to FirstRowStripe and [0] to FirstColumnStripe. Reordering the construction blocks
		// above silently swaps the elements. Every cigk call passes 1 as its middle argument.
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, styles[6]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, styles[5]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.TotalRow, 1, styles[4]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, styles[3]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.LastColumn, 1, styles[2]);
		// Only the first row and column stripes receive styles; no other stripe element type is
		// assigned in any method of this class.
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, styles[1]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, styles[0]);
		// Every call builds fresh Style and TableStyle objects, and nothing is cached in this
		// class. Calling the method twice yields two distinct TableStyle instances.
		return tableStyle;
	}

	/// <summary>
	/// Same structure as CreateAccent4TableStyle, with every accent theme index changed from 7 to
	/// 8. The font theme indices 0 and 1, the fractions, the xjd keys for borders and the element
	/// mapping are unchanged. Only the name key differs.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateAccent5TableStyle(Aspose.Cells.WorksheetCollection worksheets)
	{
		Aspose.Cells.Style style = null;
		Aspose.Cells.Style[] styles = new Aspose.Cells.Style[7];
		int index = 0;
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		// Theme index 8 at fraction 0.7999816888943144 appears on selectors 1 and 2, as in the
		// Accent4 stripes.
		style.chyq(1, Aspose.Cells.ColorType.Theme, 8, 0.7999816888943144);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 8, 0.7999816888943144);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 8, 0.7999816888943144);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 8, 0.7999816888943144);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		// The total-row style again uses key -301365089 on selector 5, now with theme index 8 and
		// fraction 0.0.
		style.chyq(5, StringTable.xjd(-301365089), Aspose.Cells.ColorType.Theme, 8, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 8, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 8, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		// Same five selectors (3, 4, 5, 0, 7) with key -301361009 as in the Accent4 whole-table
		// style, only with theme index 8.
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, 0.3999755851924192);
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, 0.3999755851924192);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, 0.3999755851924192);
		style.chyq(7, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, 0.3999755851924192);
		// This name key differs from the ones passed in the other methods.
		Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301954860));
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, styles[6]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, styles[5]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.TotalRow, 1, styles[4]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, styles[3]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.LastColumn, 1, styles[2]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, styles[1]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, styles[0]);
		return tableStyle;
	}

	/// <summary>
	/// A third copy of the Accent4 layout, with theme index 9 replacing 7. Any change to one of
	/// these three methods has to be mirrored in the other two to keep them aligned.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateAccent6TableStyle(Aspose.Cells.WorksheetCollection worksheets)
	{
		Aspose.Cells.Style style = null;
		Aspose.Cells.Style[] styles = new Aspose.Cells.Style[7];
		int index = 0;
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 9, 0.7999816888943144);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 9, 0.7999816888943144);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 9, 0.7999816888943144);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 9, 0.7999816888943144);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		// The total-row keyed call on selector 5 uses theme index 9.
		style.chyq(5, StringTable.xjd(-301365089), Aspose.Cells.ColorType.Theme, 9, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 9, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 9, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, 0.3999755851924192);
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, 0.3999755851924192);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, 0.3999755851924192);
		style.chyq(7, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, 0.3999755851924192);
		// The name key differs from those in the other methods. The element mapping below matches
		// the previous two methods exactly.
		Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301955012));
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, styles[6]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, styles[5]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.TotalRow, 1, styles[4]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, styles[3]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.LastColumn, 1, styles[2]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, styles[1]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, styles[0]);
		return tableStyle;
	}

	/// <summary>
	/// Uses the same seven-slot, reverse-mapped layout as the accent methods above, but a different
	/// recipe. styles[2] through styles[5] are all bold with font theme index 0 and a Solid fill on
	/// theme index 1. The stripes and the whole table both fill from theme index 0 with negative
	/// fractions.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateGrayTableStyle2(Aspose.Cells.WorksheetCollection worksheets)
	{
		Aspose.Cells.Style style = null;
		Aspose.Cells.Style[] styles = new Aspose.Cells.Style[7];
		int index = 0;
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		// This method is the only one here that passes negative fractions: -0.3499862666707358 for
		// both stripes and -0.1499984740745262 for the whole table.
		style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.3499862666707358);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.3499862666707358);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.3499862666707358);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.3499862666707358);
		// Unlike the Accent4 to Accent6 methods, the first and last column styles here set Pattern
		// and fill selectors 1 and 2, not just the font.
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0.0);
		// The total row adds a keyed call on selector 5 with key -301360931, not the -301365089
		// that CreateAccent4TableStyle and its two copies use. The header row (styles[5]) uses the
		// same key on selector 0 instead.
		style.chyq(5, StringTable.xjd(-301360931), Aspose.Cells.ColorType.Theme, 0, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301360931), Aspose.Cells.ColorType.Theme, 0, 0.0);
		// The whole-table style combines a Solid fill with two keyed calls, on selectors 8 and 7,
		// using key -301361009, theme index 0 and fraction 0.0. This contrasts with the five keyed
		// calls without a fill in the Accent4 to Accent6 methods.
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
		style.chyq(8, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.chyq(7, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, 0.0);
		// The name key is specific to this method. From here on the mapping is the same reverse
		// assignment, styles[6] down to styles[0].
		Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301955036));
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, styles[6]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, styles[5]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.TotalRow, 1, styles[4]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, styles[3]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.LastColumn, 1, styles[2]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, styles[1]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, styles[0]);
		return tableStyle;
	}

	/// <summary>
	/// Same recipe as CreateGrayTableStyle2, with fills on theme index 4 instead of 0 or 1. The
	/// stripes use fraction 0.5999938962981048, the whole table 0.7999816888943144, and bold
	/// elements a fraction of 0.0. The keyed border calls still pass theme index 0.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateAccent1TableStyle(Aspose.Cells.WorksheetCollection worksheets)
	{
		Aspose.Cells.Style style = null;
		Aspose.Cells.Style[] styles = new Aspose.Cells.Style[7];
		int index = 0;
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		// As in the gray style, the column, header and total styles are bold with font theme index
		// 0 on a Solid fill. Here the fill is theme index 4.
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 4, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 4, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 4, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 4, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 4, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 4, 0.0);
		style.chyq(5, StringTable.xjd(-301360931), Aspose.Cells.ColorType.Theme, 0, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 4, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 4, 0.0);
		style.chyq(0, StringTable.xjd(-301360931), Aspose.Cells.ColorType.Theme, 0, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		// The whole-table fill is theme index 4 at fraction 0.7999816888943144, while the stripes
		// stay at 0.5999938962981048. That gives separate fraction values for the base and the
		// striped rows or columns.
		style.chyq(1, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
		style.chyq(8, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.chyq(7, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, 0.0);
		// The name key is unique to this method. The seven cigk calls follow the same reverse
		// order as every other method here.
		Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301179852));
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, styles[6]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, styles[5]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.TotalRow, 1, styles[4]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, styles[3]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.LastColumn, 1, styles[2]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, styles[1]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, styles[0]);
		return tableStyle;
	}

	/// <summary>
	/// A copy of CreateAccent1TableStyle with theme index 5 in every fill. Fonts, keys, selectors
	/// and fractions are identical.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateAccent2TableStyle(Aspose.Cells.WorksheetCollection worksheets)
	{
		Aspose.Cells.Style style = null;
		Aspose.Cells.Style[] styles = new Aspose.Cells.Style[7];
		int index = 0;
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 5, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 5, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 5, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 5, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 5, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 5, 0.0);
		// Key -301360931 on selector 5 with theme index 0, as in the Accent1 and gray total-row
		// styles.
		style.chyq(5, StringTable.xjd(-301360931), Aspose.Cells.ColorType.Theme, 0, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 5, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 5, 0.0);
		style.chyq(0, StringTable.xjd(-301360931), Aspose.Cells.ColorType.Theme, 0, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
		// Selectors 8 and 7 get key -301361009 with theme index 0 on the whole-table style,
		// matching Accent1.
		style.chyq(8, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.chyq(7, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, 0.0);
		// The name key differs from the other methods. The element mapping is unchanged.
		Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301955060));
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, styles[6]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, styles[5]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.TotalRow, 1, styles[4]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, styles[3]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.LastColumn, 1, styles[2]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, styles[1]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, styles[0]);
		return tableStyle;
	}

	/// <summary>
	/// A copy of CreateAccent1TableStyle with theme index 6 in every fill. It is the last of the
	/// three methods sharing that layout, so edits to one should be reflected in all three.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateAccent3TableStyle(Aspose.Cells.WorksheetCollection worksheets)
	{
		Aspose.Cells.Style style = null;
		Aspose.Cells.Style[] styles = new Aspose.Cells.Style[7];
		int index = 0;
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 6, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 6, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 6, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 6, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 6, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 6, 0.0);
		style.chyq(5, StringTable.xjd(-301360931), Aspose.Cells.ColorType.Theme, 0, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 6, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 6, 0.0);
		// The header-row style carries the selector-0 keyed call with key -301360931, matching the
		// Accent1 and Accent2 header rows.
		style.chyq(0, StringTable.xjd(-301360931), Aspose.Cells.ColorType.Theme, 0, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		styles[index++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		// The whole-table fill uses theme index 6 at fraction 0.7999816888943144, and the stripes
		// use 0.5999938962981048.
		style.chyq(1, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
		style.chyq(8, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.chyq(7, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, 0.0);
		// The name key is unique to this method. A null worksheets argument fails here at the
		// latest, as in the other methods.
		Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301954965));
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, styles[6]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, styles[5]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.TotalRow, 1, styles[4]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, styles[3]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.LastColumn, 1, styles[2]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, styles[1]);
		// FirstColumnStripe receives styles[0], the first style created, which closes the reverse
		// mapping.
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, styles[0]);
		// Returns a new TableStyle on each call. Nothing here stores it in a field.
		return tableStyle;
	}
}
