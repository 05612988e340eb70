/*
 * Builds four custom table styles for a workbook's WorksheetCollection, each through a static
 * method. Each method creates a fixed number of Style objects bound to that collection, fills each
 * one through chyq calls, and then passes them to a new TableStyle through cigk, with one call per
 * TableStyleElementType. The Style objects go into a local array through a post-incremented
 * cursor, so the order of the construction blocks decides each one's index, and the cigk calls
 * pick styles by those indexes. Nothing is shared between calls: every call builds new objects and
 * returns the new TableStyle without keeping it here.
 */
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Tables;

/// <summary>
/// Has no fields and only static builders, so the empty public constructor is never needed to call
/// them.
/// </summary>
internal sealed class TableStyleFactory2
{
	///<summary>
	/// Constructor
	///</summary>
	public TableStyleFactory2()
	{
	}

	/// <summary>
	/// Uses one fixed RGB gray for every colour setting and assigns styles[0] to eighteen of the
	/// twenty element types it maps. Only PageFieldLabels and PageFieldValues get styles[1], which
	/// repeats the first Style's four chyq calls and adds one whose first argument is 7.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateBasicTableStyle(Aspose.Cells.WorksheetCollection c)
	{
		// Write cursor into styles: each new Style is stored at styles[i] and i then advances, so
		// i is 1 after the first block and 2 after the second.
		int i = 0;
		Aspose.Cells.Style style0 = null;
		// The length must equal the number of Style blocks below; a third block would make
		// styles[i++] throw IndexOutOfRangeException at i = 2.
		Style[] styles = new Style[2];
		//WHOLE TABLE
		style0 = new Style(c);
		styles[i++] = style0;

		// ToArgb packs alpha, red, green and blue into one int: 0 << 24 | 171 << 16 | 171 << 8 |
		// 171 = 0x00ABABAB = 11250603, and every RGB call in this method receives that same value.
		style0.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(0, 171, 171, 171).ToArgb(), 0d);
		style0.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(0, 171, 171, 171).ToArgb(), 0d);
		style0.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(0, 171, 171, 171).ToArgb(), 0d);
		style0.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(0, 171, 171, 171).ToArgb(), 0d);

		// Repeats the same four calls on a separate Style object, so the extra call with first
		// argument 7 below reaches only the two page-field elements and not the styles[0] object
		// used by the rest.
		style0 = new Style(c);
		styles[i++] = style0;

		style0.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(0, 171, 171, 171).ToArgb(), 0d);
		style0.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(0, 171, 171, 171).ToArgb(), 0d);
		style0.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(0, 171, 171, 171).ToArgb(), 0d);
		style0.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(0, 171, 171, 171).ToArgb(), 0d);
		style0.chyq(7, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(0, 171, 171, 171).ToArgb(), 0d);

		// The owning collection is read from c.TableStyles and the name from StringTable.xjd; the
		// Style objects above are linked to this table style only through the cigk calls that
		// follow.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301366022));

		// Every cigk call in these methods passes 1 as its middle argument; here the same
		// styles[0] instance is passed for each element type except the two page-field ones.
		tableStyle.cigk(TableStyleElementType.WholeTable, 1, styles[0]);
		tableStyle.cigk(TableStyleElementType.PageFieldLabels, 1, styles[1]);
		tableStyle.cigk(TableStyleElementType.PageFieldValues, 1, styles[1]);
		tableStyle.cigk(TableStyleElementType.FirstColumn, 1, styles[0]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1, styles[0]);
		tableStyle.cigk(TableStyleElementType.FirstHeaderCell, 1, styles[0]);
		tableStyle.cigk(TableStyleElementType.FirstSubtotalColumn, 1, styles[0]);
		tableStyle.cigk(TableStyleElementType.SecondSubtotalColumn, 1, styles[0]);
		tableStyle.cigk(TableStyleElementType.ThirdSubtotalColumn, 1, styles[0]);
		tableStyle.cigk(TableStyleElementType.FirstSubtotalRow, 1, styles[0]);
		tableStyle.cigk(TableStyleElementType.SecondSubtotalRow, 1, styles[0]);
		tableStyle.cigk(TableStyleElementType.ThirdSubtotalRow, 1, styles[0]);

		tableStyle.cigk(TableStyleElementType.FirstColumnSubheading, 1, styles[0]);
		tableStyle.cigk(TableStyleElementType.SecondColumnSubheading, 1, styles[0]);
		tableStyle.cigk(TableStyleElementType.ThirdColumnSubheading, 1, styles[0]);
		tableStyle.cigk(TableStyleElementType.FirstRowSubheading, 1, styles[0]);
		tableStyle.cigk(TableStyleElementType.SecondRowSubheading, 1, styles[0]);
		tableStyle.cigk(TableStyleElementType.ThirdRowSubheading, 1, styles[0]);
		tableStyle.cigk(TableStyleElementType.GrandTotalColumn, 1, styles[0]);
		tableStyle.cigk(TableStyleElementType.GrandTotalRow, 1, styles[0]);

		return tableStyle;
	}



	/// <summary>
	/// Builds ten Style objects, mostly with theme colours, and gives each one to exactly one
	/// element type: WholeTable, HeaderRow, GrandTotalRow, a row stripe, a column stripe, a
	/// subtotal row, two row subheadings and the two page-field types.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateStripedTableStyle(Aspose.Cells.WorksheetCollection c)
	{
		int i = 0;
		Aspose.Cells.Style style0 = null;
		// Ten construction blocks follow and fill indexes 0 through 9 in order; the mapping at the
		// end reads them back from 9 down to 0.
		Style[] styles = new Style[10];
		style0 = new Style(c);
		styles[i++] = style0;
		// The four-argument chyq form passes a number, ColorType.Theme, a theme index and a
		// double. The five-argument form inserts a StringTable string before the colour type.
		style0.chyq(0, ColorType.Theme, 0, 0d);
		style0.Pattern = BackgroundType.Solid;
		style0.chyq(1, ColorType.Theme, 1, 0.499984740745262);
		style0.chyq(2, ColorType.Theme, 1, 0.499984740745262);
		style0.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 1, 0.499984740745262);

		style0 = new Style(c);
		styles[i++] = style0;
		// Index 1 matches index 0 except for the bold font, so PageFieldLabels (index 1) differs
		// from PageFieldValues (index 0) only in IsBold.
		style0.Font.IsBold = true;
		style0.chyq(0, ColorType.Theme, 0, 0d);
		style0.Pattern = BackgroundType.Solid;
		style0.chyq(1, ColorType.Theme, 1, 0.499984740745262);
		style0.chyq(2, ColorType.Theme, 1, 0.499984740745262);
		style0.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 1, 0.499984740745262);
		style0 = new Style(c);
		styles[i++] = style0;
		style0.Font.IsBold = true;
		style0.chyq(0, ColorType.Theme, 1, 0d);
		style0 = new Style(c);
		styles[i++] = style0;
		style0.Font.IsBold = true;
		style0.chyq(0, ColorType.Theme, 1, 0d);
		style0.Pattern = BackgroundType.Solid;
		style0.chyq(1, ColorType.Theme, 0, -0.1499984740745262);
		style0.chyq(2, ColorType.Theme, 0, -0.1499984740745262);
		style0.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.3499862666707358);
		style0.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.3499862666707358);
		style0 = new Style(c);
		styles[i++] = style0;
		style0.Font.IsBold = true;
		style0.chyq(0, ColorType.Theme, 1, 0d);
		style0.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.3499862666707358);
		style0 = new Style(c);
		styles[i++] = style0;
		style0.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.1499984740745262);
		style0.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.1499984740745262);

		// Index 6, given to SecondRowStripe, sets only Pattern and the chyq calls with first
		// arguments 1 and 2, both using theme 0 with -0.3499862666707358; it has no font call.
		style0 = new Style(c);
		styles[i++] = style0;
		style0.Pattern = BackgroundType.Solid;
		style0.chyq(1, ColorType.Theme, 0, -0.3499862666707358);
		style0.chyq(2, ColorType.Theme, 0, -0.3499862666707358);
		style0 = new Style(c);
		styles[i++] = style0;
		style0.Font.IsBold = true;
		style0.chyq(0, ColorType.Theme, 0, 0d);
		style0.Pattern = BackgroundType.Solid;
		style0.chyq(1, ColorType.Theme, 1, 0.499984740745262);
		style0.chyq(2, ColorType.Theme, 1, 0.499984740745262);
		// Index 8 starts like index 7 (bold, theme 0, solid, theme 1 with 0.499984740745262) and
		// adds two five-argument calls. HeaderRow, which takes index 8, therefore carries settings
		// that GrandTotalRow, which takes index 7, lacks.
		style0 = new Style(c);
		styles[i++] = style0;
		style0.Font.IsBold = true;
		style0.chyq(0, ColorType.Theme, 0, 0d);
		style0.Pattern = BackgroundType.Solid;
		style0.chyq(1, ColorType.Theme, 1, 0.499984740745262);
		style0.chyq(2, ColorType.Theme, 1, 0.499984740745262);
		style0.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 0, 0d);
		style0.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 1, 0.499984740745262);
		style0 = new Style(c);
		styles[i++] = style0;
		style0.chyq(0, ColorType.Theme, 1, 0d);
		style0.Pattern = BackgroundType.Solid;
		style0.chyq(1, ColorType.Theme, 0, -0.249977111117893);
		style0.chyq(2, ColorType.Theme, 0, -0.249977111117893);
		style0.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.1499984740745262);


		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301185938));

		// Indexes are read in reverse order of construction: styles[9], the last block built, goes
		// to WholeTable and styles[0], the first, goes to PageFieldValues. Moving a construction
		// block above shifts every index after it and changes which element gets which Style.
		tableStyle.cigk(TableStyleElementType.WholeTable, 1, styles[9]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1, styles[8]);
		tableStyle.cigk(TableStyleElementType.GrandTotalRow, 1, styles[7]);
		tableStyle.cigk(TableStyleElementType.SecondRowStripe, 1, styles[6]);
		tableStyle.cigk(TableStyleElementType.SecondColumnStripe, 1, styles[5]);
		tableStyle.cigk(TableStyleElementType.FirstSubtotalRow, 1, styles[4]);
		tableStyle.cigk(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
		tableStyle.cigk(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
		tableStyle.cigk(TableStyleElementType.PageFieldLabels, 1, styles[1]);
		tableStyle.cigk(TableStyleElementType.PageFieldValues, 1, styles[0]);

		return tableStyle;

	}

	/// <summary>
	/// Builds thirteen Style objects and maps them to thirteen element types. Theme index 5 appears
	/// in the chyq calls of indexes 3 to 9 and index 12, and theme indexes 0 and 1 appear
	/// elsewhere.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateAccent5TableStyle(Aspose.Cells.WorksheetCollection c)
	{
		int i = 0;
		Aspose.Cells.Style style0 = null;
		// Thirteen blocks fill indexes 0 through 12. Adding a block without changing this length
		// throws at styles[i++]; removing one leaves styles[12] null, and that null is then passed
		// to cigk for WholeTable.
		Style[] styles = new Style[13];

		style0 = new Style(c);
		styles[i++] = style0;

		// Indexes 0 and 1 differ only in the first argument of their first call: 4 for
		// PageFieldValues and 3 for PageFieldLabels. Both use the string from xjd(-301361020)
		// rather than the one the other blocks pass.
		style0.chyq(4, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style0.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style0.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);

		style0 = new Style(c);
		styles[i++] = style0;

		style0.chyq(3, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style0.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style0.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);

		style0 = new Style(c);
		styles[i++] = style0;
		style0.Font.IsBold = true;
		style0.chyq(0, ColorType.Theme, 1, 0d);
		style0 = new Style(c);
		styles[i++] = style0;
		style0.Font.IsBold = true;
		style0.chyq(0, ColorType.Theme, 1, 0d);
		style0.Pattern = BackgroundType.Solid;
		style0.chyq(1, ColorType.Theme, 5, 0.5999938962981048);
		style0.chyq(2, ColorType.Theme, 5, 0.5999938962981048);
		style0.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 5, 0.7999816888943144);
		// Indexes 4 and 5 hold identical settings but are separate objects, used for
		// ThirdColumnSubheading and SecondColumnSubheading, so editing one block leaves the other
		// element as it is.
		style0 = new Style(c);
		styles[i++] = style0;
		style0.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 5, 0.7999816888943144);
		style0 = new Style(c);
		styles[i++] = style0;
		style0.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 5, 0.7999816888943144);
		style0 = new Style(c);
		styles[i++] = style0;
		style0.Font.IsBold = true;
		style0.chyq(0, ColorType.Theme, 1, 0d);
		style0.Pattern = BackgroundType.Solid;
		style0.chyq(1, ColorType.Theme, 5, 0.5999938962981048);
		style0.chyq(2, ColorType.Theme, 5, 0.5999938962981048);
		// Indexes 7 and 8 are likewise identical separate objects, used for SecondColumnStripe and
		// FirstColumnStripe.
		style0 = new Style(c);
		styles[i++] = style0;
		style0.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.3999755851924192);
		style0.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.3999755851924192);
		style0 = new Style(c);
		styles[i++] = style0;
		style0.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.3999755851924192);
		style0.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.3999755851924192);

		style0 = new Style(c);
		styles[i++] = style0;
		style0.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.5999938962981048);
		style0.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.5999938962981048);
		// Indexes 10 and 11 are identical bold blocks with theme 1 at 0.249977111117893; they
		// serve GrandTotalRow and HeaderRow.
		style0 = new Style(c);
		styles[i++] = style0;
		style0.Font.IsBold = true;
		style0.chyq(0, ColorType.Theme, 0, 0d);
		style0.Pattern = BackgroundType.Solid;
		style0.chyq(1, ColorType.Theme, 1, 0.249977111117893);
		style0.chyq(2, ColorType.Theme, 1, 0.249977111117893);
		style0 = new Style(c);
		styles[i++] = style0;
		style0.Font.IsBold = true;
		style0.chyq(0, ColorType.Theme, 0, 0d);
		style0.Pattern = BackgroundType.Solid;
		style0.chyq(1, ColorType.Theme, 1, 0.249977111117893);
		style0.chyq(2, ColorType.Theme, 1, 0.249977111117893);
		// Index 12, used for WholeTable, is the only Style here that combines the solid theme-5
		// calls with four five-argument calls, whose first arguments are 3, 4, 5 and 0.
		style0 = new Style(c);
		styles[i++] = style0;
		style0.chyq(0, ColorType.Theme, 1, 0d);
		style0.Pattern = BackgroundType.Solid;
		style0.chyq(1, ColorType.Theme, 5, 0.7999816888943144);
		style0.chyq(2, ColorType.Theme, 5, 0.7999816888943144);
		style0.chyq(3, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style0.chyq(4, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style0.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style0.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301185760));

		// Uses the same reverse reading as the striped style: construction order 0 to 12 maps from
		// PageFieldValues up to WholeTable, and each of the thirteen element types gets its own
		// index.
		tableStyle.cigk(TableStyleElementType.WholeTable, 1, styles[12]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1, styles[11]);
		tableStyle.cigk(TableStyleElementType.GrandTotalRow, 1, styles[10]);
		tableStyle.cigk(TableStyleElementType.SecondRowStripe, 1, styles[9]);
		tableStyle.cigk(TableStyleElementType.FirstColumnStripe, 1, styles[8]);
		tableStyle.cigk(TableStyleElementType.SecondColumnStripe, 1, styles[7]);
		tableStyle.cigk(TableStyleElementType.FirstSubtotalRow, 1, styles[6]);
		tableStyle.cigk(TableStyleElementType.SecondColumnSubheading, 1, styles[5]);
		tableStyle.cigk(TableStyleElementType.ThirdColumnSubheading, 1, styles[4]);
		tableStyle.cigk(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
		tableStyle.cigk(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
		tableStyle.cigk(TableStyleElementType.PageFieldLabels, 1, styles[1]);
		tableStyle.cigk(TableStyleElementType.PageFieldValues, 1, styles[0]);

		return tableStyle;
	}

	/// <summary>
	/// Produces the same thirteen-Style layout and element mapping as CreateAccent5TableStyle, with
	/// theme index 6 wherever that method uses 5 and a different StringTable name. The two methods
	/// share no code, so an edit to one is not reflected in the other.
	/// </summary>
	internal static Aspose.Cells.Tables.TableStyle CreateAccent6TableStyle(Aspose.Cells.WorksheetCollection c)
	{
		int i = 0;
		Aspose.Cells.Style style0 = null;
		Style[] styles = new Style[13];

		style0 = new Style(c);
		styles[i++] = style0;

		style0.chyq(4, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style0.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style0.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);

		style0 = new Style(c);
		styles[i++] = style0;

		style0.chyq(3, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style0.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style0.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);

		style0 = new Style(c);
		styles[i++] = style0;
		style0.Font.IsBold = true;
		style0.chyq(0, ColorType.Theme, 1, 0d);
		style0 = new Style(c);
		styles[i++] = style0;
		style0.Font.IsBold = true;
		style0.chyq(0, ColorType.Theme, 1, 0d);
		style0.Pattern = BackgroundType.Solid;
		style0.chyq(1, ColorType.Theme, 6, 0.5999938962981048);
		style0.chyq(2, ColorType.Theme, 6, 0.5999938962981048);
		style0.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 6, 0.7999816888943144);

		style0 = new Style(c);
		styles[i++] = style0;
		style0.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 6, 0.7999816888943144);
		style0 = new Style(c);
		styles[i++] = style0;
		style0.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 6, 0.7999816888943144);
		style0 = new Style(c);
		styles[i++] = style0;
		style0.Font.IsBold = true;
		style0.chyq(0, ColorType.Theme, 1, 0d);
		style0.Pattern = BackgroundType.Solid;
		style0.chyq(1, ColorType.Theme, 6, 0.5999938962981048);
		style0.chyq(2, ColorType.Theme, 6, 0.5999938962981048);
		style0 = new Style(c);
		styles[i++] = style0;
		style0.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.3999755851924192);
		style0.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.3999755851924192);
		style0 = new Style(c);
		styles[i++] = style0;
		style0.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.3999755851924192);
		style0.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.3999755851924192);

		style0 = new Style(c);
		styles[i++] = style0;
		style0.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.5999938962981048);
		style0.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.5999938962981048);
		style0 = new Style(c);
		styles[i++] = style0;
		style0.Font.IsBold = true;
		style0.chyq(0, ColorType.Theme, 0, 0d);
		style0.Pattern = BackgroundType.Solid;
		style0.chyq(1, ColorType.Theme, 1, 0.249977111117893);
		style0.chyq(2, ColorType.Theme, 1, 0.249977111117893);
		style0 = new Style(c);
		styles[i++] = style0;
		style0.Font.IsBold = true;
		style0.chyq(0, ColorType.Theme, 0, 0d);
		style0.Pattern = BackgroundType.Solid;
		style0.chyq(1, ColorType.Theme, 1, 0.249977111117893);
		style0.chyq(2, ColorType.Theme, 1, 0.249977111117893);
		style0 = new Style(c);
		styles[i++] = style0;
		style0.chyq(0, ColorType.Theme, 1, 0d);
		style0.Pattern = BackgroundType.Solid;
		style0.chyq(1, ColorType.Theme, 6, 0.7999816888943144);
		style0.chyq(2, ColorType.Theme, 6, 0.7999816888943144);
		style0.chyq(3, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style0.chyq(4, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style0.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
		style0.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);

		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301185783));

		// This mapping repeats the accent-5 mapping line for line, so only the theme index and the
		// name string above set the two results apart.
		tableStyle.cigk(TableStyleElementType.WholeTable, 1, styles[12]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1, styles[11]);
		tableStyle.cigk(TableStyleElementType.GrandTotalRow, 1, styles[10]);
		tableStyle.cigk(TableStyleElementType.SecondRowStripe, 1, styles[9]);
		tableStyle.cigk(TableStyleElementType.FirstColumnStripe, 1, styles[8]);
		tableStyle.cigk(TableStyleElementType.SecondColumnStripe, 1, styles[7]);
		tableStyle.cigk(TableStyleElementType.FirstSubtotalRow, 1, styles[6]);
		tableStyle.cigk(TableStyleElementType.SecondColumnSubheading, 1, styles[5]);
		tableStyle.cigk(TableStyleElementType.ThirdColumnSubheading, 1, styles[4]);
		tableStyle.cigk(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
		tableStyle.cigk(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
		tableStyle.cigk(TableStyleElementType.PageFieldLabels, 1, styles[1]);
		tableStyle.cigk(TableStyleElementType.PageFieldValues, 1, styles[0]);

		return tableStyle;
	}


}
