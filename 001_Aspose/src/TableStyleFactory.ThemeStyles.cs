internal sealed partial class TableStyleFactory
{
	/// <summary>
	/// Builds and returns a table style with nine styled elements, where every call tied to a theme
	/// color passes theme index 5, except the font calls, which pass 0 or 1. All Style objects are
	/// built first and attached at the end, so the order of the blocks below decides which table
	/// element gets which style. Nothing is cached: each call creates new Style and TableStyle
	/// objects. c must not be null, because c.TableStyles is read when the TableStyle is created.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateTheme5TableStyle(Aspose.Cells.WorksheetCollection c)
	{
		// style only points at the object being set up at the moment. Every block reassigns it, so
		// after the blocks only the array holds the finished styles.
		Aspose.Cells.Style style = null;
		// Holds exactly nine styles, one per block below. num is the next free slot and ends at 9.
		// Adding a block without enlarging the array throws IndexOutOfRangeException on the tenth
		// num++.
		Aspose.Cells.Style[] array = new Aspose.Cells.Style[9];
		int num = 0;
		style = new Aspose.Cells.Style(c);
		// The reference is stored before the style is set up. Style is a class, so the calls that
		// follow still change the object held in the array.
		array[num++] = style;
		// Slots 0 and 1 are set up the same way, with one chyq call that takes a string ID and
		// first argument 3. They become SecondColumnStripe and FirstColumnStripe. They are
		// separate objects, so a later change to one does not touch the other.
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		// Slots 2 and 3 repeat the stripe pattern with first argument 5 instead of 3. They end up
		// as SecondRowStripe and FirstRowStripe.
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		// Slots 4 and 5 are bold and use only the four-argument chyq form with theme index 1. They
		// become LastColumn and FirstColumn.
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		// Slot 6 starts like slots 4 and 5 and then gets one more call. It becomes TotalRow.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		// This string ID differs from the one used by the stripe styles. In this method it appears
		// only here, on the TotalRow style.
		style.chyq(5, StringTable.xjd(-301365089), Aspose.Cells.ColorType.Theme, 5, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		// Slot 7, which becomes HeaderRow, is the only style in this method with a solid pattern.
		// Its font call passes theme index 0 where the other font calls pass 1. Its chyq calls
		// with first arguments 1 and 2 both take theme index 5.
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 5, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 5, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		// Slot 8, which becomes WholeTable, pairs the font call with four string-ID calls whose
		// first arguments are 3, 4, 5 and 0. First argument 0 appears twice here, once in each
		// chyq overload.
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.0);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.0);
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.0);
		// The name comes from StringTable.xjd. Each builder in this class passes its own ID here.
		Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(c.TableStyles, StringTable.xjd(-301954452));
		// Elements are filled starting from the last slot built: WholeTable takes array[8] and
		// SecondColumnStripe takes array[0]. If a block above is moved and these indices are not
		// changed, that style is attached to a different element. Every call passes 1 as the
		// middle argument.
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[8]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[7]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.TotalRow, 1, array[6]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, array[5]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.LastColumn, 1, array[4]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, array[3]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowStripe, 1, array[2]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, array[1]);
		// SecondColumnStripe is attached last and takes array[0], the first style built.
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondColumnStripe, 1, array[0]);
		return tableStyle;
	}

	/// <summary>
	/// Matches CreateTheme5TableStyle line for line, except that it passes theme index 6 wherever
	/// that method passes 5 and uses its own name ID. The font calls with theme indexes 0 and 1 do
	/// not change. The builders from Theme5 to Theme9 differ only in these values.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateTheme6TableStyle(Aspose.Cells.WorksheetCollection c)
	{
		Aspose.Cells.Style style = null;
		// Nine slots, filled in the same order as in the Theme5 builder, so the slot-to-element
		// mapping at the end is identical.
		Aspose.Cells.Style[] array = new Aspose.Cells.Style[9];
		int num = 0;
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		// The TotalRow style gets the extra string-ID call, here with theme index 6.
		style.chyq(5, StringTable.xjd(-301365089), Aspose.Cells.ColorType.Theme, 6, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		// Both calls on the HeaderRow style take theme index 6. The solid pattern is set on the
		// line above them.
		style.chyq(1, Aspose.Cells.ColorType.Theme, 6, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 6, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.0);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.0);
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.0);
		// Same construction as in the other builders. Only the name ID differs.
		Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(c.TableStyles, StringTable.xjd(-301954476));
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[8]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[7]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.TotalRow, 1, array[6]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, array[5]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.LastColumn, 1, array[4]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, array[3]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowStripe, 1, array[2]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, array[1]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondColumnStripe, 1, array[0]);
		return tableStyle;
	}

	/// <summary>
	/// Matches CreateTheme5TableStyle line for line, except that it passes theme index 7 wherever
	/// that method passes 5 and uses its own name ID. The nine-slot layout and the reverse
	/// attachment order stay the same.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateTheme7TableStyle(Aspose.Cells.WorksheetCollection c)
	{
		Aspose.Cells.Style style = null;
		Aspose.Cells.Style[] array = new Aspose.Cells.Style[9];
		int num = 0;
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		// The TotalRow style's extra call passes theme index 7 and the same string ID used for
		// this call in the other builders.
		style.chyq(5, StringTable.xjd(-301365089), Aspose.Cells.ColorType.Theme, 7, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		// HeaderRow's calls with first arguments 1 and 2 take theme index 7. The font call above
		// keeps theme index 0.
		style.chyq(1, Aspose.Cells.ColorType.Theme, 7, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 7, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.0);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.0);
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.0);
		// The name ID here is the only string ID in this method that no other builder uses.
		Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(c.TableStyles, StringTable.xjd(-301954116));
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[8]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[7]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.TotalRow, 1, array[6]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, array[5]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.LastColumn, 1, array[4]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, array[3]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowStripe, 1, array[2]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, array[1]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondColumnStripe, 1, array[0]);
		return tableStyle;
	}

	/// <summary>
	/// Matches CreateTheme5TableStyle line for line, except that it passes theme index 8 wherever
	/// that method passes 5 and uses its own name ID. As there, array[8] becomes WholeTable and
	/// array[0] becomes SecondColumnStripe.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateTheme8TableStyle(Aspose.Cells.WorksheetCollection c)
	{
		Aspose.Cells.Style style = null;
		Aspose.Cells.Style[] array = new Aspose.Cells.Style[9];
		int num = 0;
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		// The TotalRow style's extra call uses theme index 8.
		style.chyq(5, StringTable.xjd(-301365089), Aspose.Cells.ColorType.Theme, 8, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 8, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 8, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, 0.0);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, 0.0);
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, 0.0);
		// Only this name ID and the theme index set this builder apart from the Theme5 to Theme9
		// builders next to it.
		Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(c.TableStyles, StringTable.xjd(-301954140));
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[8]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[7]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.TotalRow, 1, array[6]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, array[5]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.LastColumn, 1, array[4]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, array[3]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowStripe, 1, array[2]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, array[1]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondColumnStripe, 1, array[0]);
		return tableStyle;
	}

	/// <summary>
	/// Matches CreateTheme5TableStyle line for line, except that it passes theme index 9 wherever
	/// that method passes 5 and uses its own name ID. Like the other Theme builders, it creates new
	/// objects on each call.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateTheme9TableStyle(Aspose.Cells.WorksheetCollection c)
	{
		Aspose.Cells.Style style = null;
		Aspose.Cells.Style[] array = new Aspose.Cells.Style[9];
		int num = 0;
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		// The TotalRow style's extra call uses theme index 9.
		style.chyq(5, StringTable.xjd(-301365089), Aspose.Cells.ColorType.Theme, 9, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 9, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 9, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, 0.0);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, 0.0);
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, 0.0);
		// Name ID specific to this builder.
		Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(c.TableStyles, StringTable.xjd(-301954164));
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[8]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[7]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.TotalRow, 1, array[6]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, array[5]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.LastColumn, 1, array[4]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, array[3]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowStripe, 1, array[2]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, array[1]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondColumnStripe, 1, array[0]);
		return tableStyle;
	}

	/// <summary>
	/// Builds a table style with only seven elements: SecondRowStripe and SecondColumnStripe are
	/// never assigned. The two stripe styles use a solid pattern with theme index 0. Every other
	/// colored call passes theme index 1. Styles are again built first and attached in reverse slot
	/// order, so array[6] becomes WholeTable and array[0] becomes FirstColumnStripe.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateGreyTableStyle(Aspose.Cells.WorksheetCollection c)
	{
		Aspose.Cells.Style style = null;
		// Seven slots for seven blocks. num ends at 7, and an eighth block would overflow the
		// array.
		Aspose.Cells.Style[] array = new Aspose.Cells.Style[7];
		int num = 0;
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		// Slots 0 and 1 are set up the same way and become FirstColumnStripe and FirstRowStripe.
		// Here the stripes have a solid pattern, while the Theme5 to Theme9 builders give their
		// stripes a string-ID call instead.
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		// Both stripe styles pass theme index 0 and this same non-zero last argument on their two
		// calls. Every other chyq call in this method passes 0.0.
		style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.14999847407452621);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.14999847407452621);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.14999847407452621);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.14999847407452621);
		// Slots 2 and 3 are bold with theme index 1 and become LastColumn and FirstColumn.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		// The TotalRow style gets the same string-ID call as in the other builders, but with theme
		// index 1.
		style.chyq(5, StringTable.xjd(-301365089), Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		// The HeaderRow style takes a string-ID call with first argument 0 and an ID used only by
		// the HeaderRow style in this builder and the two Light builders. In the Theme5 to Theme9
		// builders, the HeaderRow style instead gets a solid pattern.
		style.chyq(0, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		// The WholeTable style, in slot 6, gets six string-ID calls, with first arguments 3, 4, 5,
		// 0, 8 and 7. The Theme5 to Theme9 builders use only the first four.
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(8, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(7, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.0);
		// The TableStyle is created only after all seven Style objects exist. Its name ID is
		// specific to this builder.
		Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(c.TableStyles, StringTable.xjd(-301954060));
		// array[6], the last style built, becomes WholeTable. The indices count down to array[0]
		// for FirstColumnStripe.
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[6]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[5]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.TotalRow, 1, array[4]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, array[3]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.LastColumn, 1, array[2]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, array[1]);
		// No cigk call assigns SecondRowStripe or SecondColumnStripe in this builder.
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, array[0]);
		return tableStyle;
	}

	/// <summary>
	/// Same seven-element layout as CreateGreyTableStyle. Here the stripe fills and every string-ID
	/// call use theme index 4, and the font calls keep theme index 1. The two stripe styles pass a
	/// different non-zero last argument than the grey builder, and every other call passes 0.0.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateTheme4LightTableStyle(Aspose.Cells.WorksheetCollection c)
	{
		Aspose.Cells.Style style = null;
		// Seven slots, matching the seven cigk calls at the end.
		Aspose.Cells.Style[] array = new Aspose.Cells.Style[7];
		int num = 0;
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		// Both stripe calls pass theme index 4 with this same last argument. These two stripe
		// styles become FirstColumnStripe and FirstRowStripe.
		style.chyq(1, Aspose.Cells.ColorType.Theme, 4, 0.79998168889431442);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 4, 0.79998168889431442);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 4, 0.79998168889431442);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 4, 0.79998168889431442);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		// The TotalRow style's extra call takes theme index 4, while its font call above stays at
		// theme index 1.
		style.chyq(5, StringTable.xjd(-301365089), Aspose.Cells.ColorType.Theme, 4, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		// HeaderRow's string-ID call with first argument 0 takes theme index 4. It uses the
		// header-only ID shared with the grey builder.
		style.chyq(0, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 4, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.0);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.0);
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.0);
		// Like the grey builder, the WholeTable style has calls with first arguments 8 and 7 after
		// the four used in the Theme5 to Theme9 builders.
		style.chyq(8, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.0);
		style.chyq(7, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.0);
		// The name ID is specific to this builder. Everything else is mapped exactly as in
		// CreateGreyTableStyle.
		Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(c.TableStyles, StringTable.xjd(-301954084));
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[6]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[5]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.TotalRow, 1, array[4]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, array[3]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.LastColumn, 1, array[2]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, array[1]);
		// FirstColumnStripe takes array[0], the first stripe style built. The second stripes are
		// left unassigned.
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, array[0]);
		return tableStyle;
	}

	/// <summary>
	/// Matches CreateTheme4LightTableStyle line for line, except that it passes theme index 5
	/// wherever that method passes 4 and uses its own name ID. It attaches seven elements and
	/// leaves both second stripes unassigned.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateTheme5LightTableStyle(Aspose.Cells.WorksheetCollection c)
	{
		Aspose.Cells.Style style = null;
		Aspose.Cells.Style[] array = new Aspose.Cells.Style[7];
		int num = 0;
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		// Stripe fills take theme index 5 with the same non-zero last argument as the Theme4 light
		// builder.
		style.chyq(1, Aspose.Cells.ColorType.Theme, 5, 0.79998168889431442);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 5, 0.79998168889431442);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 5, 0.79998168889431442);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 5, 0.79998168889431442);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		// The TotalRow style's extra call uses theme index 5.
		style.chyq(5, StringTable.xjd(-301365089), Aspose.Cells.ColorType.Theme, 5, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		// HeaderRow's string-ID call takes theme index 5 and the header-only ID.
		style.chyq(0, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 5, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.0);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.0);
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.0);
		style.chyq(8, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.0);
		style.chyq(7, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.0);
		// Name ID specific to this builder. The mapping below matches the other seven-element
		// builders.
		Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(c.TableStyles, StringTable.xjd(-301954108));
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[6]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[5]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.TotalRow, 1, array[4]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, array[3]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.LastColumn, 1, array[2]);
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, array[1]);
		// Last attachment: array[0] goes to FirstColumnStripe, and the returned style has seven
		// elements set.
		tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, array[0]);
		return tableStyle;
	}
}
