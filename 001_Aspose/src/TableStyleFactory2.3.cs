/// <summary>
/// Builds fixed table styles for a workbook. Each static method creates Aspose.Cells.Style objects
/// bound to the given WorksheetCollection and stores them in a local array in creation order. It
/// then creates a TableStyle on worksheets.TableStyles, named through a StringTable key, and
/// attaches each style to one TableStyleElementType through cigk. The four accent methods share one
/// layout and differ only in the theme index passed to chyq (4, 5, 6 or 7) and in the name key. The
/// striped method uses its own ten-style layout on theme index 4. The class holds no fields, so
/// every call returns new objects and calls do not depend on each other.
/// </summary>
internal sealed class TableStyleFactory2
{
	/// <summary>
	/// Creates eleven styles in a fixed order and maps them onto eleven element types in reverse
	/// order of creation: the last style built becomes WholeTable and the first becomes
	/// PageFieldLabels. Every chyq call here that does not pass theme index 0 or 1 passes theme
	/// index 4. The sibling accent methods repeat this exact sequence with 5, 6 and 7.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateAccent1TableStyle(Aspose.Cells.WorksheetCollection worksheets)
	{
		Aspose.Cells.Style style = null;
		// The array length must equal the number of styles built below. Because num is
		// post-incremented on each store, a twelfth store would throw IndexOutOfRangeException.
		// Inserting a style in the middle also shifts every later index used in the cigk calls at
		// the end.
		Aspose.Cells.Style[] array = new Aspose.Cells.Style[11];
		int num = 0;
		// Each style is built against the same worksheets collection whose TableStyles the result
		// is created on.
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		// chyq is used in two overloads in this file. This four-argument form takes a slot number,
		// a ColorType, a theme index and a double. The five-argument form inserts a string from
		// StringTable.xjd after the slot number. Every bold style in the accent layout makes this
		// same slot 0, theme 0, 0.0 call.
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		// Like every style in this class that makes slot 1 and slot 2 calls, this one sets Pattern
		// to Solid first. Across the class, slots 1 and 2 always receive identical arguments, here
		// theme 4 and -0.249977111117893.
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 4, -0.249977111117893);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 4, -0.249977111117893);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		// Every five-argument chyq call in the file passes the same key, -301361009. This is the
		// only call on index 3, so the style that later maps to FirstColumnSubheading has no bold
		// font and no pattern.
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.3999755851924192);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		// Index 5 becomes FirstSubtotalColumn. It combines the Solid slot 1 and 2 setup of index 2
		// with five-argument calls on slots 3, 4, 5 and 0, all with identical arguments.
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 4, -0.249977111117893);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 4, -0.249977111117893);
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.3999755851924192);
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.3999755851924192);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.3999755851924192);
		// Index 6, mapped to FirstColumnStripe, repeats only the slot 3 and 4 calls of index 5.
		// Index 7 below, mapped to FirstRowStripe, repeats only the slot 5 and 0 calls.
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.3999755851924192);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.3999755851924192);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.3999755851924192);
		// Indexes 8 and 9 are built with identical calls but as two separate Style instances, for
		// GrandTotalRow and HeaderRow. An edit to one block must be copied to the other to keep
		// those two elements alike.
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0.0);
		// Index 10, the WholeTable style, is the only non-bold accent style whose Solid slots 1
		// and 2 use theme 4 with 0.0; slot 0 gets 0.7999816888943144.
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 4, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 4, 0.0);
		// The name key is the only difference from the sibling methods apart from the theme index.
		// The four accent methods use -301180258, -301180281, -301180184 and -301180207 in turn.
		Aspose.Cells.Tables.TableStyle result = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301180258));
		// cigk runs once per element type, always with 1 as its second argument, walking the array
		// from index 10 down to 0. Worked example: array[3], the style with only the five-argument
		// slot 0 call, lands on FirstColumnSubheading.
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[10]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[9]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, array[8]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, array[7]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, array[6]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn, 1, array[5]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, array[4]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnSubheading, 1, array[3]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, array[2]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, array[1]);
		// Each of the eleven array entries is attached exactly once, and no element type appears
		// twice.
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, array[0]);
		return result;
	}

	/// <summary>
	/// Same eleven-style layout and reverse mapping as CreateAccent1TableStyle, with theme index 5
	/// wherever that method passes 4. Any change to the layout has to be made in all four accent
	/// methods to keep them in step.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateAccent2TableStyle(Aspose.Cells.WorksheetCollection worksheets)
	{
		Aspose.Cells.Style style = null;
		// Eleven entries for eleven styles, the same sizing rule as in the first accent method.
		Aspose.Cells.Style[] array = new Aspose.Cells.Style[11];
		int num = 0;
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 5, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 5, 0.0);
		// Name key -301180281 distinguishes this style; the cigk mapping below matches the first
		// accent method index for index.
		Aspose.Cells.Tables.TableStyle result = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301180281));
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[10]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[9]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, array[8]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, array[7]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, array[6]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn, 1, array[5]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, array[4]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnSubheading, 1, array[3]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, array[2]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, array[1]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, array[0]);
		return result;
	}

	/// <summary>
	/// Same layout as CreateAccent1TableStyle, with theme index 6 in place of 4 and its own name
	/// key.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateAccent3TableStyle(Aspose.Cells.WorksheetCollection worksheets)
	{
		Aspose.Cells.Style style = null;
		// Eleven entries again; the cigk calls below index the array from 10 down to 0.
		Aspose.Cells.Style[] array = new Aspose.Cells.Style[11];
		int num = 0;
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 6, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 6, 0.0);
		// Name key -301180184; the element mapping that follows is identical to the other accent
		// methods.
		Aspose.Cells.Tables.TableStyle result = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301180184));
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[10]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[9]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, array[8]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, array[7]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, array[6]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn, 1, array[5]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, array[4]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnSubheading, 1, array[3]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, array[2]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, array[1]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, array[0]);
		return result;
	}

	/// <summary>
	/// Same layout as CreateAccent1TableStyle, with theme index 7 in place of 4 and its own name
	/// key.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateAccent4TableStyle(Aspose.Cells.WorksheetCollection worksheets)
	{
		Aspose.Cells.Style style = null;
		// Eleven entries, one per style built below and one per cigk call.
		Aspose.Cells.Style[] array = new Aspose.Cells.Style[11];
		int num = 0;
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 7, 0.0);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 7, 0.0);
		// Name key -301180207; the element mapping that follows is identical to the other accent
		// methods.
		Aspose.Cells.Tables.TableStyle result = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301180207));
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[10]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[9]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, array[8]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, array[7]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, array[6]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn, 1, array[5]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, array[4]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnSubheading, 1, array[3]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, array[2]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, array[1]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, array[0]);
		return result;
	}

	/// <summary>
	/// Builds a ten-style layout that differs from the accent methods. Every call not using theme 0
	/// or 1 passes theme index 4, with no parameter to change it. Several styles add five-argument
	/// chyq calls on slot 7. The element set includes SecondRowStripe, SecondColumnStripe and
	/// PageFieldValues but omits FirstSubtotalColumn, FirstColumnSubheading and both First stripes.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateStripedTableStyle2(Aspose.Cells.WorksheetCollection worksheets)
	{
		Aspose.Cells.Style style = null;
		// Ten entries for ten styles. The reverse-order rule still holds: index 9 maps to
		// WholeTable and index 0 to PageFieldValues.
		Aspose.Cells.Style[] array = new Aspose.Cells.Style[10];
		int num = 0;
		// Indexes 0 and 1 differ only in the bold font. Both set slot 0 to theme 0, use a Solid
		// pattern with theme 4 and -0.499984740745262 in slots 1 and 2, and make a five-argument
		// slot 7 call with the same values.
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 4, -0.499984740745262);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 4, -0.499984740745262);
		style.chyq(7, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, -0.499984740745262);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 4, -0.499984740745262);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 4, -0.499984740745262);
		style.chyq(7, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, -0.499984740745262);
		style = new Aspose.Cells.Style(worksheets);
		// Index 2, mapped to SecondRowSubheading, is bold with slot 0 on theme 1 and has no
		// pattern.
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
		style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.3999755851924192);
		// Index 3, mapped to FirstRowSubheading, makes two slot 0 calls through different
		// overloads. The four-argument one with theme 1 runs before this five-argument one with
		// theme 4 and 0.3999755851924192.
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.3999755851924192);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		// Index 4, mapped to FirstSubtotalRow, follows the same two-call slot 0 sequence as index
		// 3 but with 0.7999816888943144. It sets no pattern.
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		// Index 5, mapped to SecondColumnStripe, has only five-argument calls on slots 3 and 4.
		// Index 6 below, mapped to SecondRowStripe, has only a Solid pattern with slots 1 and 2 at
		// 0.3999755851924192.
		style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
		style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 4, 0.3999755851924192);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 4, 0.3999755851924192);
		// Index 7, mapped to GrandTotalRow, matches the bold and Solid setup of index 1 but
		// without the slot 7 call.
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 4, -0.499984740745262);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 4, -0.499984740745262);
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 4, -0.499984740745262);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 4, -0.499984740745262);
		// Index 8, the HeaderRow style, repeats index 7 and adds a five-argument slot 0 call with
		// theme 4 and 0.0 after the four-argument slot 0 call that used theme 0. It also adds the
		// slot 7 call.
		style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.0);
		style.chyq(7, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, -0.499984740745262);
		// Index 9, the WholeTable style, is the only style here that sets slot 0 to theme 1
		// without bold. Slots 1 and 2 get 0.5999938962981048 and slot 7 gets 0.7999816888943144.
		style = new Aspose.Cells.Style(worksheets);
		array[num++] = style;
		style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
		style.Pattern = Aspose.Cells.BackgroundType.Solid;
		style.chyq(1, Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
		style.chyq(2, Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
		style.chyq(7, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
		// As in the accent methods, the name comes from StringTable.xjd and the style is created
		// on worksheets.TableStyles.
		Aspose.Cells.Tables.TableStyle result = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301185968));
		// Ten cigk calls, one per array entry from index 9 down to 0, each with 1 as the second
		// argument.
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[9]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[8]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, array[7]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowStripe, 1, array[6]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondColumnStripe, 1, array[5]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, array[4]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, array[3]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, array[2]);
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, array[1]);
		// The first style created, index 0, goes to PageFieldValues, an element type none of the
		// accent methods sets.
		result.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldValues, 1, array[0]);
		return result;
	}
}
