/*
 * Builds ready-made table styles in code: each static method fills an 11-slot array with freshly
 * constructed Style objects, one per dashed block. It then creates a TableStyle over the
 * workbook's TableStyles collection, under a name fetched from StringTable. Each array entry is
 * handed to cigk together with a TableStyleElementType. The four accent methods share one layout
 * and differ only in the theme index passed to chyq (6, 7, 8 or 9) and in the name key. The
 * neutral method uses theme indexes 0 and 1 and registers a different set of elements. No state is
 * kept between calls, so each call returns a new TableStyle built from new Style objects.
 */
using Aspose.Cells;

namespace Aspose.Cells.Tables
{
	/// <summary>
	/// Table Styles.
	/// </summary>
	internal sealed class TableStyleFactory2
	{
		/// <summary>
		/// Builds the accent table style that uses theme index 6 throughout. The dashed block
		/// labels are not array positions: styles land in iic in build order, so block 2 becomes
		/// iic[0] and block 29 becomes iic[10], and the registration at the end reads the array
		/// backwards.
		/// </summary>
		internal static TableStyle CreateAccent3Style(WorksheetCollection c)
		{
			Style li = null;
			// The array length must match the number of blocks below, 11 here. Adding a block
			// without growing it makes iic[o++] throw IndexOutOfRangeException, and removing one
			// leaves a null slot that is still handed to cigk.
			Style[] iic = new Style[11];
			// Write cursor into iic; each block ends with iic[o++] = li, so after the last block o
			// is 11.
			int o = 0;
			//--------------2----------------
			li = new Style(c);
			// Each block starts from a new Style bound to the same WorksheetCollection, so no two
			// elements are given the same Style instance even where their settings are identical,
			// as in blocks 2 and 3. chyq is called in two shapes, with a StringTable value before
			// the ColorType and without it; in this file the first shape leads with 0, 3, 4, 5, 7
			// or 8 and the second with 0, 1 or 2.
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 6, 0d);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 6, 0d);
			iic[o++] = li;
			//--------------3----------------
			li = new Style(c);
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 6, 0d);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 6, 0d);
			iic[o++] = li;
			//--------------8----------------
			li = new Style(c);
			// Blocks 8 and 10 carry the same settings, as do blocks 9 and 11. They end up in
			// iic[2]/iic[4] and iic[3]/iic[5], so they go to SecondRowSubheading/SecondSubtotalRow
			// and FirstRowSubheading/FirstSubtotalRow.
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 6, 0d);
			iic[o++] = li;
			//--------------9----------------
			li = new Style(c);
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 1, 0d);
			iic[o++] = li;
			//--------------10----------------
			li = new Style(c);
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 6, 0d);
			iic[o++] = li;
			//--------------11----------------
			li = new Style(c);
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 1, 0d);
			iic[o++] = li;
			//--------------20----------------
			li = new Style(c);
			// Block 20 becomes iic[6], the FirstColumnStripe style. Pattern is set to Solid before
			// the chyq calls led by 1 and 2; those calls pass 0.7999816888943144 as the last
			// argument while the string-keyed calls pass 0.5999938962981048.
			li.Pattern = BackgroundType.Solid;
			li.chyq(1, ColorType.Theme, 6, 0.7999816888943144);
			li.chyq(2, ColorType.Theme, 6, 0.7999816888943144);
			li.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.5999938962981048);
			li.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.5999938962981048);
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.5999938962981048);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.5999938962981048);
			// This block is the only one in the method that leads a call with 8; a call led by 7
			// appears only here and in block 29.
			li.chyq(8, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.5999938962981048);
			li.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.5999938962981048);
			iic[o++] = li;
			//--------------21----------------
			li = new Style(c);
			// Block 21 becomes iic[7], the FirstRowStripe style; it repeats block 20's calls led
			// by 1, 2, 5 and 0 but not those led by 3, 4, 8 and 7.
			li.Pattern = BackgroundType.Solid;
			li.chyq(1, ColorType.Theme, 6, 0.7999816888943144);
			li.chyq(2, ColorType.Theme, 6, 0.7999816888943144);
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.5999938962981048);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.5999938962981048);
			iic[o++] = li;
			//--------------25----------------
			li = new Style(c);
			// Block 25 becomes iic[8], the GrandTotalRow style. Its calls led by 1 and 2 use theme
			// index 0 instead of 6, and it calls chyq with a leading 0 twice, once in each shape.
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 1, 0d);
			li.Pattern = BackgroundType.Solid;
			li.chyq(1, ColorType.Theme, 0, 0d);
			li.chyq(2, ColorType.Theme, 0, 0d);
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 6, 0d);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 6, 0d);
			iic[o++] = li;
			//--------------28----------------
			li = new Style(c);
			// Block 28 becomes iic[9], the HeaderRow style; it matches block 25 without the
			// Pattern setting and without the two theme-0 calls.
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 1, 0d);
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 6, 0d);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 6, 0d);
			iic[o++] = li;
			//--------------29----------------
			li = new Style(c);
			// Block 29 is the last one built, so it becomes iic[10], the WholeTable style.
			li.chyq(0, ColorType.Theme, 1, 0d);
			li.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.7999816888943144);
			iic[o++] = li;

			//--------------22&33----------------
			TableStyle lierr = new TableStyle(c.TableStyles, StringTable.xjd(-301186197));

			// Elements are registered from iic[10] down to iic[0], so WholeTable receives the last
			// block built and PageFieldValues the first. Reordering the blocks above changes which
			// element gets which style unless these indexes move with them. The middle argument is
			// 1 in every cigk call in this file. A null collection fails at the latest when the
			// constructor above reads c.TableStyles.
			lierr.cigk(TableStyleElementType.WholeTable, 1, iic[10]);
			lierr.cigk(TableStyleElementType.HeaderRow, 1, iic[9]);
			lierr.cigk(TableStyleElementType.GrandTotalRow, 1, iic[8]);
            lierr.cigk(TableStyleElementType.FirstRowStripe, 1, iic[7]);
            lierr.cigk(TableStyleElementType.FirstColumnStripe, 1, iic[6]);
            lierr.cigk(TableStyleElementType.FirstSubtotalRow, 1, iic[5]);
            lierr.cigk(TableStyleElementType.SecondSubtotalRow, 1, iic[4]);
            lierr.cigk(TableStyleElementType.FirstRowSubheading, 1, iic[3]);
            lierr.cigk(TableStyleElementType.SecondRowSubheading, 1, iic[2]);
			lierr.cigk(TableStyleElementType.PageFieldLabels, 1, iic[1]);
			lierr.cigk(TableStyleElementType.PageFieldValues, 1, iic[0]);

			return lierr;
		}
		/// <summary>
		/// Same layout as CreateAccent3Style, with theme index 7 in place of 6 and its own name
		/// key. The accent methods are separate copies, so a change to one block affects only the
		/// method it is made in.
		/// </summary>
		internal static TableStyle CreateAccent4Style2(WorksheetCollection c)
		{
			Style li = null;
			Style[] iic = new Style[11];
			int o = 0;
			//--------------2----------------
			li = new Style(c);
			// Block 2 is built first, lands in iic[0] and goes to PageFieldValues; block 3, with
			// identical settings, lands in iic[1] and goes to PageFieldLabels.
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 7, 0d);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 7, 0d);
			iic[o++] = li;
			//--------------3----------------
			li = new Style(c);
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 7, 0d);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 7, 0d);
			iic[o++] = li;
			//--------------8----------------
			li = new Style(c);
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 7, 0d);
			iic[o++] = li;
			//--------------9----------------
			li = new Style(c);
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 1, 0d);
			iic[o++] = li;
			//--------------10----------------
			li = new Style(c);
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 7, 0d);
			iic[o++] = li;
			//--------------11----------------
			li = new Style(c);
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 1, 0d);
			iic[o++] = li;
			//--------------20----------------
			li = new Style(c);
			li.Pattern = BackgroundType.Solid;
			// Block 20 again pairs the Solid pattern with 0.7999816888943144 on the calls led by 1
			// and 2, and with 0.5999938962981048 on the six string-keyed calls.
			li.chyq(1, ColorType.Theme, 7, 0.7999816888943144);
			li.chyq(2, ColorType.Theme, 7, 0.7999816888943144);
			li.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.5999938962981048);
			li.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.5999938962981048);
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.5999938962981048);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.5999938962981048);
			li.chyq(8, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.5999938962981048);
			li.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.5999938962981048);
			iic[o++] = li;
			//--------------21----------------
			li = new Style(c);
			li.Pattern = BackgroundType.Solid;
			li.chyq(1, ColorType.Theme, 7, 0.7999816888943144);
			li.chyq(2, ColorType.Theme, 7, 0.7999816888943144);
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.5999938962981048);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.5999938962981048);
			iic[o++] = li;
			//--------------25----------------
			li = new Style(c);
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 1, 0d);
			li.Pattern = BackgroundType.Solid;
			li.chyq(1, ColorType.Theme, 0, 0d);
			li.chyq(2, ColorType.Theme, 0, 0d);
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 7, 0d);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 7, 0d);
			iic[o++] = li;
			//--------------28----------------
			li = new Style(c);
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 1, 0d);
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 7, 0d);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 7, 0d);
			iic[o++] = li;
			//--------------29----------------
			li = new Style(c);
			li.chyq(0, ColorType.Theme, 1, 0d);
			li.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 7, 0.7999816888943144);
			iic[o++] = li;
			//--------------22&33----------------
			TableStyle lierr = new TableStyle(c.TableStyles, StringTable.xjd(-301186212));
			lierr.cigk(TableStyleElementType.WholeTable, 1, iic[10]);
			lierr.cigk(TableStyleElementType.HeaderRow, 1, iic[9]);
			lierr.cigk(TableStyleElementType.GrandTotalRow, 1, iic[8]);
			lierr.cigk(TableStyleElementType.FirstRowStripe, 1, iic[7]);
			lierr.cigk(TableStyleElementType.FirstColumnStripe, 1, iic[6]);
			lierr.cigk(TableStyleElementType.FirstSubtotalRow, 1, iic[5]);
			lierr.cigk(TableStyleElementType.SecondSubtotalRow, 1, iic[4]);
			lierr.cigk(TableStyleElementType.FirstRowSubheading, 1, iic[3]);
			lierr.cigk(TableStyleElementType.SecondRowSubheading, 1, iic[2]);
			lierr.cigk(TableStyleElementType.PageFieldLabels, 1, iic[1]);
			lierr.cigk(TableStyleElementType.PageFieldValues, 1, iic[0]);
			return lierr;
		}
		/// <summary>
		/// Same layout as CreateAccent3Style, with theme index 8 in place of 6 and its own name
		/// key.
		/// </summary>
		internal static TableStyle CreateAccent5Style2(WorksheetCollection c)
		{
			Style li = null;
			Style[] iic = new Style[11];
			int o = 0;
			//--------------2----------------
			li = new Style(c);
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 8, 0d);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 8, 0d);
			iic[o++] = li;
			//--------------3----------------
			li = new Style(c);
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 8, 0d);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 8, 0d);
			iic[o++] = li;
			//--------------8----------------
			li = new Style(c);
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 8, 0d);
			iic[o++] = li;
			//--------------9----------------
			li = new Style(c);
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 1, 0d);
			iic[o++] = li;
			//--------------10----------------
			li = new Style(c);
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 8, 0d);
			iic[o++] = li;
			//--------------11----------------
			li = new Style(c);
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 1, 0d);
			iic[o++] = li;
			//--------------20----------------
			li = new Style(c);
			li.Pattern = BackgroundType.Solid;
			// Only the theme index, 8, separates this FirstColumnStripe block from block 20 in the
			// other accent methods.
			li.chyq(1, ColorType.Theme, 8, 0.7999816888943144);
			li.chyq(2, ColorType.Theme, 8, 0.7999816888943144);
			li.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.5999938962981048);
			li.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.5999938962981048);
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.5999938962981048);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.5999938962981048);
			li.chyq(8, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.5999938962981048);
			li.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.5999938962981048);
			iic[o++] = li;
			//--------------21----------------
			li = new Style(c);
			li.Pattern = BackgroundType.Solid;
			li.chyq(1, ColorType.Theme, 8, 0.7999816888943144);
			li.chyq(2, ColorType.Theme, 8, 0.7999816888943144);
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.5999938962981048);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.5999938962981048);
			iic[o++] = li;
			//--------------25----------------
			li = new Style(c);
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 1, 0d);
			li.Pattern = BackgroundType.Solid;
			li.chyq(1, ColorType.Theme, 0, 0d);
			li.chyq(2, ColorType.Theme, 0, 0d);
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 8, 0d);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 8, 0d);
			iic[o++] = li;
			//--------------28----------------
			li = new Style(c);
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 1, 0d);
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 8, 0d);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 8, 0d);
			iic[o++] = li;
			//--------------29----------------
			li = new Style(c);
			li.chyq(0, ColorType.Theme, 1, 0d);
			li.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 8, 0.7999816888943144);
			iic[o++] = li;

			//--------------22&33----------------
			TableStyle lierr = new TableStyle(c.TableStyles, StringTable.xjd(-301186235));
			// WholeTable again takes iic[10], the block built last, and PageFieldValues takes
			// iic[0].
			lierr.cigk(TableStyleElementType.WholeTable, 1, iic[10]);
			lierr.cigk(TableStyleElementType.HeaderRow, 1, iic[9]);
			lierr.cigk(TableStyleElementType.GrandTotalRow, 1, iic[8]);
			lierr.cigk(TableStyleElementType.FirstRowStripe, 1, iic[7]);
			lierr.cigk(TableStyleElementType.FirstColumnStripe, 1, iic[6]);
			lierr.cigk(TableStyleElementType.FirstSubtotalRow, 1, iic[5]);
			lierr.cigk(TableStyleElementType.SecondSubtotalRow, 1, iic[4]);
			lierr.cigk(TableStyleElementType.FirstRowSubheading, 1, iic[3]);
			lierr.cigk(TableStyleElementType.SecondRowSubheading, 1, iic[2]);
			lierr.cigk(TableStyleElementType.PageFieldLabels, 1, iic[1]);
			lierr.cigk(TableStyleElementType.PageFieldValues, 1, iic[0]);

			return lierr;
		}
		/// <summary>
		/// Same layout as CreateAccent3Style, with theme index 9 in place of 6 and its own name
		/// key.
		/// </summary>
		internal static TableStyle CreateAccent6Style2(WorksheetCollection c)
		{
			Style li = null;
			Style[] iic = new Style[11];
			int o = 0;
			//--------------2----------------
			li = new Style(c);
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 9, 0d);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 9, 0d);
			iic[o++] = li;
			//--------------3----------------
			li = new Style(c);
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 9, 0d);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 9, 0d);
			iic[o++] = li;
			//--------------8----------------
			li = new Style(c);
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 9, 0d);
			iic[o++] = li;
			//--------------9----------------
			li = new Style(c);
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 1, 0d);
			iic[o++] = li;
			//--------------10----------------
			li = new Style(c);
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 9, 0d);
			iic[o++] = li;
			//--------------11----------------
			li = new Style(c);
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 1, 0d);
			iic[o++] = li;
			//--------------20----------------
			li = new Style(c);
			li.Pattern = BackgroundType.Solid;
			li.chyq(1, ColorType.Theme, 9, 0.7999816888943144);
			li.chyq(2, ColorType.Theme, 9, 0.7999816888943144);
			li.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.5999938962981048);
			li.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.5999938962981048);
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.5999938962981048);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.5999938962981048);
			li.chyq(8, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.5999938962981048);
			li.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.5999938962981048);
			iic[o++] = li;
			//--------------21----------------
			li = new Style(c);
			li.Pattern = BackgroundType.Solid;
			li.chyq(1, ColorType.Theme, 9, 0.7999816888943144);
			li.chyq(2, ColorType.Theme, 9, 0.7999816888943144);
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.5999938962981048);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.5999938962981048);
			iic[o++] = li;
			//--------------25----------------
			li = new Style(c);
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 1, 0d);
			li.Pattern = BackgroundType.Solid;
			li.chyq(1, ColorType.Theme, 0, 0d);
			li.chyq(2, ColorType.Theme, 0, 0d);
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 9, 0d);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 9, 0d);
			iic[o++] = li;
			//--------------28----------------
			li = new Style(c);
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 1, 0d);
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 9, 0d);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 9, 0d);
			iic[o++] = li;
			//--------------29----------------
			li = new Style(c);
			// This WholeTable block uses theme index 1 for the call led by 0 and theme index 9 for
			// the string-keyed call led by 7.
			li.chyq(0, ColorType.Theme, 1, 0d);
			li.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.7999816888943144);
			iic[o++] = li;

			//--------------22&33----------------
			TableStyle lierr = new TableStyle(c.TableStyles, StringTable.xjd(-301186898));
			lierr.cigk(TableStyleElementType.WholeTable, 1, iic[10]);
			lierr.cigk(TableStyleElementType.HeaderRow, 1, iic[9]);
			lierr.cigk(TableStyleElementType.GrandTotalRow, 1, iic[8]);
			lierr.cigk(TableStyleElementType.FirstRowStripe, 1, iic[7]);
			lierr.cigk(TableStyleElementType.FirstColumnStripe, 1, iic[6]);
			lierr.cigk(TableStyleElementType.FirstSubtotalRow, 1, iic[5]);
			lierr.cigk(TableStyleElementType.SecondSubtotalRow, 1, iic[4]);
			lierr.cigk(TableStyleElementType.FirstRowSubheading, 1, iic[3]);
			lierr.cigk(TableStyleElementType.SecondRowSubheading, 1, iic[2]);
			lierr.cigk(TableStyleElementType.PageFieldLabels, 1, iic[1]);
			lierr.cigk(TableStyleElementType.PageFieldValues, 1, iic[0]);

			return lierr;
		}
		/// <summary>
		/// Builds a table style from theme indexes 0 and 1 only, with bold settings and several
		/// negative last arguments to chyq. It registers a different set of eleven elements than
		/// the accent methods: FirstColumn and SecondColumnSubheading take the place of
		/// PageFieldLabels and PageFieldValues, and the stripe and subtotal entries move to other
		/// array positions.
		/// </summary>
		internal static TableStyle CreateNeutralStyle2(WorksheetCollection c)
		{
			Style li = null;
			Style[] iic = new Style[11];
			int o = 0;
			//--------------2----------------
			li = new Style(c);
			// Block 2 becomes iic[0] and goes to SecondRowSubheading; block 5 has the same two
			// settings and goes to SecondSubtotalRow via iic[3].
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 1, 0d);
			iic[o++] = li;
			//--------------3----------------
			li = new Style(c);
			// Block 3 becomes iic[1], the FirstRowSubheading style. Its calls led by 1 and 2 pass
			// theme index 0 with -0.1499984740745262, and its string-keyed call led by 0 passes
			// theme index 0 with 0.
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 1, 0d);
			li.Pattern = BackgroundType.Solid;
			li.chyq(1, ColorType.Theme, 0, -0.1499984740745262);
			li.chyq(2, ColorType.Theme, 0, -0.1499984740745262);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 0, 0d);
			iic[o++] = li;
			//--------------4----------------
			li = new Style(c);
			// Block 4 becomes iic[2], the SecondColumnSubheading style, and makes a single chyq
			// call.
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.3499862666707358);
			iic[o++] = li;
			//--------------5----------------
			li = new Style(c);
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 1, 0d);
			iic[o++] = li;
			//--------------6----------------
			li = new Style(c);
			// Block 6 becomes iic[4], the FirstSubtotalRow style. It starts with block 3's bold,
			// pattern and 1/2 settings, but its string-keyed calls are led by 5 and 0 and pass
			// -0.3499862666707358.
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 1, 0d);
			li.Pattern = BackgroundType.Solid;
			li.chyq(1, ColorType.Theme, 0, -0.1499984740745262);
			li.chyq(2, ColorType.Theme, 0, -0.1499984740745262);
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.3499862666707358);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.3499862666707358);
			iic[o++] = li;
			//--------------7----------------
			li = new Style(c);
			// Blocks 7 and 8 differ only in the last argument, -0.4499954222235786 against
			// -0.3499862666707358; they become iic[5], FirstColumnStripe, and iic[6],
			// FirstRowStripe.
			li.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.4499954222235786);
			li.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.4499954222235786);
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.4499954222235786);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.4499954222235786);
			iic[o++] = li;
			//--------------8----------------
			li = new Style(c);
			li.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.3499862666707358);
			li.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.3499862666707358);
			li.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.3499862666707358);
			li.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.3499862666707358);
			
			iic[o++] = li;
			//--------------9----------------
			li = new Style(c);
			// Block 9 becomes iic[7], the FirstColumn style; its single call uses theme index 1
			// with 0.499984740745262.
			li.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 1, 0.499984740745262);
			iic[o++] = li;
			//--------------10----------------
			li = new Style(c);
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 1, 0d);
			// Blocks 10 and 11 use a second StringTable key for their calls led by 3, 4, 5 and 0.
			// Block 10 becomes iic[8], the GrandTotalRow style.
			li.chyq(3, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
			li.chyq(4, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
			li.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
			li.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
			iic[o++] = li;
			//--------------11----------------
			li = new Style(c);
			li.Font.IsBold = true;
			li.chyq(0, ColorType.Theme, 1, 0d);
			li.chyq(3, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
			li.chyq(4, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
			li.chyq(5, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);
			li.chyq(0, StringTable.xjd(-301361020), ColorType.Theme, 1, 0.499984740745262);

			// This call, led by 7 and using the first key, is the only difference between block 11
			// (iic[9], HeaderRow) and block 10.
			li.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 0, 0d);

			iic[o++] = li;
			//--------------20----------------
			li = new Style(c);
			// Block 20 is the last one built and becomes iic[10], the WholeTable style.
			li.chyq(0, ColorType.Theme, 1, 0d);
			li.chyq(7, StringTable.xjd(-301361009), ColorType.Theme, 0, -0.1499984740745262);
			iic[o++] = li;

			//--------------22&33----------------
			TableStyle lierr = new TableStyle(c.TableStyles, StringTable.xjd(-301186921));
			// Registration again runs from iic[10] down to iic[0]. Eleven elements are registered,
			// and neither PageFieldLabels nor PageFieldValues is among them.
			lierr.cigk(TableStyleElementType.WholeTable, 1, iic[10]);
			lierr.cigk(TableStyleElementType.HeaderRow, 1, iic[9]);
			lierr.cigk(TableStyleElementType.GrandTotalRow, 1, iic[8]);
			lierr.cigk(TableStyleElementType.FirstColumn, 1, iic[7]);
			lierr.cigk(TableStyleElementType.FirstRowStripe, 1, iic[6]);
			lierr.cigk(TableStyleElementType.FirstColumnStripe, 1, iic[5]);
			lierr.cigk(TableStyleElementType.FirstSubtotalRow, 1, iic[4]);
			lierr.cigk(TableStyleElementType.SecondSubtotalRow, 1, iic[3]);
			lierr.cigk(TableStyleElementType.SecondColumnSubheading, 1, iic[2]);
			lierr.cigk(TableStyleElementType.FirstRowSubheading, 1, iic[1]);
			lierr.cigk(TableStyleElementType.SecondRowSubheading, 1, iic[0]);

			return lierr;
		}
	}
}
