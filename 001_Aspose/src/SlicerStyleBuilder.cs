/*
 * Turns a slicer shape into drawing inputs: shape size, padding, the whole-table and header
 * styles, item size and spacing, and a list of entries that each pair a cache item's value with
 * its style. The constructor does all the work through ApplySlicerLayout, so every field is set
 * once construction returns.
 */
using System.Collections;
using System.Text;

using Aspose.Cells;
using Aspose.Cells.Slicers;
using Aspose.Cells.Drawing;
using Aspose.Cells.Tables;

internal sealed class SlicerStyleBuilder
{
	internal Style TableStyle;

	internal float ShapeWidth;

	internal float ShapeHeight;

	internal float ItemPadding;

	internal ArrayList Items = new ArrayList();

	internal string Caption;

	internal Style HeaderStyle;

	internal float ItemWidth;

	internal float ItemHeight;

	internal float ColumnSpacing;

	internal int ColumnCount;

	internal SlicerStyleBuilder(SlicerShape c)
	{
		this.ApplySlicerLayout(c);
	}

	/// <summary>
	/// Used when the slicer has no whole-table style: a white background plus theme colours on
	/// several colour slots.
	/// </summary>
	private Style CreateDefaultStyle(WorksheetCollection c)
	{
		Style style = new Style(c);
		style.SetColor(0, ColorType.Theme, 1, 0.0);
		style.BackgroundColor = System.Drawing.Color.White;
		style.SetColor(3, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.0);
		style.SetColor(4, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.0);
		style.SetColor(5, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.0);
		style.SetColor(0, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.0);
		return style;
	}

	internal void ApplySlicerLayout(SlicerShape c)
	{
		Slicer slicer = c.GetSlicer();
		this.ShapeWidth = (float)c.Width;
		this.ShapeHeight = (float)c.Height;
		this.ItemPadding = (float)slicer.GetItemPadding();
		TableStyleWrapper styles = slicer.GetStyleWrapper();
		this.TableStyle = styles[TableStyleElementType.WholeTable];
		if (this.TableStyle == null)
		{
			this.TableStyle = CreateDefaultStyle(slicer.Worksheet.Worksheets);
		}
		if (slicer.HasCaption)
		{
			this.Caption = slicer.Caption;
			this.HeaderStyle = styles[TableStyleElementType.HeaderRow];
			if (this.HeaderStyle == null)
			{
				// A missing header style falls back to a plain new Style, not to
				// CreateDefaultStyle.
				this.HeaderStyle = new Style(slicer.Worksheet.Worksheets);
			}
		}
		StyleEntry3 entry;
		SlicerCacheItem slicerCacheItem;
		int i;
		SlicerCacheItemCollection slicerCacheItemCollection;
		bool value;
		bool b;
		// Example: inner width 200, padding 5, 3 columns and spacing 10 give 200-10-20 = 170, so
		// each item is about 56.67 wide.
		double num = slicer.InnerShape.Width - (double)slicer.GetItemPadding() * 2.0 - (double)((slicer.NumberOfColumns - 1) * slicer.GetColumnSpacing());
		this.ItemWidth = (float)num / (float)slicer.NumberOfColumns;
		this.ItemHeight = (float)slicer.RowHeightPixel;
		this.ColumnCount = slicer.NumberOfColumns;
		// With one column, ColumnSpacing keeps its default of 0.
		if (slicer.NumberOfColumns > 1)
		{
			this.ColumnSpacing = (float)slicer.GetColumnSpacing();
		}
		// Without cache data, Items stays empty, but sizes and styles are already set.
		if (slicer.CacheData == null)
		{
			return;
		}
		slicerCacheItemCollection = slicer.CacheData.GetItems();
		if (slicerCacheItemCollection != null)
		{
			int count = slicerCacheItemCollection.Count;
			slicerCacheItem = null;
			b = false;
			// When ShowAllItems and ShowMissing are both set, items without data are listed too;
			// otherwise only items with data are.
			if (slicer.ShowAllItems && slicer.ShowMissing)
			{
				b = true;
			}
			for (i = 0; i < count; i = i + 1)
			{
				slicerCacheItem = slicerCacheItemCollection[i];
				entry = new StyleEntry3();
				entry.Name = slicerCacheItem.Value;
				value = slicerCacheItem.HasData();
				if (value || b)
				{
					if (slicerCacheItem.Selected)
					{
						// The style comes from the selected-or-not and with-or-without-data
						// combination, with a plain new Style when that element has none.
						entry.Style = (value ? styles.GetStyleFor(TableStyleElement2.SelectedItemWithData) : styles.GetStyleFor(TableStyleElement2.SelectedItemWithNoData));
					}
					else
					{
						entry.Style = (value ? styles.GetStyleFor(TableStyleElement2.UnselectedItemWithData) : styles.GetStyleFor(TableStyleElement2.UnselectedItemWithNoData));
					}
					if (entry.Style == null)
					{
						entry.Style = new Style(slicer.Worksheet.Worksheets);
					}
					Items.Add(entry);
				}
			}
		}
	}
}
