/*
 * Builds built-in table styles for a workbook, with one static factory method per style, each
 * taking the WorksheetCollection that every new Style and the resulting TableStyle are constructed
 * against. Each method follows the same pattern. It creates a fixed number of Style objects in
 * order, storing each in the next slot of a local array through the running index num. It sets
 * bold font, a solid pattern and theme-color arguments on them through chyq, then creates a
 * TableStyle named by a StringTable.xjd key and attaches the styles to table element types through
 * cigk, in reverse build order. The methods share no state, can be called in any order, and each
 * call returns a newly constructed TableStyle.
 */
using Aspose.Cells;
using Aspose.Cells.Tables;

internal sealed partial class TableStyleFactory2
{
	/// <summary>
	/// Builds the eleven-style layout, using theme index 8 wherever an accent color appears. It
	/// matches CreateAccent6TableStyle2 line for line except for that index and the name key.
	/// </summary>
	internal static TableStyle CreateAccent5TableStyle2(WorksheetCollection c)
	{
		Style style = null;
		// The array length must equal the number of build blocks below. One extra block raises
		// IndexOutOfRangeException at array[num]. One block fewer leaves array[10] null when it is
		// handed to cigk for WholeTable.
		Style[] array = new Style[11];
		// num is the next free slot. Each block stores its style and increments num before
		// configuring it; the later calls still change the stored object, because array and style
		// refer to the same Style instance.
		int num = 0;
		// Slot 0, later attached to PageFieldLabels: bold, with selector 0 given theme index 0 and
		// a zero final argument. Slots 1 and 4 repeat exactly this setup.
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		// Slot 2, for FirstRowSubheading: besides bold, it sets Pattern to Solid, then makes calls
		// with selectors 1 and 2 that both carry theme index 8 and the same negative final
		// argument.
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 8, -0.249977111117893);
		style.chyq(2, ColorType.Theme, 8, -0.249977111117893);
		style = new Style(c);
		array[num] = style;
		++num;
		// Slot 3, for FirstColumnSubheading. This chyq overload takes an extra string from
		// StringTable.xjd ahead of the color arguments, and every such call in this method uses
		// the same key.
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.3999755851924192);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		// Slot 5, for FirstSubtotalColumn, combines the solid fill of slot 2 with the
		// string-taking call on selectors 3, 4, 5 and 0. Slots 6 and 7 then split those four
		// selectors between them.
		style = new Style(c);
		array[num] = style;
		++num;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 8, -0.249977111117893);
		style.chyq(2, ColorType.Theme, 8, -0.249977111117893);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.3999755851924192);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.3999755851924192);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.3999755851924192);
		// Slot 6, for FirstColumnStripe, gets only selectors 3 and 4 of the set applied in slot 5.
		style = new Style(c);
		array[num] = style;
		++num;
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.3999755851924192);
		// Slot 7, for FirstRowStripe, gets the remaining selectors 5 and 0.
		style = new Style(c);
		array[num] = style;
		++num;
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.3999755851924192);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.3999755851924192);
		// Slots 8 and 9 (GrandTotalRow and HeaderRow) are configured identically: bold on theme
		// index 0, then a solid pattern with selectors 1 and 2 on theme index 1 and a zero final
		// argument.
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 1, 0.0);
		style.chyq(2, ColorType.Theme, 1, 0.0);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 1, 0.0);
		style.chyq(2, ColorType.Theme, 1, 0.0);
		// Slot 10, the last built, becomes WholeTable. Selector 0 takes theme index 8 with a
		// positive final argument, and the solid fill uses the same index with zero.
		style = new Style(c);
		array[num] = style;
		++num;
		style.chyq(0, ColorType.Theme, 8, 0.7999816888943144);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 8, 0.0);
		style.chyq(2, ColorType.Theme, 8, 0.0);
		// The table style name comes from a StringTable.xjd key. Apart from the theme index, it is
		// the only value that differs from CreateAccent6TableStyle2.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301180358));
		// Attachment runs in reverse build order: array[10], built last, goes to WholeTable, and
		// array[0] goes to PageFieldLabels. Reordering the build blocks above therefore changes
		// which element receives which formatting. Every cigk call in this file passes 1 as its
		// second argument.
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

	/// <summary>
	/// Same construction as CreateAccent5TableStyle2, with theme index 9 in place of 8 and a
	/// different name key. The slot count, the selectors, the final arguments and the
	/// slot-to-element mapping are unchanged.
	/// </summary>
	internal static TableStyle CreateAccent6TableStyle2(WorksheetCollection c)
	{
		Style style = null;
		// As in the accent-5 method, exactly eleven build blocks must follow, or a slot is overrun
		// or left null.
		Style[] array = new Style[11];
		int num = 0;
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 9, -0.249977111117893);
		style.chyq(2, ColorType.Theme, 9, -0.249977111117893);
		style = new Style(c);
		array[num] = style;
		++num;
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.3999755851924192);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 9, -0.249977111117893);
		style.chyq(2, ColorType.Theme, 9, -0.249977111117893);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.3999755851924192);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.3999755851924192);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.3999755851924192);
		style = new Style(c);
		array[num] = style;
		++num;
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.3999755851924192);
		style = new Style(c);
		array[num] = style;
		++num;
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.3999755851924192);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.3999755851924192);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 1, 0.0);
		style.chyq(2, ColorType.Theme, 1, 0.0);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 1, 0.0);
		style.chyq(2, ColorType.Theme, 1, 0.0);
		style = new Style(c);
		array[num] = style;
		++num;
		style.chyq(0, ColorType.Theme, 9, 0.7999816888943144);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 9, 0.0);
		style.chyq(2, ColorType.Theme, 9, 0.0);
		// This name key is the only string that differs from CreateAccent5TableStyle2. The
		// string-taking chyq calls above reuse the same key as that method.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301180381));
		// Same reverse mapping as CreateAccent5TableStyle2: array[10] goes to WholeTable and
		// array[0] to PageFieldLabels.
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

	/// <summary>
	/// Builds a twelve-style layout whose element set differs from the eleven-style methods. It
	/// adds FirstColumn, FirstHeaderCell and SecondSubtotalRow, uses the second row and column
	/// stripes instead of the first, and has no FirstSubtotalColumn or FirstColumnSubheading. Only
	/// theme indices 0 and 1 appear; the shading varies through the final argument instead.
	/// </summary>
	internal static TableStyle CreateNeutralTableStyle(WorksheetCollection c)
	{
		Style style = null;
		// Twelve slots: array[11] goes to WholeTable and array[0] to PageFieldLabels, in the same
		// reverse order as the eleven-style methods, so the block count must be exactly twelve.
		Style[] array = new Style[12];
		int num = 0;
		// Slot 0, for PageFieldLabels, is a solid fill with selectors 1 and 2 on theme index 1.
		// Slots 8 and 10 reuse the same fill arguments.
		style = new Style(c);
		array[num] = style;
		++num;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 1, 0.499984740745262);
		style.chyq(2, ColorType.Theme, 1, 0.499984740745262);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		// Slot 3, for SecondSubtotalRow, is the only bold slot here that passes theme index 1
		// instead of 0 to selector 0.
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		// Slot 4, for FirstSubtotalRow: bold, with a negative final argument on selector 0. Slot
		// 11 repeats the same selector-0 value.
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, -0.1499984740745262);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		// Slots 6 and 7 (SecondColumnStripe and SecondRowStripe) are identical solid fills on
		// theme index 0 with the same negative final argument.
		style = new Style(c);
		array[num] = style;
		++num;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 0, -0.4499954222235786);
		style.chyq(2, ColorType.Theme, 0, -0.4499954222235786);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 0, -0.4499954222235786);
		style.chyq(2, ColorType.Theme, 0, -0.4499954222235786);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 1, 0.499984740745262);
		style.chyq(2, ColorType.Theme, 1, 0.499984740745262);
		// Slot 9, for GrandTotalRow: after bold, it calls the string-taking overload on selector 5
		// with key -301361020. This is not the -301361009 key used for slot 11.
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);
		// Slot 10, for HeaderRow: solid fill plus selector 0 with the same -301361020 key as slot
		// 9.
		style = new Style(c);
		array[num] = style;
		++num;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 1, 0.499984740745262);
		style.chyq(2, ColorType.Theme, 1, 0.499984740745262);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);
		// Slot 11, for WholeTable: selector 0, a solid fill on selectors 1 and 2, and a call on
		// selector 8 with key -301361009. Selector 8 appears only in the three twelve-style
		// methods.
		style = new Style(c);
		array[num] = style;
		++num;
		style.chyq(0, ColorType.Theme, 0, -0.1499984740745262);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 0, -0.499984740745262);
		style.chyq(2, ColorType.Theme, 0, -0.499984740745262);
		style.chyq(8, StringTable.xjd(-301361009), ColorType.Theme, 0, 0.0);
		// The name key is the only string that sets this style apart from the two accent methods
		// that follow, which share its slot layout and both xjd keys.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301180396));
		tableStyle.cigk(TableStyleElementType.WholeTable, 1, array[11]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1, array[10]);
		tableStyle.cigk(TableStyleElementType.GrandTotalRow, 1, array[9]);
		// FirstColumn receives array[8], a fill-only style with no bold and no string-taking call.
		tableStyle.cigk(TableStyleElementType.FirstColumn, 1, array[8]);
		tableStyle.cigk(TableStyleElementType.SecondRowStripe, 1, array[7]);
		tableStyle.cigk(TableStyleElementType.SecondColumnStripe, 1, array[6]);
		tableStyle.cigk(TableStyleElementType.FirstHeaderCell, 1, array[5]);
		tableStyle.cigk(TableStyleElementType.FirstSubtotalRow, 1, array[4]);
		tableStyle.cigk(TableStyleElementType.SecondSubtotalRow, 1, array[3]);
		tableStyle.cigk(TableStyleElementType.FirstRowSubheading, 1, array[2]);
		tableStyle.cigk(TableStyleElementType.SecondRowSubheading, 1, array[1]);
		tableStyle.cigk(TableStyleElementType.PageFieldLabels, 1, array[0]);
		return tableStyle;
	}

	/// <summary>
	/// Uses the same twelve slots, element mapping, selectors and xjd keys as
	/// CreateNeutralTableStyle, with theme index 4 carrying the colors. It matches
	/// CreateAccent2TableStyle2 except for index 5 there and the name key.
	/// </summary>
	internal static TableStyle CreateAccent1TableStyle2(WorksheetCollection c)
	{
		Style style = null;
		Style[] array = new Style[12];
		int num = 0;
		// Slot 0, for PageFieldLabels, uses a negative final argument on index 4. Slots 8 and 10
		// reuse that fill.
		style = new Style(c);
		array[num] = style;
		++num;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 4, -0.249977111117893);
		style.chyq(2, ColorType.Theme, 4, -0.249977111117893);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		// Slot 4, for FirstSubtotalRow, is not bold. It sets only selector 0 on theme index 4,
		// with the same positive argument that slot 11 uses for selector 0.
		style = new Style(c);
		array[num] = style;
		++num;
		style.chyq(0, ColorType.Theme, 4, 0.7999816888943144);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		// Slots 6 and 7 (SecondColumnStripe and SecondRowStripe) share one solid fill on index 4
		// with a positive final argument.
		style = new Style(c);
		array[num] = style;
		++num;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 4, 0.3999755851924192);
		style.chyq(2, ColorType.Theme, 4, 0.3999755851924192);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 4, 0.3999755851924192);
		style.chyq(2, ColorType.Theme, 4, 0.3999755851924192);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 4, -0.249977111117893);
		style.chyq(2, ColorType.Theme, 4, -0.249977111117893);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 4, -0.249977111117893);
		style.chyq(2, ColorType.Theme, 4, -0.249977111117893);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);
		// Slot 11, for WholeTable: selector 0 repeats slot 4's value, the solid fill uses index 4
		// with zero, and selector 8 takes key -301361009.
		style = new Style(c);
		array[num] = style;
		++num;
		style.chyq(0, ColorType.Theme, 4, 0.7999816888943144);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 4, 0.0);
		style.chyq(2, ColorType.Theme, 4, 0.0);
		style.chyq(8, StringTable.xjd(-301361009), ColorType.Theme, 0, 0.0);
		// Only this name key and theme index 4 distinguish the result from
		// CreateAccent2TableStyle2.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301180291));
		// Mapping identical to CreateNeutralTableStyle: array[11] goes to WholeTable and array[0]
		// to PageFieldLabels.
		tableStyle.cigk(TableStyleElementType.WholeTable, 1, array[11]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1, array[10]);
		tableStyle.cigk(TableStyleElementType.GrandTotalRow, 1, array[9]);
		tableStyle.cigk(TableStyleElementType.FirstColumn, 1, array[8]);
		tableStyle.cigk(TableStyleElementType.SecondRowStripe, 1, array[7]);
		tableStyle.cigk(TableStyleElementType.SecondColumnStripe, 1, array[6]);
		tableStyle.cigk(TableStyleElementType.FirstHeaderCell, 1, array[5]);
		tableStyle.cigk(TableStyleElementType.FirstSubtotalRow, 1, array[4]);
		tableStyle.cigk(TableStyleElementType.SecondSubtotalRow, 1, array[3]);
		tableStyle.cigk(TableStyleElementType.FirstRowSubheading, 1, array[2]);
		tableStyle.cigk(TableStyleElementType.SecondRowSubheading, 1, array[1]);
		tableStyle.cigk(TableStyleElementType.PageFieldLabels, 1, array[0]);
		return tableStyle;
	}

	/// <summary>
	/// Same twelve-slot construction as CreateAccent1TableStyle2, with theme index 5 in every place
	/// where that method uses 4, and its own name key.
	/// </summary>
	internal static TableStyle CreateAccent2TableStyle2(WorksheetCollection c)
	{
		Style style = null;
		Style[] array = new Style[12];
		int num = 0;
		style = new Style(c);
		array[num] = style;
		++num;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 5, -0.249977111117893);
		style.chyq(2, ColorType.Theme, 5, -0.249977111117893);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		// Slot 4, for FirstSubtotalRow, sets selector 0 on theme index 5 without bold, as in the
		// accent-1 method.
		style = new Style(c);
		array[num] = style;
		++num;
		style.chyq(0, ColorType.Theme, 5, 0.7999816888943144);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 5, 0.3999755851924192);
		style.chyq(2, ColorType.Theme, 5, 0.3999755851924192);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 5, 0.3999755851924192);
		style.chyq(2, ColorType.Theme, 5, 0.3999755851924192);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 5, -0.249977111117893);
		style.chyq(2, ColorType.Theme, 5, -0.249977111117893);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);
		style = new Style(c);
		array[num] = style;
		++num;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 5, -0.249977111117893);
		style.chyq(2, ColorType.Theme, 5, -0.249977111117893);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);
		// Slot 11, for WholeTable, combines selector 0 on index 5, a solid fill on index 5 with
		// zero, and the selector-8 call with key -301361009.
		style = new Style(c);
		array[num] = style;
		++num;
		style.chyq(0, ColorType.Theme, 5, 0.7999816888943144);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 5, 0.0);
		style.chyq(2, ColorType.Theme, 5, 0.0);
		style.chyq(8, StringTable.xjd(-301361009), ColorType.Theme, 0, 0.0);
		// The name key is the only string here not shared with the other twelve-style methods.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301180314));
		// Reverse mapping shared by all three twelve-style methods, so adding a slot means
		// changing the array length, the build order and these indices together.
		tableStyle.cigk(TableStyleElementType.WholeTable, 1, array[11]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1, array[10]);
		tableStyle.cigk(TableStyleElementType.GrandTotalRow, 1, array[9]);
		tableStyle.cigk(TableStyleElementType.FirstColumn, 1, array[8]);
		tableStyle.cigk(TableStyleElementType.SecondRowStripe, 1, array[7]);
		tableStyle.cigk(TableStyleElementType.SecondColumnStripe, 1, array[6]);
		tableStyle.cigk(TableStyleElementType.FirstHeaderCell, 1, array[5]);
		tableStyle.cigk(TableStyleElementType.FirstSubtotalRow, 1, array[4]);
		tableStyle.cigk(TableStyleElementType.SecondSubtotalRow, 1, array[3]);
		tableStyle.cigk(TableStyleElementType.FirstRowSubheading, 1, array[2]);
		tableStyle.cigk(TableStyleElementType.SecondRowSubheading, 1, array[1]);
		tableStyle.cigk(TableStyleElementType.PageFieldLabels, 1, array[0]);
		return tableStyle;
	}
}
