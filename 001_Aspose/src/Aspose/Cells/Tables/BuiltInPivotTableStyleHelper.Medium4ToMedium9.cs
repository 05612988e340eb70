/*
 * Builds the built-in pivot table styles PivotStyleMedium4 through PivotStyleMedium9 as TableStyle
 * objects bound to a workbook's WorksheetCollection. Each factory method creates one Style per
 * pivot element in a fixed order and sets its font, fill and borders through SetColor and
 * SetReadBorder. It stores the styles in an array, then attaches them to a new TableStyle by
 * element type, reading the array from its last slot back to its first. The Medium4 to Medium7
 * methods differ only in the theme colour index and the name, while Medium8 and Medium9 use twelve
 * elements instead of thirteen. The methods share no state, so they can be called in any order,
 * and each call returns newly constructed objects.
 */
namespace Aspose.Cells.Tables
{
	internal partial class BuiltInPivotTableStyleHelper
	{


		/// <summary>
		/// Returns PivotStyleMedium4, with every accent setting drawn from theme index 6. Styles
		/// are created starting with the one for PageFieldValues and ending with the one for
		/// WholeTable, so styles[0] goes to PageFieldValues and styles[12] to WholeTable.
		/// </summary>
		internal static TableStyle CreatePivotTableStyleMedium4(WorksheetCollection sheets)
		{
		  Style style = null;
		  // Thirteen slots match the thirteen Add calls below. Adding or removing a style block
		  // means changing this length and renumbering every index in the Add list. Otherwise
		  // styles[count++] throws IndexOutOfRangeException, or a slot stays null and that null is
		  // passed to Add.
		  Style[] styles = new Style[13];
		  int count = 0;

		  style = new Style(sheets);
		  // The style goes into the array before it is configured. The array holds a reference to
		  // the same object, so the settings made afterwards still reach the element that uses it.
		  styles[count++] = style;
		  // Slot 0 (PageFieldValues) gets two thin borders with the same theme 6 value. The first
		  // argument of SetReadBorder picks which border is set, here 5 and 0.
		  style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0.7999816888943144);
		  style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.7999816888943144);

		  // Slot 1 (PageFieldLabels) repeats slot 0 exactly but is a separate Style, so a later
		  // change to one does not alter the other.
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0.7999816888943144);
		  style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.7999816888943144);

		  // Slot 2 (SecondRowSubheading) has a solid fill with the same value in colour slots 1
		  // and 2. Its border passes 0.0 as the last argument, where the other borders use a
		  // fractional value.
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 6, 0.7999816888943144);
		  style.SetColor(2, ColorType.Theme, 6, 0.7999816888943144);
		  style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.0);

		  // Slot 3 (FirstRowSubheading) pairs a 0.3999... fill with borders at 0.7999... and
		  // 0.3999.... The SetColor call with slot 0 and theme 0 is its only setting not tied to
		  // theme index 6.
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetColor(0, ColorType.Theme, 0, 0);
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 6, 0.3999755851924192);
		  style.SetColor(2, ColorType.Theme, 6, 0.3999755851924192);
		  style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.7999816888943144);
		  style.SetReadBorder(7, "thin", ColorType.Theme, 6, 0.3999755851924192);

		  // Slot 4 (FirstColumnSubheading) sets a single thin border and nothing else.
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.5999938962981048);

		  // Slot 5 (SecondSubtotalRow) is bold and takes its fill from theme index 0, not 6. It is
		  // therefore identical across the Medium4 to Medium7 methods.
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 1, 0);
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
		  style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

		  // Slot 6 (FirstSubtotalRow) is bold, with the same fill values as slot 3 but no borders.
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 0, 0);
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 6, 0.3999755851924192);
		  style.SetColor(2, ColorType.Theme, 6, 0.3999755851924192);

		  // Slot 7 (FirstHeaderCell) sets only bold text and colour slot 0, with no fill or
		  // border.
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 0, 0);

		  // Slot 8 (FirstColumnStripe) sets borders 3 and 4, and slot 9 (FirstRowStripe) below
		  // sets borders 5, 0 and 7. All of them use the same negative value -0.2499....
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetReadBorder(3, "thin", ColorType.Theme, 6, -0.249977111117893);
		  style.SetReadBorder(4, "thin", ColorType.Theme, 6, -0.249977111117893);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetReadBorder(5, "thin", ColorType.Theme, 6, -0.249977111117893);
		  style.SetReadBorder(0, "thin", ColorType.Theme, 6, -0.249977111117893);
		  style.SetReadBorder(7, "thin", ColorType.Theme, 6, -0.249977111117893);

		  // Slot 10 (GrandTotalRow) is the only style in this method with a "double" border. The
		  // line style is passed as a string, so the compiler cannot catch a misspelled style
		  // name.
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 1, 0);
		  style.SetReadBorder(5, "double", ColorType.Theme, 6, -0.249977111117893);

		  // Slot 11 (HeaderRow) uses the same negative value for its fill and for border 7.
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetColor(0, ColorType.Theme, 0, 0);
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 6, -0.249977111117893);
		  style.SetColor(2, ColorType.Theme, 6, -0.249977111117893);
		  style.SetReadBorder(7, "thin", ColorType.Theme, 6, -0.249977111117893);

		  // Slot 12 (WholeTable) is created last, which places it at the highest index.
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetColor(0, ColorType.Theme, 1, 0);
		  style.SetReadBorder(7, "thin", ColorType.Theme, 6, 0.7999816888943144);

		  // The TableStyle is constructed with sheets.TableStyles and a name string. The name is
		  // the only thing that tells apart the results of the four matching methods, so it must
		  // match the method it sits in.
		  TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleMedium4");
		  // Each Add passes the element type, the constant 1 and one style. The indices run from
		  // 12 down to 0 because the styles were created in the reverse of this order.
		  tableStyle.Add(TableStyleElementType.WholeTable, 1, styles[12]);
		  tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[11]);
		  tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles [10]);
		  tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, styles [9]);
		  tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, styles [8]);
		  tableStyle.Add(TableStyleElementType.FirstHeaderCell, 1, styles [7]);
		  tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles [6]);
		  tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styles [5]);
		  tableStyle.Add(TableStyleElementType.FirstColumnSubheading, 1, styles [4]);
		  tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
		  tableStyle.Add(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
		  tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styles[1]);
		  // PageFieldValues takes styles[0], the first style created.
		  tableStyle.Add(TableStyleElementType.PageFieldValues, 1, styles[0]);
		  // By this point every slot from 0 to 12 has been filled, so no Add call above received
		  // null.
		  return tableStyle;
		}

		/// <summary>
		/// Same layout and element mapping as the Medium4 method, with theme index 7 in place of 6
		/// on every accent setting. The theme 0 and theme 1 settings stay the same.
		/// </summary>
		internal static TableStyle CreatePivotTableStyleMedium5(WorksheetCollection sheets)
		{
		  Style style = null;
		  // The array length and the index order in the Add list must stay identical to the
		  // Medium4 method, since the style blocks correspond one to one.
		  Style[] styles = new Style[13];
		  int count = 0;

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0.7999816888943144);
		  style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.7999816888943144);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0.7999816888943144);
		  style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.7999816888943144);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 7, 0.7999816888943144);
		  style.SetColor(2, ColorType.Theme, 7, 0.7999816888943144);
		  style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.0);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetColor(0, ColorType.Theme, 0, 0);
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 7, 0.3999755851924192);
		  style.SetColor(2, ColorType.Theme, 7, 0.3999755851924192);
		  style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.7999816888943144);
		  style.SetReadBorder(7, "thin", ColorType.Theme, 7, 0.3999755851924192);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.5999938962981048);

		  // As in Medium4, slot 5 keeps theme index 0 and does not follow the index 7 used
		  // elsewhere in this method.
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 1, 0);
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
		  style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 0, 0);
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 7, 0.3999755851924192);
		  style.SetColor(2, ColorType.Theme, 7, 0.3999755851924192);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 0, 0);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetReadBorder(3, "thin", ColorType.Theme, 7, -0.249977111117893);
		  style.SetReadBorder(4, "thin", ColorType.Theme, 7, -0.249977111117893);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetReadBorder(5, "thin", ColorType.Theme, 7, -0.249977111117893);
		  style.SetReadBorder(0, "thin", ColorType.Theme, 7, -0.249977111117893);
		  style.SetReadBorder(7, "thin", ColorType.Theme, 7, -0.249977111117893);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 1, 0);
		  style.SetReadBorder(5, "double", ColorType.Theme, 7, -0.249977111117893);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetColor(0, ColorType.Theme, 0, 0);
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 7, -0.249977111117893);
		  style.SetColor(2, ColorType.Theme, 7, -0.249977111117893);
		  style.SetReadBorder(7, "thin", ColorType.Theme, 7, -0.249977111117893);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetColor(0, ColorType.Theme, 1, 0);
		  style.SetReadBorder(7, "thin", ColorType.Theme, 7, 0.7999816888943144);

		  // Only this name and the theme index set this result apart from PivotStyleMedium4.
		  TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleMedium5");
		  tableStyle.Add(TableStyleElementType.WholeTable, 1, styles[12]);
		  tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[11]);
		  tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles [10]);
		  tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, styles [9]);
		  tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, styles [8]);
		  tableStyle.Add(TableStyleElementType.FirstHeaderCell, 1, styles [7]);
		  tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles [6]);
		  tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styles [5]);
		  tableStyle.Add(TableStyleElementType.FirstColumnSubheading, 1, styles [4]);
		  tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
		  tableStyle.Add(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
		  tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styles[1]);
		  tableStyle.Add(TableStyleElementType.PageFieldValues, 1, styles[0]);
		  return tableStyle;
		}

		/// <summary>
		/// Theme index 8 variant of the same thirteen-element layout. A change to any one of the
		/// Medium4 to Medium7 methods must be repeated in the other three if they are to stay
		/// aligned.
		/// </summary>
		internal static TableStyle CreatePivotTableStyleMedium6(WorksheetCollection sheets)
		{
		  Style style = null;
		  Style[] styles = new Style[13];
		  int count = 0;

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.7999816888943144);
		  style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.7999816888943144);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.7999816888943144);
		  style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.7999816888943144);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 8, 0.7999816888943144);
		  style.SetColor(2, ColorType.Theme, 8, 0.7999816888943144);
		  style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.0);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetColor(0, ColorType.Theme, 0, 0);
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 8, 0.3999755851924192);
		  style.SetColor(2, ColorType.Theme, 8, 0.3999755851924192);
		  style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.7999816888943144);
		  style.SetReadBorder(7, "thin", ColorType.Theme, 8, 0.3999755851924192);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.5999938962981048);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 1, 0);
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
		  style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 0, 0);
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 8, 0.3999755851924192);
		  style.SetColor(2, ColorType.Theme, 8, 0.3999755851924192);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 0, 0);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetReadBorder(3, "thin", ColorType.Theme, 8, -0.249977111117893);
		  style.SetReadBorder(4, "thin", ColorType.Theme, 8, -0.249977111117893);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetReadBorder(5, "thin", ColorType.Theme, 8, -0.249977111117893);
		  style.SetReadBorder(0, "thin", ColorType.Theme, 8, -0.249977111117893);
		  style.SetReadBorder(7, "thin", ColorType.Theme, 8, -0.249977111117893);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 1, 0);
		  style.SetReadBorder(5, "double", ColorType.Theme, 8, -0.249977111117893);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetColor(0, ColorType.Theme, 0, 0);
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 8, -0.249977111117893);
		  style.SetColor(2, ColorType.Theme, 8, -0.249977111117893);
		  style.SetReadBorder(7, "thin", ColorType.Theme, 8, -0.249977111117893);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetColor(0, ColorType.Theme, 1, 0);
		  style.SetReadBorder(7, "thin", ColorType.Theme, 8, 0.7999816888943144);

	  // Named PivotStyleMedium6, and the Add sequence below matches the Medium4 method index for
	  // index.
	  TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleMedium6");
		  tableStyle.Add(TableStyleElementType.WholeTable, 1, styles[12]);
		  tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[11]);
		  tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles [10]);
		  tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, styles [9]);
		  tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, styles [8]);
		  tableStyle.Add(TableStyleElementType.FirstHeaderCell, 1, styles [7]);
		  tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles [6]);
		  tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styles [5]);
		  tableStyle.Add(TableStyleElementType.FirstColumnSubheading, 1, styles [4]);
		  tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
		  tableStyle.Add(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
		  tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styles[1]);
		  tableStyle.Add(TableStyleElementType.PageFieldValues, 1, styles[0]);
		  return tableStyle;
		}

		/// <summary>
		/// Theme index 9 variant of the same thirteen-element layout, and the last of the four
		/// matching methods in this file.
		/// </summary>
		internal static TableStyle CreatePivotTableStyleMedium7(WorksheetCollection sheets)
		{
		  Style style = null;
		  Style[] styles = new Style[13];
		  int count = 0;

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.7999816888943144);
		  style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.7999816888943144);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.7999816888943144);
		  style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.7999816888943144);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 9, 0.7999816888943144);
		  style.SetColor(2, ColorType.Theme, 9, 0.7999816888943144);
		  // The 0.0 border value sits in the same position as in the three methods above.
		  style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.0);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetColor(0, ColorType.Theme, 0, 0);
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 9, 0.3999755851924192);
		  style.SetColor(2, ColorType.Theme, 9, 0.3999755851924192);
		  style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.7999816888943144);
		  style.SetReadBorder(7, "thin", ColorType.Theme, 9, 0.3999755851924192);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.5999938962981048);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 1, 0);
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
		  style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 0, 0);
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 9, 0.3999755851924192);
		  style.SetColor(2, ColorType.Theme, 9, 0.3999755851924192);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 0, 0);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetReadBorder(3, "thin", ColorType.Theme, 9, -0.249977111117893);
		  style.SetReadBorder(4, "thin", ColorType.Theme, 9, -0.249977111117893);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetReadBorder(5, "thin", ColorType.Theme, 9, -0.249977111117893);
		  style.SetReadBorder(0, "thin", ColorType.Theme, 9, -0.249977111117893);
		  style.SetReadBorder(7, "thin", ColorType.Theme, 9, -0.249977111117893);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 1, 0);
		  style.SetReadBorder(5, "double", ColorType.Theme, 9, -0.249977111117893);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetColor(0, ColorType.Theme, 0, 0);
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 9, -0.249977111117893);
		  style.SetColor(2, ColorType.Theme, 9, -0.249977111117893);
		  style.SetReadBorder(7, "thin", ColorType.Theme, 9, -0.249977111117893);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetColor(0, ColorType.Theme, 1, 0);
		  style.SetReadBorder(7, "thin", ColorType.Theme, 9, 0.7999816888943144);

		  // The Add order and array indices here are the same as in the Medium4, Medium5 and
		  // Medium6 methods.
		  TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleMedium7");
		  tableStyle.Add(TableStyleElementType.WholeTable, 1, styles[12]);
		  tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[11]);
		  tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles [10]);
		  tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, styles [9]);
		  tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, styles [8]);
		  tableStyle.Add(TableStyleElementType.FirstHeaderCell, 1, styles [7]);
		  tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles [6]);
		  tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styles [5]);
		  tableStyle.Add(TableStyleElementType.FirstColumnSubheading, 1, styles [4]);
		  tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
		  tableStyle.Add(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
		  tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styles[1]);
		  tableStyle.Add(TableStyleElementType.PageFieldValues, 1, styles[0]);
		  return tableStyle;
		}

		/// <summary>
		/// Builds PivotStyleMedium8 with twelve elements, using only theme indices 0 and 1.
		/// Compared with the Medium4 layout, it drops FirstHeaderCell and FirstColumnSubheading and
		/// adds FirstSubtotalColumn.
		/// </summary>
		internal static TableStyle CreatePivotTableStyleMedium8(WorksheetCollection sheets)
		{
		  Style style = null;
		  // Twelve slots, one per Add call. Slot 6 here maps to FirstSubtotalColumn, so the
		  // indices do not line up with those of the thirteen-slot methods.
		  Style[] styles = new Style[12];
		  int count = 0;

		  // Slots 0 and 1 (PageFieldValues and PageFieldLabels) are fill-only, with the same theme
		  // 0 value in colour slots 1 and 2.
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
		  style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
		  style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

		  // Slot 2 (SecondRowSubheading) and slot 4 (SecondSubtotalRow) hold identical bold
		  // settings in separate objects.
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 1, 0);

		  // Slot 3 (FirstRowSubheading) adds a -0.1499... fill to the bold text, while slot 5
		  // (FirstSubtotalRow) below uses -0.2499... instead.
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 1, 0);
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
		  style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 1, 0);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 1, 0);
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 0, -0.249977111117893);
		  style.SetColor(2, ColorType.Theme, 0, -0.249977111117893);

		  // Slot 6 (FirstSubtotalColumn) is the only style in this method with four medium
		  // borders, set on positions 3, 4, 5 and 0.
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 1, 0);
		  style.SetReadBorder(3, "medium", ColorType.Theme, 0, -0.249977111117893);
		  style.SetReadBorder(4, "medium", ColorType.Theme, 0, -0.249977111117893);
		  style.SetReadBorder(5, "medium", ColorType.Theme, 0, -0.249977111117893);
		  style.SetReadBorder(0, "medium", ColorType.Theme, 0, -0.249977111117893);

		  // Slot 7 (FirstColumnStripe) uses medium borders on 3 and 4, while slot 8
		  // (FirstRowStripe) uses thin borders on 5, 0 and 7.
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetReadBorder(3, "medium", ColorType.Theme, 0, -0.1499984740745262);
		  style.SetReadBorder(4, "medium", ColorType.Theme, 0, -0.1499984740745262);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetReadBorder(5, "thin", ColorType.Theme, 0, -0.249977111117893);
		  style.SetReadBorder(0, "thin", ColorType.Theme, 0, -0.249977111117893);
		  style.SetReadBorder(7, "thin", ColorType.Theme, 0, -0.249977111117893);

		  // Slot 9 (GrandTotalRow) combines a thin border with value 0 and a medium border with
		  // value 0.4999..., both from theme index 1.
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 1, 0);
		  style.SetReadBorder(5, "thin", ColorType.Theme, 1, 0);
		  style.SetReadBorder(0, "medium", ColorType.Theme, 1, 0.499984740745262);

		  // Slot 10 (HeaderRow) is bold, with a theme 1 fill and a medium border 5 of the same
		  // value. Its colour slot 0 uses theme 0.
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 0, 0);
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 1, 0.499984740745262);
		  style.SetColor(2, ColorType.Theme, 1, 0.499984740745262);
		  style.SetReadBorder(5, "medium", ColorType.Theme, 1, 0.499984740745262);

		  // Slot 11 (WholeTable) sets only colour slot 0 and nothing else.
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetColor(0, ColorType.Theme, 1, 0);

		  // Named PivotStyleMedium8, and the twelve Add calls below read the array from index 11
		  // down to 0.
		  TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleMedium8");
		  tableStyle.Add(TableStyleElementType.WholeTable, 1, styles[11]);
		  tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[10]);
		  tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles [9]);
		  tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, styles [8]);
		  tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, styles [7]);
		  // FirstSubtotalColumn takes styles[6], the medium-bordered style, in the position where
		  // the thirteen-slot methods add FirstHeaderCell.
		  tableStyle.Add(TableStyleElementType.FirstSubtotalColumn, 1, styles [6]);
		  tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles [5]);
		  tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styles [4]);
		  tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
		  tableStyle.Add(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
		  tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styles[1]);
		  tableStyle.Add(TableStyleElementType.PageFieldValues, 1, styles[0]);
		  return tableStyle;
		}

		/// <summary>
		/// Same twelve-element structure and element mapping as the Medium8 method. Here fills and
		/// borders come from theme index 4 with mostly positive values, and the bold text colour
		/// stays on theme 1.
		/// </summary>
		internal static TableStyle CreatePivotTableStyleMedium9(WorksheetCollection sheets)
		{
		  Style style = null;
		  Style[] styles = new Style[12];
		  int count = 0;

		  // Slots 0 and 1 carry the same 0.7999... fill and differ from Medium8 only in theme
		  // index and value.
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 4, 0.7999816888943144);
		  style.SetColor(2, ColorType.Theme, 4, 0.7999816888943144);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 4, 0.7999816888943144);
		  style.SetColor(2, ColorType.Theme, 4, 0.7999816888943144);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 1, 0);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 1, 0);
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 4, 0.7999816888943144);
		  style.SetColor(2, ColorType.Theme, 4, 0.7999816888943144);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 1, 0);

		  // Slot 5 (FirstSubtotalRow) fills with 0.5999..., unlike the 0.7999... fill of slot 3.
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 1, 0);
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 4, 0.5999938962981048);
		  style.SetColor(2, ColorType.Theme, 4, 0.5999938962981048);

		  // Slot 6 (FirstSubtotalColumn) draws its four medium borders from the same theme 4 value
		  // as the fill of slot 5.
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 1, 0);
		  style.SetReadBorder(3, "medium", ColorType.Theme, 4, 0.5999938962981048);
		  style.SetReadBorder(4, "medium", ColorType.Theme, 4, 0.5999938962981048);
		  style.SetReadBorder(5, "medium", ColorType.Theme, 4, 0.5999938962981048);
		  style.SetReadBorder(0, "medium", ColorType.Theme, 4, 0.5999938962981048);

		  // Unlike Medium8, the two stripe styles (slots 7 and 8) both use thin borders.
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetReadBorder(3, "thin", ColorType.Theme, 4, 0.3999755851924192);
		  style.SetReadBorder(4, "thin", ColorType.Theme, 4, 0.3999755851924192);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetReadBorder(5, "thin", ColorType.Theme, 4, 0.3999755851924192);
		  style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.3999755851924192);
		  style.SetReadBorder(7, "thin", ColorType.Theme, 4, 0.3999755851924192);

		  // Slot 9 (GrandTotalRow) uses the negative value -0.2499... on both of its borders.
		  // Apart from the border of slot 10, these are the only negative values in this method.
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 1, 0);
		  style.SetReadBorder(5, "thin", ColorType.Theme, 4, -0.249977111117893);
		  style.SetReadBorder(0, "medium", ColorType.Theme, 4, -0.249977111117893);

		  // Slot 10 (HeaderRow) is the only fill in this method whose last colour argument is 0.
		  style = new Style(sheets);
		  styles[count++] = style;
		  style.Font.IsBold = true;
		  style.SetColor(0, ColorType.Theme, 0, 0);
		  style.Pattern = BackgroundType.Solid;
		  style.SetColor(1, ColorType.Theme, 4, 0);
		  style.SetColor(2, ColorType.Theme, 4, 0);
		  style.SetReadBorder(5, "medium", ColorType.Theme, 4, -0.249977111117893);

		  style = new Style(sheets);
		  styles[count++] = style;
		  style.SetColor(0, ColorType.Theme, 1, 0);

		  // Named PivotStyleMedium9, with the same Add order as the Medium8 method.
		  TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleMedium9");
		  tableStyle.Add(TableStyleElementType.WholeTable, 1, styles[11]);
		  tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[10]);
		  tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles [9]);
		  tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, styles [8]);
		  tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, styles [7]);
		  tableStyle.Add(TableStyleElementType.FirstSubtotalColumn, 1, styles [6]);
		  tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles [5]);
		  tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styles [4]);
		  tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
		  tableStyle.Add(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
		  tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styles[1]);
		  tableStyle.Add(TableStyleElementType.PageFieldValues, 1, styles[0]);
		  // Every slot from 0 to 11 was filled above, so each of the twelve elements received a
		  // style.
		  return tableStyle;
		}

	}
}
