/*
 * Builds table styles for a workbook, one static builder per color scheme, each following the same
 * recipe. A builder creates seven Style objects in a fixed order and stores them in a seven-slot
 * array through a post-incremented cursor. It then constructs a TableStyle on
 * worksheets.TableStyles, named through StringTable.xjd, and attaches the slots in reverse: slot 6
 * goes to WholeTable and slot 0 to FirstColumnStripe. The builders differ only in the theme index
 * and fractional values passed to chyq, in which chyq selectors each slot receives, and in the
 * name key. Nothing is shared between calls, and each call returns a new TableStyle.
 */
using Aspose.Cells;
using Aspose.Cells.Tables;

internal sealed partial class TableStyleFactory
{
	/// <summary>
	/// Theme index 8 drives every accent-colored chyq call here; BuildAccentSixTableStyle matches
	/// this method line for line except that it uses index 9 and another name key.
	/// </summary>
	internal static TableStyle BuildAccentFiveTableStyle(WorksheetCollection worksheets)
	{
		Style s = null;
		// Exactly seven slots, one per creation block below. An eighth block would throw
		// IndexOutOfRangeException at ss[isb++], and dropping a block would leave ss[6] null when
		// it is handed to cigk.
		Style[] ss = new Style[7];
		// Cursor into ss: each block stores its Style at the current value and then increments, so
		// the first block lands in ss[0] and isb is 7 after the seventh.
		int isb = 0;

		// Slot 0, later attached to FirstColumnStripe; because creation order decides the element,
		// reordering these blocks silently reassigns styles.
		s = new Style(worksheets);
		ss[isb++] = s;
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 8, 0.5999938962981048);
		s.chyq(2, ColorType.Theme, 8, 0.5999938962981048);

		// Slot 1, FirstRowStripe, with the same settings as slot 0, so row and column stripes come
		// out identical.
		s = new Style(worksheets);
		ss[isb++] = s;
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 8, 0.5999938962981048);
		s.chyq(2, ColorType.Theme, 8, 0.5999938962981048);

		// Slots 2 to 5 (LastColumn, FirstColumn, TotalRow, HeaderRow) all get bold plus a
		// selector-0 call with theme 1 at 0.0; in this builder only slot 4 adds anything more.
		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 1, 0.0);

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 1, 0.0);

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 1, 0.0);
		// The only five-argument chyq call outside slot 6 in this method: selector 5 with accent
		// index 8 at 0.0, given to the TotalRow style.
		s.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 8, 0.0);

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 1, 0.0);

		// Slot 6, WholeTable: a solid fill on selectors 1 and 2 at 0.7999816888943144, then the
		// five-argument overload for selectors 3, 4, 5, 0, 8 and 7, all with one name key and
		// 0.3999755851924192. This selector 0 goes to the five-argument overload, separate from
		// the four-argument selector-0 call just above it.
		s = new Style(worksheets);
		ss[isb++] = s;
		s.chyq(0, ColorType.Theme, 1, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 8, 0.7999816888943144);
		s.chyq(2, ColorType.Theme, 8, 0.7999816888943144);
		s.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.3999755851924192);
		s.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.3999755851924192);
		s.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.3999755851924192);
		s.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.3999755851924192);
		s.chyq(8, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.3999755851924192);
		s.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.3999755851924192);

		// The name comes from StringTable.xjd with a key used by no other builder in this class.
		TableStyle ts = new TableStyle(worksheets.TableStyles, StringTable.xjd(-301953317));
		// Registration walks the array backwards, from slot 6 to slot 0, and every call passes 1
		// as the second argument.
		ts.cigk(TableStyleElementType.WholeTable, 1, ss[6]);
		ts.cigk(TableStyleElementType.HeaderRow, 1, ss[5]);
		ts.cigk(TableStyleElementType.TotalRow, 1, ss[4]);
		ts.cigk(TableStyleElementType.FirstColumn, 1, ss[3]);
		ts.cigk(TableStyleElementType.LastColumn, 1, ss[2]);
		ts.cigk(TableStyleElementType.FirstRowStripe, 1, ss[1]);
		ts.cigk(TableStyleElementType.FirstColumnStripe, 1, ss[0]);
		return ts;
	}

	/// <summary>
	/// Same construction as BuildAccentFiveTableStyle, with theme index 9 in place of 8 and key
	/// -301953342 for the name; the slots map to the same elements.
	/// </summary>
	internal static TableStyle BuildAccentSixTableStyle(WorksheetCollection worksheets)
	{
		Style s = null;
		Style[] ss = new Style[7];
		int isb = 0;

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 9, 0.5999938962981048);
		s.chyq(2, ColorType.Theme, 9, 0.5999938962981048);

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 9, 0.5999938962981048);
		s.chyq(2, ColorType.Theme, 9, 0.5999938962981048);

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 1, 0.0);

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 1, 0.0);

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 1, 0.0);
		// As in the Accent Five builder, only the TotalRow slot gets the selector-5 five-argument
		// call, here with index 9.
		s.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 9, 0.0);

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 1, 0.0);

		// WholeTable slot: selectors 1 and 2 at 0.7999816888943144 and six five-argument calls at
		// 0.3999755851924192, all on index 9.
		s = new Style(worksheets);
		ss[isb++] = s;
		s.chyq(0, ColorType.Theme, 1, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 9, 0.7999816888943144);
		s.chyq(2, ColorType.Theme, 9, 0.7999816888943144);
		s.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.3999755851924192);
		s.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.3999755851924192);
		s.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.3999755851924192);
		s.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.3999755851924192);
		s.chyq(8, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.3999755851924192);
		s.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.3999755851924192);

		// Slot-to-element mapping below is the same reversed order as every other builder.
		TableStyle ts = new TableStyle(worksheets.TableStyles, StringTable.xjd(-301953342));
		ts.cigk(TableStyleElementType.WholeTable, 1, ss[6]);
		ts.cigk(TableStyleElementType.HeaderRow, 1, ss[5]);
		ts.cigk(TableStyleElementType.TotalRow, 1, ss[4]);
		ts.cigk(TableStyleElementType.FirstColumn, 1, ss[3]);
		ts.cigk(TableStyleElementType.LastColumn, 1, ss[2]);
		ts.cigk(TableStyleElementType.FirstRowStripe, 1, ss[1]);
		ts.cigk(TableStyleElementType.FirstColumnStripe, 1, ss[0]);
		return ts;
	}

	/// <summary>
	/// Uses theme index 1 for every fill where the accent builders use 4 to 9, and theme 0 for the
	/// selector-0 and five-argument calls. Fill depth separates the elements: stripes and both
	/// column slots at 0.249977111117893, TotalRow at 0.1499984740745262, HeaderRow at 0.0 and
	/// WholeTable at 0.4499954222235786.
	/// </summary>
	internal static TableStyle BuildDarkTableStyle(WorksheetCollection worksheets)
	{
		Style s = null;
		Style[] ss = new Style[7];
		int isb = 0;

		// Slots 0 and 1, the two stripes, are identical, as in every builder here.
		s = new Style(worksheets);
		ss[isb++] = s;
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 1, 0.249977111117893);
		s.chyq(2, ColorType.Theme, 1, 0.249977111117893);

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 1, 0.249977111117893);
		s.chyq(2, ColorType.Theme, 1, 0.249977111117893);

		// Slot 2 (LastColumn) and slot 3 (FirstColumn) share bold text and the stripe fill; they
		// differ only in the five-argument selector, 3 here and 4 in the next block.
		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 0, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 1, 0.249977111117893);
		s.chyq(2, ColorType.Theme, 1, 0.249977111117893);
		s.chyq(3, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 0, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 1, 0.249977111117893);
		s.chyq(2, ColorType.Theme, 1, 0.249977111117893);
		s.chyq(4, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);

		// Slot 4, TotalRow, replaces the stripe value with 0.1499984740745262 and takes selector
		// 5.
		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 0, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 1, 0.1499984740745262);
		s.chyq(2, ColorType.Theme, 1, 0.1499984740745262);
		s.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);

		// Slot 5, HeaderRow: the fill uses theme 1 at 0.0, and the five-argument call uses
		// selector 0.
		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 0, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 1, 0.0);
		s.chyq(2, ColorType.Theme, 1, 0.0);
		s.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);

		// Slot 6, WholeTable, has no bold and no five-argument call, only the selector-0 call on
		// theme 0 and the fill at 0.4499954222235786.
		s = new Style(worksheets);
		ss[isb++] = s;
		s.chyq(0, ColorType.Theme, 0, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 1, 0.4499954222235786);
		s.chyq(2, ColorType.Theme, 1, 0.4499954222235786);

		// Own name key; elements are attached from slot 6 down to slot 0 as elsewhere.
		TableStyle ts = new TableStyle(worksheets.TableStyles, StringTable.xjd(-301953495));
		ts.cigk(TableStyleElementType.WholeTable, 1, ss[6]);
		ts.cigk(TableStyleElementType.HeaderRow, 1, ss[5]);
		ts.cigk(TableStyleElementType.TotalRow, 1, ss[4]);
		ts.cigk(TableStyleElementType.FirstColumn, 1, ss[3]);
		ts.cigk(TableStyleElementType.LastColumn, 1, ss[2]);
		ts.cigk(TableStyleElementType.FirstRowStripe, 1, ss[1]);
		ts.cigk(TableStyleElementType.FirstColumnStripe, 1, ss[0]);
		return ts;
	}

	/// <summary>
	/// Accent One to Four share one layout and vary only the theme index (4, 5, 6 and 7) and the
	/// name key. Stripes and the two column slots use -0.249977111117893, TotalRow uses
	/// -0.499984740745262, HeaderRow uses theme 1 at 0.0 and WholeTable uses the accent index at
	/// 0.0. These negative values set them apart from the positive ones in the Accent Five and Six
	/// builders.
	/// </summary>
	internal static TableStyle BuildAccentOneTableStyle(WorksheetCollection worksheets)
	{
		Style s = null;
		Style[] ss = new Style[7];
		int isb = 0;

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 4, -0.249977111117893);
		s.chyq(2, ColorType.Theme, 4, -0.249977111117893);

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 4, -0.249977111117893);
		s.chyq(2, ColorType.Theme, 4, -0.249977111117893);

		// The column slots repeat the stripe fill, so they differ from the stripes only by bold,
		// theme 0 on selector 0 and their five-argument selector: 3 for this LastColumn slot, 4
		// for FirstColumn.
		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 0, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 4, -0.249977111117893);
		s.chyq(2, ColorType.Theme, 4, -0.249977111117893);
		s.chyq(3, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 0, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 4, -0.249977111117893);
		s.chyq(2, ColorType.Theme, 4, -0.249977111117893);
		s.chyq(4, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);

		// TotalRow doubles the stripe value, from -0.249977111117893 to -0.499984740745262, and
		// takes selector 5.
		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 0, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 4, -0.499984740745262);
		s.chyq(2, ColorType.Theme, 4, -0.499984740745262);
		s.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);

		// HeaderRow fills with theme index 1 at 0.0 whatever the accent index, matching the Dark
		// builder.
		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 0, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 1, 0.0);
		s.chyq(2, ColorType.Theme, 1, 0.0);
		s.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);

		// WholeTable fills with the accent index itself at 0.0 and adds no bold.
		s = new Style(worksheets);
		ss[isb++] = s;
		s.chyq(0, ColorType.Theme, 0, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 4, 0.0);
		s.chyq(2, ColorType.Theme, 4, 0.0);

		// Slots are attached in reverse, the same as in the other builders.
		TableStyle ts = new TableStyle(worksheets.TableStyles, StringTable.xjd(-301953517));
		ts.cigk(TableStyleElementType.WholeTable, 1, ss[6]);
		ts.cigk(TableStyleElementType.HeaderRow, 1, ss[5]);
		ts.cigk(TableStyleElementType.TotalRow, 1, ss[4]);
		ts.cigk(TableStyleElementType.FirstColumn, 1, ss[3]);
		ts.cigk(TableStyleElementType.LastColumn, 1, ss[2]);
		ts.cigk(TableStyleElementType.FirstRowStripe, 1, ss[1]);
		ts.cigk(TableStyleElementType.FirstColumnStripe, 1, ss[0]);
		return ts;
	}

	/// <summary>
	/// Same layout as BuildAccentOneTableStyle with theme index 5. Each builder inlines the whole
	/// recipe, so a structural change has to be repeated in all seven methods.
	/// </summary>
	internal static TableStyle BuildAccentTwoTableStyle(WorksheetCollection worksheets)
	{
		Style s = null;
		Style[] ss = new Style[7];
		int isb = 0;

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 5, -0.249977111117893);
		s.chyq(2, ColorType.Theme, 5, -0.249977111117893);

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 5, -0.249977111117893);
		s.chyq(2, ColorType.Theme, 5, -0.249977111117893);

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 0, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 5, -0.249977111117893);
		s.chyq(2, ColorType.Theme, 5, -0.249977111117893);
		s.chyq(3, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 0, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 5, -0.249977111117893);
		s.chyq(2, ColorType.Theme, 5, -0.249977111117893);
		s.chyq(4, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);

		// TotalRow again at -0.499984740745262, here on index 5.
		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 0, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 5, -0.499984740745262);
		s.chyq(2, ColorType.Theme, 5, -0.499984740745262);
		s.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 0, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 1, 0.0);
		s.chyq(2, ColorType.Theme, 1, 0.0);
		s.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);

		s = new Style(worksheets);
		ss[isb++] = s;
		s.chyq(0, ColorType.Theme, 0, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 5, 0.0);
		s.chyq(2, ColorType.Theme, 5, 0.0);

		// Own name key; same reversed slot mapping.
		TableStyle ts = new TableStyle(worksheets.TableStyles, StringTable.xjd(-301953531));
		ts.cigk(TableStyleElementType.WholeTable, 1, ss[6]);
		ts.cigk(TableStyleElementType.HeaderRow, 1, ss[5]);
		ts.cigk(TableStyleElementType.TotalRow, 1, ss[4]);
		ts.cigk(TableStyleElementType.FirstColumn, 1, ss[3]);
		ts.cigk(TableStyleElementType.LastColumn, 1, ss[2]);
		ts.cigk(TableStyleElementType.FirstRowStripe, 1, ss[1]);
		ts.cigk(TableStyleElementType.FirstColumnStripe, 1, ss[0]);
		return ts;
	}

	/// <summary>
	/// Theme index 6 version of the Accent One layout.
	/// </summary>
	internal static TableStyle BuildAccentThreeTableStyle(WorksheetCollection worksheets)
	{
		Style s = null;
		Style[] ss = new Style[7];
		int isb = 0;

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 6, -0.249977111117893);
		s.chyq(2, ColorType.Theme, 6, -0.249977111117893);

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 6, -0.249977111117893);
		s.chyq(2, ColorType.Theme, 6, -0.249977111117893);

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 0, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 6, -0.249977111117893);
		s.chyq(2, ColorType.Theme, 6, -0.249977111117893);
		s.chyq(3, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 0, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 6, -0.249977111117893);
		s.chyq(2, ColorType.Theme, 6, -0.249977111117893);
		s.chyq(4, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);

		// TotalRow at -0.499984740745262 on index 6 with selector 5.
		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 0, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 6, -0.499984740745262);
		s.chyq(2, ColorType.Theme, 6, -0.499984740745262);
		s.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 0, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 1, 0.0);
		s.chyq(2, ColorType.Theme, 1, 0.0);
		s.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);

		// WholeTable on index 6 at 0.0.
		s = new Style(worksheets);
		ss[isb++] = s;
		s.chyq(0, ColorType.Theme, 0, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 6, 0.0);
		s.chyq(2, ColorType.Theme, 6, 0.0);

		// Name key -301953425; slots are attached from 6 down to 0.
		TableStyle ts = new TableStyle(worksheets.TableStyles, StringTable.xjd(-301953425));
		ts.cigk(TableStyleElementType.WholeTable, 1, ss[6]);
		ts.cigk(TableStyleElementType.HeaderRow, 1, ss[5]);
		ts.cigk(TableStyleElementType.TotalRow, 1, ss[4]);
		ts.cigk(TableStyleElementType.FirstColumn, 1, ss[3]);
		ts.cigk(TableStyleElementType.LastColumn, 1, ss[2]);
		ts.cigk(TableStyleElementType.FirstRowStripe, 1, ss[1]);
		ts.cigk(TableStyleElementType.FirstColumnStripe, 1, ss[0]);
		return ts;
	}

	/// <summary>
	/// Theme index 7 version of the Accent One layout, the last in this accent series.
	/// </summary>
	internal static TableStyle BuildAccentFourTableStyle(WorksheetCollection worksheets)
	{
		Style s = null;
		Style[] ss = new Style[7];
		int isb = 0;

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 7, -0.249977111117893);
		s.chyq(2, ColorType.Theme, 7, -0.249977111117893);

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 7, -0.249977111117893);
		s.chyq(2, ColorType.Theme, 7, -0.249977111117893);

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 0, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 7, -0.249977111117893);
		s.chyq(2, ColorType.Theme, 7, -0.249977111117893);
		s.chyq(3, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);

		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 0, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 7, -0.249977111117893);
		s.chyq(2, ColorType.Theme, 7, -0.249977111117893);
		s.chyq(4, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);

		// TotalRow at -0.499984740745262 on index 7 with selector 5.
		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 0, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 7, -0.499984740745262);
		s.chyq(2, ColorType.Theme, 7, -0.499984740745262);
		s.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);

		// HeaderRow on theme 1 at 0.0, with selector 0 in the five-argument call.
		s = new Style(worksheets);
		ss[isb++] = s;
		s.Font.IsBold = true;
		s.chyq(0, ColorType.Theme, 0, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 1, 0.0);
		s.chyq(2, ColorType.Theme, 1, 0.0);
		s.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 0, 0.0);

		s = new Style(worksheets);
		ss[isb++] = s;
		s.chyq(0, ColorType.Theme, 0, 0.0);
		s.Pattern = BackgroundType.Solid;
		s.chyq(1, ColorType.Theme, 7, 0.0);
		s.chyq(2, ColorType.Theme, 7, 0.0);

		// Name key -301953455; WholeTable gets slot 6 and FirstColumnStripe gets slot 0.
		TableStyle ts = new TableStyle(worksheets.TableStyles, StringTable.xjd(-301953455));
		ts.cigk(TableStyleElementType.WholeTable, 1, ss[6]);
		ts.cigk(TableStyleElementType.HeaderRow, 1, ss[5]);
		ts.cigk(TableStyleElementType.TotalRow, 1, ss[4]);
		ts.cigk(TableStyleElementType.FirstColumn, 1, ss[3]);
		ts.cigk(TableStyleElementType.LastColumn, 1, ss[2]);
		ts.cigk(TableStyleElementType.FirstRowStripe, 1, ss[1]);
		ts.cigk(TableStyleElementType.FirstColumnStripe, 1, ss[0]);
		return ts;
	}
}
