internal sealed partial class TableStyleFactory2
{
	/// <summary>
	/// Builds twelve Style objects against c and stores them in creation order. It then binds them
	/// to twelve table element types in reverse order and returns the TableStyle. Each call creates
	/// new Style and TableStyle objects; nothing is kept between calls.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateAccent1TableStyle4(Aspose.Cells.WorksheetCollection c)
	{
		// The null start value is never read, because each block below replaces it with a new
		// Style before using it.
		Aspose.Cells.Style style = null;
		// The length must match the number of blocks that follow. One block more overruns the
		// array at array[num++] with an IndexOutOfRangeException. One block fewer leaves array[11]
		// null when it is passed to SetElementStyle for WholeTable.
		Aspose.Cells.Style[] array = new Aspose.Cells.Style[12];
		// num is the next free slot and ends at 12. The binding code below uses fixed indexes, not
		// num, so it does not adapt if blocks are added or removed.
		int num = 0;
		// Slot 0 is built first but bound last, to SecondRowSubheading. Moving any block changes
		// which element type each slot after it receives.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		// Slot 1 is bound to FirstRowSubheading. Setting the Solid pattern comes before the
		// matching SetColor calls on indexes 1 and 2, the same grouping used by every filled block
		// in this file.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.SetColor(1, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
		style.SetColor(2, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
		style.SetColor(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 0, 0.0);
		// Slots 2 and 3 are built identically and bound to ThirdColumnSubheading and
		// SecondColumnSubheading. They are separate Style objects, so a change meant for both must
		// be made in both blocks.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.SetColor(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.SetColor(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
		// Slot 4, bound to SecondSubtotalRow, repeats slot 0's two settings. Slot 5
		// (FirstSubtotalRow) below shares slot 1's first five steps but ends with two string-keyed
		// calls on theme value 4 at 0.5999938962981048.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.SetColor(1, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
		style.SetColor(2, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
		style.SetColor(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
		style.SetColor(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
		// Slot 6 (FirstColumnStripe) and slot 7 (FirstRowStripe) both set indexes 3, 4, 5 and 0
		// through the same key. They differ only in the last argument: 0.0 here and
		// 0.5999938962981048 in slot 7.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.SetColor(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.0);
		style.SetColor(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.0);
		style.SetColor(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.0);
		style.SetColor(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.SetColor(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
		style.SetColor(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
		style.SetColor(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
		style.SetColor(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
		// Slot 8 is bound to FirstColumn and makes only one string-keyed call, on index 4.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.SetColor(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.0);
		// Slots 9 (GrandTotalRow) and 10 (HeaderRow) use a second key, -301361020, for indexes 3,
		// 4, 5 and 0. Slot 10 adds one call on index 7 under the first key, which is the only
		// difference between them.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.SetColor(3, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 4, 0.0);
		style.SetColor(4, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 4, 0.0);
		style.SetColor(5, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 4, 0.0);
		style.SetColor(0, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 4, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.SetColor(3, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 4, 0.0);
		style.SetColor(4, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 4, 0.0);
		style.SetColor(5, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 4, 0.0);
		style.SetColor(0, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 4, 0.0);
		style.SetColor(7, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 0, 0.0);
		// Slot 11 is built last and becomes WholeTable, the first element bound below.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 4, -0.249977111117893);
		style.SetColor(7, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
		// The TableStyle is created against c.TableStyles with a name taken from StringTable. The
		// element styles are attached afterwards, so the object is only complete once this method
		// returns.
		Aspose.Cells.Tables.TableStyle result = new Aspose.Cells.Tables.TableStyle(c.TableStyles, StringTable.GetString(-301186824));
		// Bindings run from array[11] down to array[0]. For example, the last block's style goes
		// to WholeTable and the first block's style goes to SecondRowSubheading. The second
		// argument is 1 in every SetElementStyle call in this file.
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[11]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[10]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, array[9]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, array[8]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, array[7]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, array[6]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, array[5]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, array[4]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondColumnSubheading, 1, array[3]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.ThirdColumnSubheading, 1, array[2]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, array[1]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, array[0]);
		return result;
	}

	/// <summary>
	/// Uses the same build-then-bind pattern with thirteen styles. Its element types differ from
	/// CreateAccent1TableStyle4: it adds FirstHeaderCell, FirstColumnSubheading, PageFieldLabels
	/// and PageFieldValues and drops FirstColumn and the column subheadings.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateNeutralTableStyle3(Aspose.Cells.WorksheetCollection c)
	{
		Aspose.Cells.Style style = null;
		// Thirteen slots match thirteen blocks, and array[12] becomes the WholeTable style. Adding
		// a block means enlarging this array and shifting every index in the binding list.
		Aspose.Cells.Style[] array = new Aspose.Cells.Style[13];
		int num = 0;
		// Slots 0 and 1 are identical and become PageFieldValues and PageFieldLabels. Both set
		// indexes 5 and 0 under the first key with theme value 0 at -0.1499984740745262.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.SetColor(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
		style.SetColor(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.SetColor(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
		style.SetColor(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
		// Slot 2, bound to SecondRowSubheading, pairs a solid fill with one string-keyed call on
		// index 0, all using the same theme value and number.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.SetColor(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
		style.SetColor(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
		style.SetColor(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
		// Slot 3 (FirstRowSubheading) uses -0.3499862666707358 for its solid-fill calls, while its
		// two string-keyed calls keep -0.1499984740745262. Its plain index-0 call uses theme value
		// 0.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.SetColor(1, Aspose.Cells.ColorType.Theme, 0, -0.3499862666707358);
		style.SetColor(2, Aspose.Cells.ColorType.Theme, 0, -0.3499862666707358);
		style.SetColor(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
		style.SetColor(7, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
		// Slot 4, bound to FirstColumnSubheading, makes only one call.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.SetColor(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
		// Slots 5 (SecondSubtotalRow) and 6 (FirstSubtotalRow) are both bold with a solid fill.
		// Slot 6 uses -0.3499862666707358 and theme value 0 for its plain index-0 call, where slot
		// 5 uses -0.1499984740745262 and theme value 1.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.SetColor(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
		style.SetColor(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.SetColor(1, Aspose.Cells.ColorType.Theme, 0, -0.3499862666707358);
		style.SetColor(2, Aspose.Cells.ColorType.Theme, 0, -0.3499862666707358);
		// Slot 7, bound to FirstHeaderCell, is bold with one plain call and no fill.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		// Slot 8 (FirstColumnStripe) sets indexes 3 and 4. Slot 9 (FirstRowStripe) sets indexes 5,
		// 0 and 7. All of these calls use theme value 1 at 0.499984740745262.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.SetColor(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
		style.SetColor(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.SetColor(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
		style.SetColor(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
		style.SetColor(7, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
		// Slot 10 (GrandTotalRow) is the only place in this file that uses a third key,
		// -301365089.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.SetColor(5, StringTable.GetString(-301365089), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
		// Slot 11 (HeaderRow) fills solid using theme value 1, while its plain index-0 call uses
		// theme value 0.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.SetColor(1, Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
		style.SetColor(2, Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
		style.SetColor(7, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
		// Slot 12 becomes WholeTable. It is the only slot here whose index-7 call uses
		// -0.1499984740745262 rather than 0.499984740745262.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.SetColor(7, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
		// Each builder in this file passes a different name key. The element bindings that follow
		// are positional and do not depend on the name.
		Aspose.Cells.Tables.TableStyle result = new Aspose.Cells.Tables.TableStyle(c.TableStyles, StringTable.GetString(-301185383));
		// As in the other builders, the bindings run from array[12] down to array[0]. For example,
		// array[7] from the bold block goes to FirstHeaderCell and array[4] goes to
		// FirstColumnSubheading.
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[12]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[11]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, array[10]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, array[9]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, array[8]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstHeaderCell, 1, array[7]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, array[6]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, array[5]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstColumnSubheading, 1, array[4]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, array[3]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, array[2]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, array[1]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.PageFieldValues, 1, array[0]);
		return result;
	}

	/// <summary>
	/// Builds twelve styles and binds them in reverse, like the other builders. It matches
	/// CreateAccent3TableStyle4 call for call, except that it uses theme value 5 where that method
	/// uses 6 and looks up a different name key. Neither method calls the other, so a change made
	/// in one is not picked up by the other.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateAccent2TableStyle4(Aspose.Cells.WorksheetCollection c)
	{
		Aspose.Cells.Style style = null;
		// The twelve slots must match the twelve blocks below, because array[11] is read as the
		// WholeTable style.
		Aspose.Cells.Style[] array = new Aspose.Cells.Style[12];
		int num = 0;
		// Slots 0 and 1 are identical solid fills at 0.7999816888943144 and become PageFieldValues
		// and PageFieldLabels.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.SetColor(1, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
		style.SetColor(2, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.SetColor(1, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
		style.SetColor(2, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
		// Slots 2 and 4 use the same bold setting and are bound to SecondRowSubheading and
		// SecondSubtotalRow. Slot 3 (FirstRowSubheading) adds a fill at 0.7999816888943144, and
		// slot 5 (FirstSubtotalRow) adds one at 0.5999938962981048.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.SetColor(1, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
		style.SetColor(2, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.SetColor(1, Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
		style.SetColor(2, Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
		// Slot 6 (FirstSubtotalColumn) is bold and sets indexes 3, 4, 5 and 0 under the second key
		// at 0.5999938962981048.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.SetColor(3, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
		style.SetColor(4, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
		style.SetColor(5, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
		style.SetColor(0, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
		// Slot 7 (FirstColumnStripe) sets indexes 3 and 4, and slot 8 (FirstRowStripe) sets 5, 0
		// and 7, all at 0.3999755851924192. This is the same index split used by the stripe slots
		// in CreateNeutralTableStyle3.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.SetColor(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
		style.SetColor(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.SetColor(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
		style.SetColor(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
		style.SetColor(7, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
		// Slot 9 (GrandTotalRow) mixes keys: index 5 goes under -301361009 and index 0 goes under
		// -301361020, both at -0.249977111117893.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.SetColor(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
		style.SetColor(0, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
		// Slot 10 (HeaderRow) is the only block here that fills with theme value 5 at 0.0. It also
		// adds one string-keyed call on index 5 under the second key.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.SetColor(1, Aspose.Cells.ColorType.Theme, 5, 0.0);
		style.SetColor(2, Aspose.Cells.ColorType.Theme, 5, 0.0);
		style.SetColor(5, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
		// Slot 11 becomes WholeTable and makes a single plain call.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		Aspose.Cells.Tables.TableStyle result = new Aspose.Cells.Tables.TableStyle(c.TableStyles, StringTable.GetString(-301185471));
		// Bindings again run from array[11] down to array[0]. In this method, array[6] goes to
		// FirstSubtotalColumn, where CreateAccent1TableStyle4 binds FirstColumnStripe.
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[11]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[10]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, array[9]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, array[8]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, array[7]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn, 1, array[6]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, array[5]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, array[4]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, array[3]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, array[2]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, array[1]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.PageFieldValues, 1, array[0]);
		return result;
	}

	/// <summary>
	/// Uses the same twelve-slot layout and reverse binding as CreateAccent2TableStyle4, with theme
	/// value 6 in place of 5 and its own name key.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateAccent3TableStyle4(Aspose.Cells.WorksheetCollection c)
	{
		Aspose.Cells.Style style = null;
		// The length must stay at twelve to match the blocks below and the fixed indexes in the
		// binding list.
		Aspose.Cells.Style[] array = new Aspose.Cells.Style[12];
		int num = 0;
		// Slots 0 and 1 are identical and bound to PageFieldValues and PageFieldLabels.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.SetColor(1, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
		style.SetColor(2, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.SetColor(1, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
		style.SetColor(2, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
		// Slots 2 and 4 are bold only. Slots 3 and 5 add fills at 0.7999816888943144 and
		// 0.5999938962981048.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.SetColor(1, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
		style.SetColor(2, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.SetColor(1, Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
		style.SetColor(2, Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
		// Slot 6, bound to FirstSubtotalColumn, is the only block here that sets four indexes
		// under the second key.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.SetColor(3, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
		style.SetColor(4, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
		style.SetColor(5, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
		style.SetColor(0, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
		// Slots 7 and 8 split the stripe calls: indexes 3 and 4 here, and 5, 0 and 7 in slot 8.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.SetColor(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
		style.SetColor(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.SetColor(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
		style.SetColor(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
		style.SetColor(7, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
		// Slot 9 (GrandTotalRow) uses both keys, the same way as slot 9 of
		// CreateAccent2TableStyle4.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.SetColor(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
		style.SetColor(0, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
		// Slot 10 (HeaderRow) combines a solid fill at 0.0 with a string-keyed call at
		// -0.249977111117893.
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.SetColor(1, Aspose.Cells.ColorType.Theme, 6, 0.0);
		style.SetColor(2, Aspose.Cells.ColorType.Theme, 6, 0.0);
		style.SetColor(5, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
		style = new Aspose.Cells.Style(c);
		array[num++] = style;
		style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		// The name key here is the only argument besides the theme value that differs from
		// CreateAccent2TableStyle4.
		Aspose.Cells.Tables.TableStyle result = new Aspose.Cells.Tables.TableStyle(c.TableStyles, StringTable.GetString(-301185112));
		// Reverse binding: array[11] goes to WholeTable and array[0] goes to PageFieldValues.
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[11]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[10]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, array[9]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, array[8]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, array[7]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn, 1, array[6]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, array[5]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, array[4]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, array[3]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, array[2]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, array[1]);
		result.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.PageFieldValues, 1, array[0]);
		return result;
	}
}
