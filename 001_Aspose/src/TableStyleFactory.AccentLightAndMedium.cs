/*
 * Builds TableStyle objects for a WorksheetCollection, with one static method for each colour
 * variant. Each method creates seven Style objects against the same collection and stores them in
 * an array through a post-incremented counter. It then passes them in reverse order to cigk, one
 * per table element, from WholeTable down to FirstColumnStripe. The variants differ only in the
 * theme value and factor passed to chyq, in how the header row and whole table are set up, and in
 * the StringTable key used for the name. The methods share no state, and each call returns a new
 * TableStyle.
 */
using Aspose.Cells;
using Aspose.Cells.Tables;

internal sealed partial class TableStyleFactory
{
	/// <summary>
	/// Light variant keyed to theme value 6. The stripes get a solid pattern with factor 0.79998…,
	/// and the header, total row and first and last columns are bold. The whole-table style gets
	/// six string-keyed chyq calls with factor 0.0. c must not be null, because c.TableStyles is
	/// dereferenced after all seven styles are built.
	/// </summary>
	internal static TableStyle CreateAccent3LightTableStyle(WorksheetCollection c)
	{
		Style style = null;
		// There is one slot for each element passed to cigk below. num advances once per new Style
		// and ends at exactly 7, so adding an eighth style without enlarging the array would throw
		// IndexOutOfRangeException.
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(c);
		// Index 0 ends up as the FirstColumnStripe style. Each style is stored before it is
		// configured, and this works because the array holds the reference, so later setter calls
		// still reach the stored object.
		array[num++] = style;
		// Pattern is set to Solid, and then the calls with first arguments 1 and 2 both get theme
		// value 6 and factor 0.79998….
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 6, 0.79998168889431442);
		style.chyq(2, ColorType.Theme, 6, 0.79998168889431442);
		// Index 1 (FirstRowStripe) is configured exactly like index 0 but is a separate Style
		// instance, so changing one band later leaves the other unchanged.
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 6, 0.79998168889431442);
		style.chyq(2, ColorType.Theme, 6, 0.79998168889431442);
		// Indices 2 and 3 (LastColumn and FirstColumn) are both bold, with chyq first argument 0
		// at theme value 1 and factor 0.0. They differ only in the element they are assigned to.
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		// Index 4 becomes the TotalRow style. It has the same bold settings plus a five-argument
		// chyq call with first argument 5, a StringTable lookup and accent value 6.
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(5, StringTable.xjd(-301365089), ColorType.Theme, 6, 0.0);
		// Index 5 becomes the HeaderRow style. In the light accent variants it sets no Pattern and
		// instead adds a five-argument call with first argument 0, using a different StringTable
		// key from the total row.
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 6, 0.0);
		// Index 6 becomes the WholeTable style and is not bold. It repeats one StringTable key and
		// theme value 6 across six calls with first arguments 3, 4, 5, 0, 8 and 7, all with factor
		// 0.0.
		style = new Style(c);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.0);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.0);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.0);
		style.chyq(8, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.0);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.0);
		// The TableStyle is created only after all seven styles exist. It takes the collection's
		// TableStyles and a name looked up by a key that is different in each method.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301954260));
		// Assignment runs in reverse order of creation: array[6], the last style built, goes to
		// WholeTable, and array[0], the first, goes to FirstColumnStripe. Reordering the creation
		// blocks above would therefore move settings between elements. Every call passes 1 as the
		// second argument.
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
	/// Built the same way as the Accent3 light method, with theme value 7 in place of 6 everywhere
	/// and its own name key. The StringTable keys for the per-element calls are the same.
	/// </summary>
	internal static TableStyle CreateAccent4LightTableStyle(WorksheetCollection c)
	{
		Style style = null;
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		// For example, the stripe calls here pass 7 where the Accent3 light method passes 6, while
		// the factor 0.79998… stays the same across all four light accents.
		style.chyq(1, ColorType.Theme, 7, 0.79998168889431442);
		style.chyq(2, ColorType.Theme, 7, 0.79998168889431442);
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 7, 0.79998168889431442);
		style.chyq(2, ColorType.Theme, 7, 0.79998168889431442);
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
		// The total-row lookup key matches the other methods, so only the accent value changes
		// this element.
		style.chyq(5, StringTable.xjd(-301365089), ColorType.Theme, 7, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 7, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.0);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.0);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.0);
		style.chyq(8, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.0);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.0);
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301954284));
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
	/// Light variant for theme value 8. Every block matches the Accent3 light method except for
	/// that value and the name key.
	/// </summary>
	internal static TableStyle CreateAccent5LightTableStyle(WorksheetCollection c)
	{
		Style style = null;
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 8, 0.79998168889431442);
		style.chyq(2, ColorType.Theme, 8, 0.79998168889431442);
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 8, 0.79998168889431442);
		style.chyq(2, ColorType.Theme, 8, 0.79998168889431442);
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
		style.chyq(5, StringTable.xjd(-301365089), ColorType.Theme, 8, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 8, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.0);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.0);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.0);
		style.chyq(8, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.0);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.0);
		// Only the lookup key for the name differs from the other light accents. The seven
		// assignments below use the same reversed order.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301954180));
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
	/// Light variant for theme value 9, built exactly like the other light accent methods.
	/// </summary>
	internal static TableStyle CreateAccent6LightTableStyle(WorksheetCollection c)
	{
		Style style = null;
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 9, 0.79998168889431442);
		style.chyq(2, ColorType.Theme, 9, 0.79998168889431442);
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 9, 0.79998168889431442);
		style.chyq(2, ColorType.Theme, 9, 0.79998168889431442);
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
		style.chyq(5, StringTable.xjd(-301365089), ColorType.Theme, 9, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 9, 0.0);
		style = new Style(c);
		array[num++] = style;
		// The whole-table block keeps the six first arguments 3, 4, 5, 0, 8 and 7, each paired
		// with value 9.
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.0);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.0);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.0);
		style.chyq(8, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.0);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.0);
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301954204));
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
	/// Differs from the light accent methods in three ways. The stripes use theme value 0 with a
	/// negative factor, the header row gets a solid fill, and the whole-table style leaves out the
	/// call with first argument 8. Theme value 1 takes the place of the accent value in the
	/// total-row and whole-table calls.
	/// </summary>
	internal static TableStyle CreateGrayTableStyle(WorksheetCollection c)
	{
		Style style = null;
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		// The factor here is negative, -0.14999…, while the light accents pass a positive 0.79998…
		// to the same stripe calls.
		style.chyq(1, ColorType.Theme, 0, -0.14999847407452621);
		style.chyq(2, ColorType.Theme, 0, -0.14999847407452621);
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 0, -0.14999847407452621);
		style.chyq(2, ColorType.Theme, 0, -0.14999847407452621);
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
		// The total row's string-keyed call uses theme value 1 here, where the accent methods use
		// their accent value.
		style.chyq(5, StringTable.xjd(-301365089), ColorType.Theme, 1, 0.0);
		// This HeaderRow follows the medium variants. First argument 0 gets theme value 0 instead
		// of 1, and Pattern is set to Solid before the calls with first arguments 1 and 2 take
		// theme value 1.
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 1, 0.0);
		style.chyq(2, ColorType.Theme, 1, 0.0);
		// This block makes only five calls; unlike the light accent methods, it has no call with
		// first argument 8.
		style = new Style(c);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 1, 0.0);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 1, 0.0);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 1, 0.0);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 1, 0.0);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 1, 0.0);
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301954228));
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
	/// Medium variant for theme value 4. The stripe, column and total-row styles follow the light
	/// pattern. The header row, however, gets a solid pattern at the accent value with factor 0.0,
	/// and the whole-table calls use factor 0.39997….
	/// </summary>
	internal static TableStyle CreateAccent1MediumTableStyle(WorksheetCollection c)
	{
		Style style = null;
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 4, 0.79998168889431442);
		style.chyq(2, ColorType.Theme, 4, 0.79998168889431442);
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 4, 0.79998168889431442);
		style.chyq(2, ColorType.Theme, 4, 0.79998168889431442);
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
		style.chyq(5, StringTable.xjd(-301365089), ColorType.Theme, 4, 0.0);
		// Header row: first argument 0 gets theme value 0 at factor 0.0. With Pattern set to Solid
		// first, the calls with first arguments 1 and 2 take accent value 4, also at factor 0.0.
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 4, 0.0);
		style.chyq(2, ColorType.Theme, 4, 0.0);
		// Whole table: five calls without first argument 8, each at accent value 4 with factor
		// 0.39997…. This is positive but smaller than the stripes' 0.79998….
		style = new Style(c);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 4, 0.39997558519241921);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 4, 0.39997558519241921);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 4, 0.39997558519241921);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 4, 0.39997558519241921);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 4, 0.39997558519241921);
		// The name key differs from every light method, so the medium styles are looked up
		// separately from the light ones.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301954892));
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
	/// Medium variant for theme value 5, with the same block structure as the Accent1 medium
	/// method.
	/// </summary>
	internal static TableStyle CreateAccent2MediumTableStyle(WorksheetCollection c)
	{
		Style style = null;
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 5, 0.79998168889431442);
		style.chyq(2, ColorType.Theme, 5, 0.79998168889431442);
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 5, 0.79998168889431442);
		style.chyq(2, ColorType.Theme, 5, 0.79998168889431442);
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
		style.chyq(5, StringTable.xjd(-301365089), ColorType.Theme, 5, 0.0);
		// The header again sets Pattern before its two fill calls, which take value 5 at factor
		// 0.0.
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 5, 0.0);
		style.chyq(2, ColorType.Theme, 5, 0.0);
		// Here the five whole-table calls pair value 5 with factor 0.39997….
		style = new Style(c);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.39997558519241921);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.39997558519241921);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.39997558519241921);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.39997558519241921);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 5, 0.39997558519241921);
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301954916));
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
	/// Medium variant for theme value 6. It shares the accent value with the Accent3 light method
	/// but differs in the header-row and whole-table blocks.
	/// </summary>
	internal static TableStyle CreateAccent3MediumTableStyle(WorksheetCollection c)
	{
		Style style = null;
		Style[] array = new Style[7];
		int num = 0;
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 6, 0.79998168889431442);
		style.chyq(2, ColorType.Theme, 6, 0.79998168889431442);
		style = new Style(c);
		array[num++] = style;
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 6, 0.79998168889431442);
		style.chyq(2, ColorType.Theme, 6, 0.79998168889431442);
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
		style.chyq(5, StringTable.xjd(-301365089), ColorType.Theme, 6, 0.0);
		// This header block is the main difference from the light method with the same value 6: it
		// adds Pattern Solid and the two calls with first arguments 1 and 2.
		style = new Style(c);
		array[num++] = style;
		style.Font.IsBold = true;
		style.chyq(0, ColorType.Theme, 0, 0.0);
		style.Pattern = BackgroundType.Solid;
		style.chyq(1, ColorType.Theme, 6, 0.0);
		style.chyq(2, ColorType.Theme, 6, 0.0);
		style = new Style(c);
		array[num++] = style;
		style.chyq(0, ColorType.Theme, 1, 0.0);
		style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.39997558519241921);
		style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.39997558519241921);
		style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.39997558519241921);
		style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.39997558519241921);
		style.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.39997558519241921);
		// This uses a different StringTable key from the Accent3 light method, even though both
		// use theme value 6.
		TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.xjd(-301954940));
		// This uses the same reversed mapping as every method here, from array[6] to WholeTable
		// through array[0] to FirstColumnStripe.
		tableStyle.cigk(TableStyleElementType.WholeTable, 1, array[6]);
		tableStyle.cigk(TableStyleElementType.HeaderRow, 1, array[5]);
		tableStyle.cigk(TableStyleElementType.TotalRow, 1, array[4]);
		tableStyle.cigk(TableStyleElementType.FirstColumn, 1, array[3]);
		tableStyle.cigk(TableStyleElementType.LastColumn, 1, array[2]);
		tableStyle.cigk(TableStyleElementType.FirstRowStripe, 1, array[1]);
		tableStyle.cigk(TableStyleElementType.FirstColumnStripe, 1, array[0]);
		return tableStyle;
	}
}
