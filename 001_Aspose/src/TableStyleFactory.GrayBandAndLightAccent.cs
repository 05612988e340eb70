/*
 * Builds ready-made table styles. Each factory method creates seven cell Style objects bound to
 * the given worksheet collection. It fills them with theme colors, bold fonts and chyq settings,
 * then attaches them to a new TableStyle whose name comes from StringTable.xjd. Every method has
 * the same fixed shape: the styles are built in one order and handed to cigk in the reverse order,
 * from WholeTable down to FirstColumnStripe. The methods share no state, and each call returns a
 * fresh TableStyle holding fresh Style objects. The three GrayBandAccent methods form one
 * template, while CreateDarkGrayBandStyle and the four LightAccent methods form a second.
 */
using Aspose.Cells;
using Aspose.Cells.Tables;
internal sealed partial class TableStyleFactory
{
	/// <summary>
	/// This is the first of three gray-band methods. They use accent theme index 7 here, 8 in
	/// CreateGrayBandAccent5Style and 9 in CreateGrayBandAccent6Style. Apart from that index and
	/// the name key passed to StringTable.xjd, the three bodies are identical, so a change made to
	/// one normally has to be copied to the other two.
	/// </summary>
	internal static TableStyle CreateGrayBandAccent4Style(WorksheetCollection c)
	{
		// A single reference is reused for all seven entries. Each new Style(c) rebinds it, and
		// the array already holds that reference, so the setters that follow act on the style just
		// stored.
		Style style = null;
		// There are exactly seven slots, matching the seven new Style(c) calls below. num runs
		// from 0 to 7, so an eighth array[num++] would throw IndexOutOfRangeException.
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(c);
		// Slot 0 is the first style built, but it ends up on FirstColumnStripe because the cigk
		// calls at the end read the array from index 6 down to 0.
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		// Both chyq first arguments 1 and 2 get the same theme index 0 and the same value, which
		// is just above -0.15. The row stripe in slot 1 repeats these two calls exactly, so both
		// stripe directions look alike.
		style.chyq(1, ColorType.Theme, 0, -0.1499984740745262);
		style.chyq(2, ColorType.Theme, 0, -0.1499984740745262);
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 0, -0.1499984740745262);
		style.chyq(2, ColorType.Theme, 0, -0.1499984740745262);
		// Slots 2 and 3 (LastColumn and FirstColumn) are built identically. Each has a bold font,
		// chyq 0 on theme index 0, and a solid pattern with chyq 1 and 2 on theme index 7 at 0.0.
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 7, 0.0);
		style.chyq(2, ColorType.Theme, 7, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 7, 0.0);
		style.chyq(2, ColorType.Theme, 7, 0.0);
		// Slot 4 becomes the TotalRow style and gets a single call. It is the five-argument
		// overload with first argument 5 and theme index 1. Its key is -301365089, not the
		// -301361020 used by the header and whole-table styles.
		style = new Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301365089), ColorType.Theme, 1, 0.0);
		// Slot 5 becomes the HeaderRow style. It repeats the column styles' bold font and accent
		// fill, then adds a five-argument chyq with first argument 0. This means both overloads
		// are called with first argument 0 on this style.
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 7, 0.0);
		style.chyq(2, ColorType.Theme, 7, 0.0);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.0);
		// Slot 6 becomes the WholeTable style. It has no pattern and no bold; it gets theme index
		// 1 through the four-argument chyq(0, ...) and through two five-argument calls, with first
		// arguments 5 and 0, on key -301361020.
		style = new Style(c);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.0);
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301954781));
		// Elements are bound in reverse creation order, for example array[6] to WholeTable and
		// array[0] to FirstColumnStripe. Reordering the construction blocks above without changing
		// these indexes would put styles on the wrong elements. Every binding passes 1 as its
		// middle argument.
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
	/// This is the same template as CreateGrayBandAccent4Style, with theme index 8 in place of 7
	/// and name key -301954806.
	/// </summary>
	internal static TableStyle CreateGrayBandAccent5Style(WorksheetCollection c)
	{
		Style style = null;
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 0, -0.1499984740745262);
		style.chyq(2, ColorType.Theme, 0, -0.1499984740745262);
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 0, -0.1499984740745262);
		style.chyq(2, ColorType.Theme, 0, -0.1499984740745262);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		// Theme index 8 on chyq 1 and 2 is the only thing that sets these column styles apart from
		// the Accent4 version.
		style.chyq(1, ColorType.Theme, 8, 0.0);
		style.chyq(2, ColorType.Theme, 8, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 8, 0.0);
		style.chyq(2, ColorType.Theme, 8, 0.0);
		style = new Style(c);
		array[num++] = style;
		// The TotalRow keeps key -301365089 and theme index 1, which all three gray-band methods
		// share.
		style.chyq(5, StringTable.xjd(-301365089), ColorType.Theme, 1, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 8, 0.0);
		style.chyq(2, ColorType.Theme, 8, 0.0);
		// The header's five-argument call uses the same key and theme index 1 as in the other
		// gray-band methods. Only the fill index above changes.
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.0);
		// Besides theme index 8, this name key is the only difference from the other two gray-band
		// methods.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301954806));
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
	/// This method follows the light-accent layout, not the gray-band one. The header, total row
	/// and both column styles get bold text in theme index 1 and no pattern. The whole-table style
	/// gets a fill plus six five-argument chyq calls. The stripes use theme index 0 with a value
	/// near -0.35.
	/// </summary>
	internal static TableStyle CreateDarkGrayBandStyle(WorksheetCollection c)
	{
		Style style = null;
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		// This value sits just above -0.35, further from zero than the roughly -0.15 used by the
		// whole-table fill in slot 6. As a result, stripes and body differ only by this number on
		// the same theme index 0.
		style.chyq(1, ColorType.Theme, 0, -0.3499862666707358);
		style.chyq(2, ColorType.Theme, 0, -0.3499862666707358);
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 0, -0.3499862666707358);
		style.chyq(2, ColorType.Theme, 0, -0.3499862666707358);
		// Slots 2, 3 and 5 share a bold font and theme index 1 through chyq 0, and set no pattern.
		// This differs from the accent-filled column and header styles of the gray-band methods.
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		// Slot 4 (TotalRow) is the only bold style here that also gets a five-argument call, with
		// first argument 5 on key -301361020.
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		// Slot 6 (WholeTable) gets a solid pattern on theme index 0 near -0.15. It then gets six
		// five-argument calls with first arguments 3, 4, 5, 0, 8 and 7, all on key -301361009 and
		// theme index 1. The four light-accent methods repeat this same sequence with their own
		// theme index.
		style = new Style(c);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 0, -0.1499984740745262);
		style.chyq(2, ColorType.Theme, 0, -0.1499984740745262);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 1, 0.0);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 1, 0.0);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 1, 0.0);
		style.chyq(8, StringTable.xjd(-301361009), ColorType.Theme, 1, 0.0);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 1, 0.0);
		// This name key is unique among the methods here, as is every key passed to the TableStyle
		// constructor.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301954703));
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
	/// This is the third gray-band method, using theme index 9 and name key -301954728; its body
	/// otherwise matches CreateGrayBandAccent4Style.
	/// </summary>
	internal static TableStyle CreateGrayBandAccent6Style(WorksheetCollection c)
	{
		Style style = null;
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 0, -0.1499984740745262);
		style.chyq(2, ColorType.Theme, 0, -0.1499984740745262);
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 0, -0.1499984740745262);
		style.chyq(2, ColorType.Theme, 0, -0.1499984740745262);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 9, 0.0);
		style.chyq(2, ColorType.Theme, 9, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 9, 0.0);
		style.chyq(2, ColorType.Theme, 9, 0.0);
		style = new Style(c);
		array[num++] = style;
		// The TotalRow uses the same single call as in the other gray-band methods, so it carries
		// no accent index.
		style.chyq(5, StringTable.xjd(-301365089), ColorType.Theme, 1, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 9, 0.0);
		style.chyq(2, ColorType.Theme, 9, 0.0);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.0);
		// Only this key and theme index 9 set this method apart from its two gray-band siblings.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301954728));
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
	/// This is the first of four light-accent methods, using theme indexes 4, 5, 6 and 7 in turn.
	/// Each method puts its one index into every colored call: about 0.6 on the stripes, about 0.8
	/// on the whole-table fill and about 0.4 in the six whole-table five-argument calls. Text
	/// elsewhere uses theme index 1 at 0.0.
	/// </summary>
	internal static TableStyle CreateLightAccent1Style(WorksheetCollection c)
	{
		Style style = null;
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		// The values here are positive, whereas the gray-band methods pass negative values for
		// chyq 1 and 2. This stripe value is just under 0.6.
		style.chyq(1, ColorType.Theme, 4, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 4, 0.5999938962981048);
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 4, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 4, 0.5999938962981048);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		// The total row's five-argument call uses accent index 4 rather than theme index 1, which
		// is where this method differs from CreateDarkGrayBandStyle.
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 4, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.Pattern = BackgroundType.Solid;
		// Slot 6 uses index 4 three times with different values: just under 0.8 for the fill and
		// just under 0.4 for the six calls below. The stripes use just under 0.6.
		style.chyq(1, ColorType.Theme, 4, 0.7999816888943144);
		style.chyq(2, ColorType.Theme, 4, 0.7999816888943144);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 4, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 4, 0.3999755851924192);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 4, 0.3999755851924192);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 4, 0.3999755851924192);
		style.chyq(8, StringTable.xjd(-301361009), ColorType.Theme, 4, 0.3999755851924192);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 4, 0.3999755851924192);
		// The name key is the only per-method constant here apart from the theme index.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301954745));
		tableStyle.cigk(TableStyleElementType.WholeTable, 1, array[6]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1, array[5]);
		tableStyle.cigk(TableStyleElementType.TotalRow, 1, array[4]);
		tableStyle.cigk(TableStyleElementType.FirstColumn, 1, array[3]);
		tableStyle.cigk(TableStyleElementType.LastColumn, 1, array[2]);
		tableStyle.cigk(TableStyleElementType.FirstRowStripe, 1, array[1]);
		tableStyle.cigk(TableStyleElementType.FirstColumnStripe, 1, array[0]);
		return tableStyle;
	}

	internal static TableStyle CreateLightAccent2Style(WorksheetCollection c)
	{
		Style style = null;
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		// The Accent2 version uses theme index 5 throughout; its stripe value matches the Accent1
		// method.
		style.chyq(1, ColorType.Theme, 5, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 5, 0.5999938962981048);
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 5, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 5, 0.5999938962981048);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		// The total row again takes the method's own index, here 5, with value 0.0.
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 5, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 5, 0.7999816888943144);
		style.chyq(2, ColorType.Theme, 5, 0.7999816888943144);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.3999755851924192);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.3999755851924192);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.3999755851924192);
		style.chyq(8, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.3999755851924192);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.3999755851924192);
		// This is the name key for the index-5 variant.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301953362));
		tableStyle.cigk(TableStyleElementType.WholeTable, 1, array[6]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1, array[5]);
		tableStyle.cigk(TableStyleElementType.TotalRow, 1, array[4]);
		tableStyle.cigk(TableStyleElementType.FirstColumn, 1, array[3]);
		tableStyle.cigk(TableStyleElementType.LastColumn, 1, array[2]);
		tableStyle.cigk(TableStyleElementType.FirstRowStripe, 1, array[1]);
		tableStyle.cigk(TableStyleElementType.FirstColumnStripe, 1, array[0]);
		return tableStyle;
	}

	internal static TableStyle CreateLightAccent3Style(WorksheetCollection c)
	{
		Style style = null;
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		// The Accent3 version uses theme index 6 in every colored call that follows.
		style.chyq(1, ColorType.Theme, 6, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 6, 0.5999938962981048);
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 6, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 6, 0.5999938962981048);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		// The total row takes index 6 through the same five-argument call as the other
		// light-accent methods.
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 6, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 6, 0.7999816888943144);
		style.chyq(2, ColorType.Theme, 6, 0.7999816888943144);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.3999755851924192);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.3999755851924192);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.3999755851924192);
		style.chyq(8, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.3999755851924192);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.3999755851924192);
		// This is the name key for the index-6 variant.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301953387));
		tableStyle.cigk(TableStyleElementType.WholeTable, 1, array[6]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1, array[5]);
		tableStyle.cigk(TableStyleElementType.TotalRow, 1, array[4]);
		tableStyle.cigk(TableStyleElementType.FirstColumn, 1, array[3]);
		tableStyle.cigk(TableStyleElementType.LastColumn, 1, array[2]);
		tableStyle.cigk(TableStyleElementType.FirstRowStripe, 1, array[1]);
		tableStyle.cigk(TableStyleElementType.FirstColumnStripe, 1, array[0]);
		return tableStyle;
	}

	internal static TableStyle CreateLightAccent4Style(WorksheetCollection c)
	{
		Style style = null;
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		// The Accent4 version uses theme index 7, the same index the gray-band Accent4 method uses
		// for its fills.
		style.chyq(1, ColorType.Theme, 7, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 7, 0.5999938962981048);
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 7, 0.5999938962981048);
		style.chyq(2, ColorType.Theme, 7, 0.5999938962981048);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		// The total row takes index 7 with key -301361020, matching the pattern of the other three
		// light-accent methods.
		style.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 7, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 7, 0.7999816888943144);
		style.chyq(2, ColorType.Theme, 7, 0.7999816888943144);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.3999755851924192);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.3999755851924192);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.3999755851924192);
		style.chyq(8, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.3999755851924192);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.3999755851924192);
		// This is the name key for the index-7 variant.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301953284));
		tableStyle.cigk(TableStyleElementType.WholeTable, 1, array[6]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1, array[5]);
		tableStyle.cigk(TableStyleElementType.TotalRow, 1, array[4]);
		tableStyle.cigk(TableStyleElementType.FirstColumn, 1, array[3]);
		tableStyle.cigk(TableStyleElementType.LastColumn, 1, array[2]);
		tableStyle.cigk(TableStyleElementType.FirstRowStripe, 1, array[1]);
		// As in every method here, slot 0 is bound last, to FirstColumnStripe, after the other six
		// elements have their styles.
		tableStyle.cigk(TableStyleElementType.FirstColumnStripe, 1, array[0]);
		return tableStyle;
	}
}
