/// <summary>
/// Builds fixed table styles, one per method, each from thirteen Style objects created against the
/// worksheet collection c. Each method fills a local array front to back with num++ and configures
/// each style right after storing it, through chyq and chys calls. It then creates a TableStyle
/// from c.TableStyles and a name read from StringTable, and hands the styles to cigk in reverse
/// order, so array[12] goes to WholeTable and array[0] to PageFieldValues. The four methods differ
/// only in the integer passed after ColorType.Theme in the colored calls (4, 5, 6 or 7) and in the
/// StringTable key for the name. Each call creates a new TableStyle and new Style objects.
/// </summary>
internal sealed class TableStyleFactory2
{
	/// <summary>
	/// c is passed to every Style constructor, and its TableStyles property goes to the TableStyle
	/// constructor, so a null c fails no later than the c.TableStyles read.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateAccent1TableStyle5(Aspose.Cells.WorksheetCollection c)
	{
		// style points at the block being configured. Each block reassigns it to a new Style
		// before any setter runs, so one block's calls never reach another block's object.
		Aspose.Cells.Style style = null;
		// Size 13 matches the thirteen blocks below and the thirteen cigk calls. num ends at
		// exactly 13, so adding a block without enlarging this array throws
		// IndexOutOfRangeException at its array[num++].
		Aspose.Cells.Style[] array = new Aspose.Cells.Style[13];
		// num is the slot for the next style. The post-increment stores at the current value and
		// then advances, so the first block lands in array[0].
		int num = 0;
		// Slot 0 is later given to PageFieldValues. Both of its calls use the five-argument chyq
		// overload with the same string-table entry, first at index 5 and then at index 0, both
		// with theme 1 and 0.0 as the double.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.0);
		// Slot 1 is configured exactly like slot 0 and later given to PageFieldLabels. The two are
		// separate objects, so changing one does not change the other.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.0);
		// Slot 2 (ThirdRowSubheading) gets a bold font plus the four-argument chyq at index 0,
		// with theme 1 and 0.0. Slot 4 repeats this setup.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		// Slot 3 (SecondRowSubheading) is the same as slot 2 but uses 0.499984740745262 as the
		// double. Slot 5 repeats it.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
		// Slot 4 feeds FirstRowSubheading.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		// Slot 5 feeds SecondSubtotalRow.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
		// Slot 6 (FirstSubtotalRow) makes two chyq calls at index 0 that go to different
		// overloads. The four-argument form runs first, then the five-argument form carrying the
		// string-table entry and this method's theme integer, 4.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
		// Slot 7 (FirstSubtotalColumn) gets theme 1 at index 0 via the short overload, then a
		// Solid pattern. Indexes 1 and 2 get theme 4 at 0.5999938962981048, and indexes 3 to 5 get
		// theme 4 at 0.3999755851924192 through the string-carrying overload.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.3999755851924192);
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.3999755851924192);
		// Slot 8 (FirstColumnStripe) has no index 0 call. Indexes 1 and 2 use 0.7999816888943144,
		// and only indexes 3 and 4 take the string-carrying call.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
		// Slot 9 (FirstRowStripe) mirrors slot 8 but applies the string-carrying call to indexes 5
		// and 0 instead of 3 and 4.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
		// Slot 10 (GrandTotalRow) is the only kind of block here that uses theme 0 at index 0. It
		// finishes with chys on indexes 3, 4 and 8, using a string-table entry distinct from the
		// one the chyq calls take.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chys(3, StringTable.xjd(-301365065));
		style.chys(4, StringTable.xjd(-301365065));
		style.chys(8, StringTable.xjd(-301365065));
		// Slot 11 (HeaderRow) repeats slot 10 exactly.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chys(3, StringTable.xjd(-301365065));
		style.chys(4, StringTable.xjd(-301365065));
		style.chys(8, StringTable.xjd(-301365065));
		// Slot 12 (WholeTable) gets theme 1 at index 0, a Solid pattern, and indexes 1 and 2 at
		// 0.7999816888943144. It then takes the string-carrying call on indexes 3, 4 and 8, the
		// same index set that slots 10 and 11 pass to chys.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
		style.chyq(8, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
		// The name comes from a string-table key unique to this method. The TableStyle is built
		// only after all thirteen styles exist, because the cigk calls below read every slot.
		Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(c.TableStyles, StringTable.xjd(-301185237));
		// Elements are attached from the last slot down: each call's position in this list plus
		// its slot number equals 12. Reordering the style blocks above therefore reassigns styles
		// to different elements without any error. The 1 is passed unchanged in all thirteen
		// calls.
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[12]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[11]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, array[10]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, array[9]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, array[8]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn, 1, array[7]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, array[6]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, array[5]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, array[4]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, array[3]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.ThirdRowSubheading, 1, array[2]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, array[1]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldValues, 1, array[0]);
		// The local array goes out of scope here, so the Style objects stay reachable only if cigk
		// kept them.
		return tableStyle;
	}

	/// <summary>
	/// Same construction as CreateAccent1TableStyle5, with theme integer 5 wherever that method
	/// uses 4, and its own name key.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateAccent2TableStyle5(Aspose.Cells.WorksheetCollection c)
	{
		Aspose.Cells.Style style = null;
		// The thirteen-slot layout must stay matched with the cigk list at the end of this method.
		// A block moved here shifts which element receives it.
		Aspose.Cells.Style[] array = new Aspose.Cells.Style[13];
		int num = 0;
		// Slots 0 and 1 use only theme 1, so they come out the same as their counterparts in every
		// method of this class.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.0);
		// Slots 2 through 5 alternate 0.0 and 0.499984740745262 on a bold font and do not depend
		// on the method's theme integer.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
		// Slot 6 is where theme integer 5 first appears in this method, on index 0 after the plain
		// theme-1 call.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
		// Slots 7, 8, 9 and 12 carry theme 5 on every colored call except index 0 of slots 7 and
		// 12, which use theme 1.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
		// chys takes only an index and a string-table entry. Slots 10 and 11 each apply it to the
		// same three indexes: 3, 4 and 8.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chys(3, StringTable.xjd(-301365065));
		style.chys(4, StringTable.xjd(-301365065));
		style.chys(8, StringTable.xjd(-301365065));
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chys(3, StringTable.xjd(-301365065));
		style.chys(4, StringTable.xjd(-301365065));
		style.chys(8, StringTable.xjd(-301365065));
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
		style.chyq(8, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
		// This is the name key for this method. Everything from here to the return matches the
		// first method's attach sequence.
		Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(c.TableStyles, StringTable.xjd(-301185262));
		// WholeTable receives slot 12, the last style built, with its theme-5 fills.
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[12]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[11]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, array[10]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, array[9]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, array[8]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn, 1, array[7]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, array[6]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, array[5]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, array[4]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, array[3]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.ThirdRowSubheading, 1, array[2]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, array[1]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldValues, 1, array[0]);
		return tableStyle;
	}

	/// <summary>
	/// Follows the same thirteen-block template, with 6 as the theme integer for the colored calls
	/// and its own StringTable key for the name.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateAccent3TableStyle5(Aspose.Cells.WorksheetCollection c)
	{
		Aspose.Cells.Style style = null;
		Aspose.Cells.Style[] array = new Aspose.Cells.Style[13];
		// num runs from 0 to 13. Its final value equals the array length, so the array bounds are
		// the only limit on the block count.
		int num = 0;
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
		// Slot 6 gets a bold font and theme 1 at index 0 via the short overload. It then gets
		// theme 6 at 0.5999938962981048 via the string-carrying overload on the same index.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
		// Worked mapping for slot 7: it is built eighth, and 12 − 7 = 5 calls precede it in the
		// cigk list, so it is the sixth one attached, to FirstSubtotalColumn.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
		// 0.7999816888943144 appears only at indexes 1 and 2, in slots 8, 9 and 12. The other
		// colored indexes in those slots use 0.5999938962981048.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
		// In slots 10 and 11, index 0 gets theme 0 while indexes 1 and 2 get theme 1, all at 0.0.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chys(3, StringTable.xjd(-301365065));
		style.chys(4, StringTable.xjd(-301365065));
		style.chys(8, StringTable.xjd(-301365065));
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chys(3, StringTable.xjd(-301365065));
		style.chys(4, StringTable.xjd(-301365065));
		style.chys(8, StringTable.xjd(-301365065));
		// Slot 12 is the only style that reaches index 8 through chyq. Slots 10 and 11 reach index
		// 8 only through chys.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
		style.chyq(8, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
		// This method's name key. The TableStyle is created against c.TableStyles, the same
		// collection the other methods use.
		Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(c.TableStyles, StringTable.xjd(-301185159));
		// Same reverse order as above, so slot 12 with its theme-6 fills becomes WholeTable.
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[12]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[11]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, array[10]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, array[9]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, array[8]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn, 1, array[7]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, array[6]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, array[5]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, array[4]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, array[3]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.ThirdRowSubheading, 1, array[2]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, array[1]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldValues, 1, array[0]);
		return tableStyle;
	}

	/// <summary>
	/// Same thirteen-block template as the methods above, with 7 as the theme integer in the
	/// colored calls and its own StringTable key for the name.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateAccent4TableStyle4(Aspose.Cells.WorksheetCollection c)
	{
		Aspose.Cells.Style style = null;
		Aspose.Cells.Style[] array = new Aspose.Cells.Style[13];
		int num = 0;
		// Slots 0 and 1 get theme 1 at indexes 5 and 0 through the string-carrying overload.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
		// Slot 6 introduces theme 7 on index 0, after the plain theme-1 call on the same index.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.5999938962981048);
		// Slot 7 is the only style, in this and every other method, that uses 0.3999755851924192,
		// applied to indexes 3, 4 and 5.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 7, 0.5999938962981048);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 7, 0.5999938962981048);
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.5999938962981048);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.5999938962981048);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.5999938962981048);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.5999938962981048);
		// Slots 10 and 11 match their counterparts in every method exactly, because no call in
		// them uses the theme integer.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chys(3, StringTable.xjd(-301365065));
		style.chys(4, StringTable.xjd(-301365065));
		style.chys(8, StringTable.xjd(-301365065));
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chys(3, StringTable.xjd(-301365065));
		style.chys(4, StringTable.xjd(-301365065));
		style.chys(8, StringTable.xjd(-301365065));
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.5999938962981048);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.5999938962981048);
		style.chyq(8, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.5999938962981048);
		// This is the name key for this method. The thirteen slots must all be filled before this
		// point, since the calls below read each one.
		Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(c.TableStyles, StringTable.xjd(-301185184));
		// Same reverse attachment, from array[12] to WholeTable down to array[0] to
		// PageFieldValues, with 1 as the middle argument throughout.
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[12]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[11]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, array[10]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, array[9]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, array[8]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn, 1, array[7]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, array[6]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, array[5]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, array[4]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, array[3]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.ThirdRowSubheading, 1, array[2]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, array[1]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldValues, 1, array[0]);
		// Returns the new TableStyle. The method keeps no reference to it or to its styles.
		return tableStyle;
	}
}
