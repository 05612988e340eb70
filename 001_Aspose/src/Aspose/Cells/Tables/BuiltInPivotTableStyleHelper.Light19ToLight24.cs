/*
 * Builds the workbook's built-in pivot table styles PivotStyleLight19 to PivotStyleLight24, plus
 * PivotStyleLight2, each as a new TableStyle. Each method creates fresh Style objects bound to the
 * given WorksheetCollection and stores them in order in a local array through a post-incremented
 * counter. It then registers them with a TableStyle whose name and owning collection
 * (sheets.TableStyles) it passes to the constructor. Registration walks the array from the highest
 * index down, so the first Style created ends up on the last element type added. No state is
 * shared between methods or calls, so every call returns distinct objects.
 */
using Aspose.Cells;

namespace Aspose.Cells.Tables
{
	internal partial class BuiltInPivotTableStyleHelper
	{
		/// <summary>
		/// The PivotTable style is PivotStyleLight19.
		/// </summary>
		internal static TableStyle CreatePivotTableStyleLight19(WorksheetCollection sheets)
		{
			// The array holds exactly eleven slots because eleven styles are created and eleven
			// Add calls follow; creating a twelfth style without growing the array would make
			// num++ index past the end and throw IndexOutOfRangeException.
			Style style = null;
			Style[] array = new Style[11];
			int num = 0;
			// The first style lands in array[0] and is registered last, as PageFieldValues; it
			// pairs a solid pattern, theme 7 on colour slots 1 and 2, and a thin border on side 0
			// at a different fractional value of theme 7.
			style = new Style(sheets);
			array[num++] = style;
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 7, 0.7999816888943144);
			style.SetColor(2, ColorType.Theme, 7, 0.7999816888943144);
			style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.3999755851924192);
			// array[1] repeats array[0] setting for setting but is a separate instance, so
			// PageFieldLabels and PageFieldValues can later be changed independently.
			style = new Style(sheets);
			array[num++] = style;
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 7, 0.7999816888943144);
			style.SetColor(2, ColorType.Theme, 7, 0.7999816888943144);
			style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.3999755851924192);
			// array[2] (SecondRowSubheading) and array[4] (SecondSubtotalRow) only turn on bold
			// and put theme 1 at 0.0 in colour slot 0; neither has a fill or border.
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			// array[3] (FirstRowSubheading) is the bold style plus the same side-0 border used by
			// the page field styles.
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.3999755851924192);
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			// array[5] (FirstSubtotalRow) draws thin borders on sides 5 and 0 with theme 7 at 0.0,
			// not at the 0.3999… value used elsewhere in this method.
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0.0);
			style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.0);
			// array[6] to array[8] use theme 0 with a negative value for both fill slots instead
			// of theme 7; only array[7] (FirstColumnStripe) adds borders, on sides 3 and 4, at a
			// different negative value.
			style = new Style(sheets);
			array[num++] = style;
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
			style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);
			style = new Style(sheets);
			array[num++] = style;
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
			style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);
			style.SetReadBorder(3, "thin", ColorType.Theme, 0, -0.249977111117893);
			style.SetReadBorder(4, "thin", ColorType.Theme, 0, -0.249977111117893);
			style = new Style(sheets);
			array[num++] = style;
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
			style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);
			// array[9] (GrandTotalRow) combines the bold theme-1 font, the theme-7 fill used by
			// the page field styles, and a single border on side 5.
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 7, 0.7999816888943144);
			style.SetColor(2, ColorType.Theme, 7, 0.7999816888943144);
			style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0.3999755851924192);
			// array[10] (HeaderRow) matches array[9] except that its single border is on side 0
			// instead of side 5.
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 7, 0.7999816888943144);
			style.SetColor(2, ColorType.Theme, 7, 0.7999816888943144);
			style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.3999755851924192);
			// Adds run from array[10] down to array[0]; for example the eleventh style created
			// (index 10) becomes HeaderRow and the first (index 0) becomes PageFieldValues, so
			// reordering creation without changing these indices moves formats to other elements.
			TableStyle obj = new TableStyle(sheets.TableStyles, "PivotStyleLight19");
			obj.Add(TableStyleElementType.HeaderRow, 1, array[10]);
			obj.Add(TableStyleElementType.GrandTotalRow, 1, array[9]);
			obj.Add(TableStyleElementType.FirstRowStripe, 1, array[8]);
			obj.Add(TableStyleElementType.FirstColumnStripe, 1, array[7]);
			obj.Add(TableStyleElementType.FirstSubtotalColumn, 1, array[6]);
			obj.Add(TableStyleElementType.FirstSubtotalRow, 1, array[5]);
			obj.Add(TableStyleElementType.SecondSubtotalRow, 1, array[4]);
			obj.Add(TableStyleElementType.FirstRowSubheading, 1, array[3]);
			obj.Add(TableStyleElementType.SecondRowSubheading, 1, array[2]);
			obj.Add(TableStyleElementType.PageFieldLabels, 1, array[1]);
			obj.Add(TableStyleElementType.PageFieldValues, 1, array[0]);
			return obj;
		}

		/// <summary>
		/// The PivotTable style is PivotStyleLight2.
		/// </summary>
		internal static TableStyle CreatePivotTableStyleLight2(WorksheetCollection sheets)
		{
			// Unlike Light19, this style registers WholeTable and has no FirstSubtotalColumn
			// entry; every border and non-bold colour uses theme 4, and bold text uses theme 1.
			Style style = null;
			Style[] array = new Style[11];
			int num = 0;
			// array[0] and array[1] (page field values and labels) set no fill or font, only thin
			// theme-4 borders on sides 5 and 0 at 0.0.
			style = new Style(sheets);
			array[num++] = style;
			style.SetReadBorder(5, "thin", ColorType.Theme, 4, 0.0);
			style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.0);
			style = new Style(sheets);
			array[num++] = style;
			style.SetReadBorder(5, "thin", ColorType.Theme, 4, 0.0);
			style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.0);
			// array[2] and array[4] colour slot 0 with theme 4 without bold, while array[3] and
			// array[5] between them are bold with theme 1, so subheading and subtotal levels
			// alternate between these two looks.
			style = new Style(sheets);
			array[num++] = style;
			style.SetColor(0, ColorType.Theme, 4, 0.0);
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style = new Style(sheets);
			array[num++] = style;
			style.SetColor(0, ColorType.Theme, 4, 0.0);
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			// array[6] (FirstColumnStripe) is the only style here with borders on all of sides 3,
			// 4, 5, 0, 8 and 7; array[7] (FirstRowStripe) keeps the same fill but only sides 5 and
			// 0.
			style = new Style(sheets);
			array[num++] = style;
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 4, 0.7999816888943144);
			style.SetColor(2, ColorType.Theme, 4, 0.7999816888943144);
			style.SetReadBorder(3, "thin", ColorType.Theme, 4, 0.5999938962981048);
			style.SetReadBorder(4, "thin", ColorType.Theme, 4, 0.5999938962981048);
			style.SetReadBorder(5, "thin", ColorType.Theme, 4, 0.5999938962981048);
			style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.5999938962981048);
			style.SetReadBorder(8, "thin", ColorType.Theme, 4, 0.5999938962981048);
			style.SetReadBorder(7, "thin", ColorType.Theme, 4, 0.5999938962981048);
			style = new Style(sheets);
			array[num++] = style;
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 4, 0.7999816888943144);
			style.SetColor(2, ColorType.Theme, 4, 0.7999816888943144);
			style.SetReadBorder(5, "thin", ColorType.Theme, 4, 0.5999938962981048);
			style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.5999938962981048);
			// array[8] (GrandTotalRow) fills with theme 0 at 0.0 and adds bold text and theme-4
			// borders on sides 5 and 0; array[9] (HeaderRow) is the same without the fill.
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 0, 0.0);
			style.SetColor(2, ColorType.Theme, 0, 0.0);
			style.SetReadBorder(5, "thin", ColorType.Theme, 4, 0.0);
			style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.0);
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style.SetReadBorder(5, "thin", ColorType.Theme, 4, 0.0);
			style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.0);
			// array[10] becomes WholeTable: colour slot 0 set to theme 1 and one thin border on
			// side 7 at the 0.7999… value of theme 4, with no fill.
			style = new Style(sheets);
			array[num++] = style;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style.SetReadBorder(7, "thin", ColorType.Theme, 4, 0.7999816888943144);
			// Registration is again from index 10 down, so WholeTable takes the last-created style
			// and PageFieldValues the first.
			TableStyle obj = new TableStyle(sheets.TableStyles, "PivotStyleLight2");
			obj.Add(TableStyleElementType.WholeTable, 1, array[10]);
			obj.Add(TableStyleElementType.HeaderRow, 1, array[9]);
			obj.Add(TableStyleElementType.GrandTotalRow, 1, array[8]);
			obj.Add(TableStyleElementType.FirstRowStripe, 1, array[7]);
			obj.Add(TableStyleElementType.FirstColumnStripe, 1, array[6]);
			obj.Add(TableStyleElementType.FirstSubtotalRow, 1, array[5]);
			obj.Add(TableStyleElementType.SecondSubtotalRow, 1, array[4]);
			obj.Add(TableStyleElementType.FirstRowSubheading, 1, array[3]);
			obj.Add(TableStyleElementType.SecondRowSubheading, 1, array[2]);
			obj.Add(TableStyleElementType.PageFieldLabels, 1, array[1]);
			obj.Add(TableStyleElementType.PageFieldValues, 1, array[0]);
			return obj;
		}

		/// <summary>
		/// The PivotTable style is PivotStyleLight20.
		/// </summary>
		internal static TableStyle CreatePivotTableStyleLight20(WorksheetCollection sheets)
		{
			// Same structure, eleven slots and element mapping as Light19, with theme 8 in every
			// place where Light19 uses theme 7; theme 0 stripes and theme 1 bold text are
			// unchanged.
			Style style = null;
			Style[] array = new Style[11];
			int num = 0;
			// array[0] and array[1] (PageFieldValues, PageFieldLabels) share a theme-8 solid fill
			// and a side-0 border at the 0.3999… value.
			style = new Style(sheets);
			array[num++] = style;
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 8, 0.7999816888943144);
			style.SetColor(2, ColorType.Theme, 8, 0.7999816888943144);
			style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.3999755851924192);
			style = new Style(sheets);
			array[num++] = style;
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 8, 0.7999816888943144);
			style.SetColor(2, ColorType.Theme, 8, 0.7999816888943144);
			style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.3999755851924192);
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.3999755851924192);
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			// array[5] (FirstSubtotalRow) uses theme 8 at 0.0 on sides 5 and 0, mirroring Light19.
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.0);
			style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.0);
			style = new Style(sheets);
			array[num++] = style;
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
			style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);
			style = new Style(sheets);
			array[num++] = style;
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
			style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);
			style.SetReadBorder(3, "thin", ColorType.Theme, 0, -0.249977111117893);
			style.SetReadBorder(4, "thin", ColorType.Theme, 0, -0.249977111117893);
			style = new Style(sheets);
			array[num++] = style;
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
			style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);
			// array[9] and array[10] differ only in border side, 5 for GrandTotalRow and 0 for
			// HeaderRow.
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 8, 0.7999816888943144);
			style.SetColor(2, ColorType.Theme, 8, 0.7999816888943144);
			style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.3999755851924192);
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 8, 0.7999816888943144);
			style.SetColor(2, ColorType.Theme, 8, 0.7999816888943144);
			style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.3999755851924192);
			// The mapping matches Light19 index for index, so an edit to one of these three
			// methods' layouts usually needs the same edit in the others.
			TableStyle obj = new TableStyle(sheets.TableStyles, "PivotStyleLight20");
			obj.Add(TableStyleElementType.HeaderRow, 1, array[10]);
			obj.Add(TableStyleElementType.GrandTotalRow, 1, array[9]);
			obj.Add(TableStyleElementType.FirstRowStripe, 1, array[8]);
			obj.Add(TableStyleElementType.FirstColumnStripe, 1, array[7]);
			obj.Add(TableStyleElementType.FirstSubtotalColumn, 1, array[6]);
			obj.Add(TableStyleElementType.FirstSubtotalRow, 1, array[5]);
			obj.Add(TableStyleElementType.SecondSubtotalRow, 1, array[4]);
			obj.Add(TableStyleElementType.FirstRowSubheading, 1, array[3]);
			obj.Add(TableStyleElementType.SecondRowSubheading, 1, array[2]);
			obj.Add(TableStyleElementType.PageFieldLabels, 1, array[1]);
			obj.Add(TableStyleElementType.PageFieldValues, 1, array[0]);
			return obj;
		}

		/// <summary>
		/// The PivotTable style is PivotStyleLight21.
		/// </summary>
		internal static TableStyle CreatePivotTableStyleLight21(WorksheetCollection sheets)
		{
			// Same structure and mapping as Light19 and Light20, with theme 9 as the accent theme.
			Style style = null;
			Style[] array = new Style[11];
			int num = 0;
			style = new Style(sheets);
			array[num++] = style;
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 9, 0.7999816888943144);
			style.SetColor(2, ColorType.Theme, 9, 0.7999816888943144);
			style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.3999755851924192);
			style = new Style(sheets);
			array[num++] = style;
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 9, 0.7999816888943144);
			style.SetColor(2, ColorType.Theme, 9, 0.7999816888943144);
			style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.3999755851924192);
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.3999755851924192);
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.0);
			style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.0);
			// array[6] to array[8] keep the neutral theme-0 fill shared by all three sibling
			// styles; only array[7] adds side 3 and 4 borders.
			style = new Style(sheets);
			array[num++] = style;
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
			style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);
			style = new Style(sheets);
			array[num++] = style;
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
			style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);
			style.SetReadBorder(3, "thin", ColorType.Theme, 0, -0.249977111117893);
			style.SetReadBorder(4, "thin", ColorType.Theme, 0, -0.249977111117893);
			style = new Style(sheets);
			array[num++] = style;
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
			style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 9, 0.7999816888943144);
			style.SetColor(2, ColorType.Theme, 9, 0.7999816888943144);
			style.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.3999755851924192);
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 9, 0.7999816888943144);
			style.SetColor(2, ColorType.Theme, 9, 0.7999816888943144);
			style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.3999755851924192);
			// Reverse-order registration assigns HeaderRow to array[10] and PageFieldValues to
			// array[0], as in the sibling methods.
			TableStyle obj = new TableStyle(sheets.TableStyles, "PivotStyleLight21");
			obj.Add(TableStyleElementType.HeaderRow, 1, array[10]);
			obj.Add(TableStyleElementType.GrandTotalRow, 1, array[9]);
			obj.Add(TableStyleElementType.FirstRowStripe, 1, array[8]);
			obj.Add(TableStyleElementType.FirstColumnStripe, 1, array[7]);
			obj.Add(TableStyleElementType.FirstSubtotalColumn, 1, array[6]);
			obj.Add(TableStyleElementType.FirstSubtotalRow, 1, array[5]);
			obj.Add(TableStyleElementType.SecondSubtotalRow, 1, array[4]);
			obj.Add(TableStyleElementType.FirstRowSubheading, 1, array[3]);
			obj.Add(TableStyleElementType.SecondRowSubheading, 1, array[2]);
			obj.Add(TableStyleElementType.PageFieldLabels, 1, array[1]);
			obj.Add(TableStyleElementType.PageFieldValues, 1, array[0]);
			return obj;
		}

		/// <summary>
		/// The PivotTable style is PivotStyleLight22.
		/// </summary>
		internal static TableStyle CreatePivotTableStyleLight22(WorksheetCollection sheets)
		{
			// Ten slots because this style registers ten elements: it adds FirstColumn and
			// WholeTable and drops the two row subheadings and PageFieldValues; it uses only
			// themes 0 and 1.
			Style style = null;
			Style[] array = new Style[10];
			int num = 0;
			// array[0] to array[2] are identical bold theme-1 styles, used for PageFieldLabels,
			// SecondSubtotalRow and FirstSubtotalRow.
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			// array[3] (FirstSubtotalColumn) adds side 3 and 4 borders from theme 0 at -0.3499…, a
			// darker value than the -0.1499… fill used by the stripes.
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style.SetReadBorder(3, "thin", ColorType.Theme, 0, -0.3499862666707358);
			style.SetReadBorder(4, "thin", ColorType.Theme, 0, -0.3499862666707358);
			// array[4] (FirstColumnStripe) is fill only, while array[5] (FirstRowStripe) also gets
			// side 5 and 0 borders from theme 1 at 0.4999….
			style = new Style(sheets);
			array[num++] = style;
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
			style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);
			style = new Style(sheets);
			array[num++] = style;
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
			style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);
			style.SetReadBorder(5, "thin", ColorType.Theme, 1, 0.499984740745262);
			style.SetReadBorder(0, "thin", ColorType.Theme, 1, 0.499984740745262);
			// array[6] (FirstColumn) is plain bold; array[7] (GrandTotalRow) adds a side-5 border
			// and array[8] (HeaderRow) a side-0 border, both theme 1 at 0.4999….
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style.SetReadBorder(5, "thin", ColorType.Theme, 1, 0.499984740745262);
			style = new Style(sheets);
			array[num++] = style;
			style.Font.IsBold = true;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style.SetReadBorder(0, "thin", ColorType.Theme, 1, 0.499984740745262);
			// array[9] becomes WholeTable, bordered on sides 3, 4, 5, 0 and 8 but not 7, with no
			// bold font.
			style = new Style(sheets);
			array[num++] = style;
			style.SetColor(0, ColorType.Theme, 1, 0.0);
			style.SetReadBorder(3, "thin", ColorType.Theme, 1, 0.499984740745262);
			style.SetReadBorder(4, "thin", ColorType.Theme, 1, 0.499984740745262);
			style.SetReadBorder(5, "thin", ColorType.Theme, 1, 0.499984740745262);
			style.SetReadBorder(0, "thin", ColorType.Theme, 1, 0.499984740745262);
			style.SetReadBorder(8, "thin", ColorType.Theme, 1, 0.499984740745262);
			// Ten Adds from array[9] down to array[0]; FirstColumn takes array[6] and
			// PageFieldLabels the first-created style.
			TableStyle obj = new TableStyle(sheets.TableStyles, "PivotStyleLight22");
			obj.Add(TableStyleElementType.WholeTable, 1, array[9]);
			obj.Add(TableStyleElementType.HeaderRow, 1, array[8]);
			obj.Add(TableStyleElementType.GrandTotalRow, 1, array[7]);
			obj.Add(TableStyleElementType.FirstColumn, 1, array[6]);
			obj.Add(TableStyleElementType.FirstRowStripe, 1, array[5]);
			obj.Add(TableStyleElementType.FirstColumnStripe, 1, array[4]);
			obj.Add(TableStyleElementType.FirstSubtotalColumn, 1, array[3]);
			obj.Add(TableStyleElementType.FirstSubtotalRow, 1, array[2]);
			obj.Add(TableStyleElementType.SecondSubtotalRow, 1, array[1]);
			obj.Add(TableStyleElementType.PageFieldLabels, 1, array[0]);
			return obj;
		}

		/// <summary>
		/// The PivotTable style is PivotStyleLight23.
		/// </summary>
		internal static TableStyle CreatePivotTableStyleLight23(WorksheetCollection sheets)
		{
			// Ten slots with the same element list and order as Light22, built around theme 4:
			// text colour slot 0 uses theme 4 at -0.2499… and fills use theme 4 at 0.7999….
			Style style = null;
			Style[] array = new Style[10];
			int num = 0;
			// array[0] to array[3] differ only as objects; each only sets colour slot 0, for
			// PageFieldLabels, SecondSubtotalRow, FirstSubtotalRow and FirstSubtotalColumn.
			style = new Style(sheets);
			array[num++] = style;
			style.SetColor(0, ColorType.Theme, 4, -0.249977111117893);
			style = new Style(sheets);
			array[num++] = style;
			style.SetColor(0, ColorType.Theme, 4, -0.249977111117893);
			style = new Style(sheets);
			array[num++] = style;
			style.SetColor(0, ColorType.Theme, 4, -0.249977111117893);
			style = new Style(sheets);
			array[num++] = style;
			style.SetColor(0, ColorType.Theme, 4, -0.249977111117893);
			// array[4] (FirstColumnStripe) is a plain theme-4 fill; array[5] (FirstRowStripe) adds
			// side 5 and 0 borders from theme 1 at 0.4999….
			style = new Style(sheets);
			array[num++] = style;
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 4, 0.7999816888943144);
			style.SetColor(2, ColorType.Theme, 4, 0.7999816888943144);
			style = new Style(sheets);
			array[num++] = style;
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 4, 0.7999816888943144);
			style.SetColor(2, ColorType.Theme, 4, 0.7999816888943144);
			style.SetReadBorder(5, "thin", ColorType.Theme, 1, 0.499984740745262);
			style.SetReadBorder(0, "thin", ColorType.Theme, 1, 0.499984740745262);
			style = new Style(sheets);
			array[num++] = style;
			style.SetColor(0, ColorType.Theme, 4, -0.249977111117893);
			// array[7] (GrandTotalRow) has a side-5 border and array[8] (HeaderRow) a side-0
			// border, both theme 4 at 0.0, with no bold.
			style = new Style(sheets);
			array[num++] = style;
			style.SetColor(0, ColorType.Theme, 4, -0.249977111117893);
			style.SetReadBorder(5, "thin", ColorType.Theme, 4, 0.0);
			style = new Style(sheets);
			array[num++] = style;
			style.SetColor(0, ColorType.Theme, 4, -0.249977111117893);
			style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.0);
			// array[9] (WholeTable) borders sides 3, 4, 5, 0 and 8 with theme 4 at 0.0, matching
			// the side list of Light22's whole-table style.
			style = new Style(sheets);
			array[num++] = style;
			style.SetColor(0, ColorType.Theme, 4, -0.249977111117893);
			style.SetReadBorder(3, "thin", ColorType.Theme, 4, 0.0);
			style.SetReadBorder(4, "thin", ColorType.Theme, 4, 0.0);
			style.SetReadBorder(5, "thin", ColorType.Theme, 4, 0.0);
			style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.0);
			style.SetReadBorder(8, "thin", ColorType.Theme, 4, 0.0);
			// The mapping is index for index the same as Light22, so array[6] is FirstColumn and
			// array[0] is PageFieldLabels.
			TableStyle obj = new TableStyle(sheets.TableStyles, "PivotStyleLight23");
			obj.Add(TableStyleElementType.WholeTable, 1, array[9]);
			obj.Add(TableStyleElementType.HeaderRow, 1, array[8]);
			obj.Add(TableStyleElementType.GrandTotalRow, 1, array[7]);
			obj.Add(TableStyleElementType.FirstColumn, 1, array[6]);
			obj.Add(TableStyleElementType.FirstRowStripe, 1, array[5]);
			obj.Add(TableStyleElementType.FirstColumnStripe, 1, array[4]);
			obj.Add(TableStyleElementType.FirstSubtotalColumn, 1, array[3]);
			obj.Add(TableStyleElementType.FirstSubtotalRow, 1, array[2]);
			obj.Add(TableStyleElementType.SecondSubtotalRow, 1, array[1]);
			obj.Add(TableStyleElementType.PageFieldLabels, 1, array[0]);
			return obj;
		}

		/// <summary>
		/// The PivotTable style is PivotStyleLight24.
		/// </summary>
		internal static TableStyle CreatePivotTableStyleLight24(WorksheetCollection sheets)
		{
			// Same structure as Light23 with theme 5 in place of theme 4; the theme-1 borders on
			// the row-stripe style stay the same.
			Style style = null;
			Style[] array = new Style[10];
			int num = 0;
			style = new Style(sheets);
			array[num++] = style;
			style.SetColor(0, ColorType.Theme, 5, -0.249977111117893);
			style = new Style(sheets);
			array[num++] = style;
			style.SetColor(0, ColorType.Theme, 5, -0.249977111117893);
			style = new Style(sheets);
			array[num++] = style;
			style.SetColor(0, ColorType.Theme, 5, -0.249977111117893);
			style = new Style(sheets);
			array[num++] = style;
			style.SetColor(0, ColorType.Theme, 5, -0.249977111117893);
			// array[4] and array[5] share a theme-5 fill at 0.7999…; only array[5]
			// (FirstRowStripe) carries side 5 and 0 borders.
			style = new Style(sheets);
			array[num++] = style;
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 5, 0.7999816888943144);
			style.SetColor(2, ColorType.Theme, 5, 0.7999816888943144);
			style = new Style(sheets);
			array[num++] = style;
			style.Pattern = BackgroundType.Solid;
			style.SetColor(1, ColorType.Theme, 5, 0.7999816888943144);
			style.SetColor(2, ColorType.Theme, 5, 0.7999816888943144);
			style.SetReadBorder(5, "thin", ColorType.Theme, 1, 0.499984740745262);
			style.SetReadBorder(0, "thin", ColorType.Theme, 1, 0.499984740745262);
			style = new Style(sheets);
			array[num++] = style;
			style.SetColor(0, ColorType.Theme, 5, -0.249977111117893);
			style = new Style(sheets);
			array[num++] = style;
			style.SetColor(0, ColorType.Theme, 5, -0.249977111117893);
			style.SetReadBorder(5, "thin", ColorType.Theme, 5, 0.0);
			style = new Style(sheets);
			array[num++] = style;
			style.SetColor(0, ColorType.Theme, 5, -0.249977111117893);
			style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.0);
			// array[9] (WholeTable) uses theme 5 at 0.0 on sides 3, 4, 5, 0 and 8.
			style = new Style(sheets);
			array[num++] = style;
			style.SetColor(0, ColorType.Theme, 5, -0.249977111117893);
			style.SetReadBorder(3, "thin", ColorType.Theme, 5, 0.0);
			style.SetReadBorder(4, "thin", ColorType.Theme, 5, 0.0);
			style.SetReadBorder(5, "thin", ColorType.Theme, 5, 0.0);
			style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.0);
			style.SetReadBorder(8, "thin", ColorType.Theme, 5, 0.0);
			// Ten entries registered from array[9] down, matching Light22 and Light23.
			TableStyle obj = new TableStyle(sheets.TableStyles, "PivotStyleLight24");
			obj.Add(TableStyleElementType.WholeTable, 1, array[9]);
			obj.Add(TableStyleElementType.HeaderRow, 1, array[8]);
			obj.Add(TableStyleElementType.GrandTotalRow, 1, array[7]);
			obj.Add(TableStyleElementType.FirstColumn, 1, array[6]);
			obj.Add(TableStyleElementType.FirstRowStripe, 1, array[5]);
			obj.Add(TableStyleElementType.FirstColumnStripe, 1, array[4]);
			obj.Add(TableStyleElementType.FirstSubtotalColumn, 1, array[3]);
			obj.Add(TableStyleElementType.FirstSubtotalRow, 1, array[2]);
			obj.Add(TableStyleElementType.SecondSubtotalRow, 1, array[1]);
			obj.Add(TableStyleElementType.PageFieldLabels, 1, array[0]);
			return obj;
		}
	}
}
