/*
 * Serializes one slicer cache into a slicerCacheDefinition XML document. Write declares the
 * namespaces and name attributes and lists the connected pivot tables. It writes the data section
 * only for caches that are not sourced from a table, and adds an extLst when the cache comes from
 * a table or has a non-null hidden-items list. The data section holds a tabular block, an OLAP
 * block, or both, built from the cache's items, levels, ranges and selections.
 * WriteSlicerSortDataAttrs is shared by the tabular and table extension elements and leaves out
 * attributes whose values match the ones it skips.
 */
using System;
using System.Collections.Generic;
using Aspose.Cells;
using Aspose.Cells.Slicers;
using System.Text;
using System.Data;

using Aspose.Cells.Xml;
namespace Aspose.Cells.OpenXML
{ 
	internal class ExpSlicerCache : EntryWriter
	{
		private SlicerCache slicerCache;
		
	internal ExpSlicerCache(SlicerCache cache)
		{
			this.slicerCache = cache;
			
		}
		
		internal override void Write(XmlTextWriter writer)
		{           
			// Passing true makes the XML declaration carry standalone="yes".
			writer.WriteStartDocument( true );
            
			writer.WriteStartElement( "slicerCacheDefinition" );
				
			this.WriteSlicerCacheAttributes(writer);

			this.WritePivotTables(writer);

			// Table-sourced caches get no data element; their table and column are written in the
			// extLst instead.
			if (!this.slicerCache.isListObjectSource)
			{
				this.WriteData(writer);
			}

			// A non-null hidden-items list triggers the extension even when it is empty, in which
			// case an element without count or children is written.
			if (this.slicerCache.isListObjectSource || this.slicerCache._hiddenItems != null)
			{
				this.WriteExtLst(writer);
			}
			writer.WriteEndElement();

			writer.WriteEndDocument();

			writer.Flush();
		}

		private void WriteExtLst(XmlTextWriter writer)
		{
			writer.WriteStartElement("extLst");
			// The table extension requires both ids to be set; -1 in either one means that
			// extension is skipped.
			if (this.slicerCache.isListObjectSource && this.slicerCache.tableId != -1 && this.slicerCache.tableColumnIndex != -1)
			{
				writer.WriteStartElement("x:ext");
				writer.WriteAttributeString("uri", "{2F2917AC-EB37-4324-AD4E-5DD8C200BD13}");
				writer.WriteAttributeString("xmlns:x15", Ecma376SchemasConst.Main201011);
				writer.WriteStartElement("x15:tableSlicerCache");
				writer.WriteAttributeString("tableId", OpenXMLUtil.CvtToString(this.slicerCache.tableId));
				writer.WriteAttributeString("column", OpenXMLUtil.CvtToString(this.slicerCache.tableColumnIndex));
				// This call must run before the element is closed, because it adds attributes to
				// the open tableSlicerCache start tag.
				WriteSlicerSortDataAttrs(writer);
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			if (this.slicerCache._hiddenItems != null)
			{
				writer.WriteStartElement("x:ext");
				writer.WriteAttributeString("uri", "{470722E0-AACD-4C17-9CDC-17EF765DBC7E}");
				writer.WriteAttributeString("xmlns:x15", Ecma376SchemasConst.Main201011);
				writer.WriteStartElement("x15:slicerCacheHideItemsWithNoData");
				// An empty list produces a bare slicerCacheHideItemsWithNoData element; otherwise
				// count matches the number of level-name children that follow.
				if (this.slicerCache._hiddenItems.Count > 0)
				{
					writer.WriteAttributeString("count", Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(this.slicerCache._hiddenItems.Count));
					foreach (HiddenSlicerCacheLevelData hiddenSlicerCacheLevelData in this.slicerCache._hiddenItems)
					{
						writer.WriteStartElement("x15:slicerCacheOlapLevelName");
						writer.WriteAttributeString("uniqueName", hiddenSlicerCacheLevelData.UniqueName);
						writer.WriteAttributeString("count", Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(hiddenSlicerCacheLevelData.ItemCount));
						writer.WriteEndElement();
					}
				}
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		private void WritePivotTables(XmlTextWriter writer)
		{
			// No pivotTables element is written when no pivot tables are connected.
			int count = this.slicerCache.SlicerCachePivotTables.Count;
			if (count > 0)
			{
                writer.WriteStartElement("pivotTables");
				for (int i = 0; i < count; i++)
				{
					writer.WriteStartElement("pivotTable");
					writer.WriteAttributeString("tabId", OpenXMLUtil.CvtToString(this.slicerCache.SlicerCachePivotTables[i].TabId));
					writer.WriteAttributeString("name", this.GetString(this.slicerCache.SlicerCachePivotTables[i].Name));
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
		}

		private void WriteData(XmlTextWriter writer)
		{
			// The data element is opened only when at least one of the tabular or OLAP blocks will
			// go inside it, and both blocks can appear together.
			if (this.slicerCache.List || (this.slicerCache.OlapData != null && this.slicerCache.IsOLAP))
			{
				writer.WriteStartElement("data");
				if (this.slicerCache.List)
				{
					writer.WriteStartElement("tabular");
					writer.WriteAttributeString("pivotCacheId", Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(this.slicerCache.pivotCacheX14Id));
					// Sort and filter attributes go on the tabular start tag, so this call has to
					// come before the items element.
					WriteSlicerSortDataAttrs(writer);
                    SlicerCacheItemCollection items = this.slicerCache.SlicerCacheItems;
                    int count = items.Count;
                    if (count > 0)
                    {
	                    writer.WriteStartElement("items");
						writer.WriteAttributeString("count", OpenXMLUtil.CvtToString(count));
						// Each item becomes an i element. For example, a selected item at
						// cache-field index 3 gives x="3" s="1", and nd is added only for items
						// flagged as having no data.
						for (int i = 0; i < count; i++)
						{
							writer.WriteStartElement("i");
							writer.WriteAttributeString("x", OpenXMLUtil.CvtToString(items[i]._IndexInCacheField));
							if (items[i]._IsSelected)
							{
								writer.WriteAttributeString("s", "1");
							}
							if (items[i]._nd)
							{
								writer.WriteAttributeString("nd", "1");
							}
							writer.WriteEndElement();
						}
						writer.WriteEndElement();                                        	
                    }
                    if (this.slicerCache.keepTabularExtLst != null)
                    {
						writer.WriteString(this.slicerCache.keepTabularExtLst);
                    }
                    writer.WriteEndElement();
				}
				if (this.slicerCache.OlapData != null && this.slicerCache.IsOLAP)
				{
					this.WriteOlap(writer, this.slicerCache.OlapData);
				}
				writer.WriteEndElement();
			}
		}

		private void WriteOlap(XmlTextWriter writer, SlicerCacheOlap olapData)
		{
			writer.WriteStartElement("olap");
			// Uses the same pivotCacheX14Id as the tabular block.
			writer.WriteAttributeString("pivotCacheId", Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(this.slicerCache.pivotCacheX14Id));
			writer.WriteStartElement("levels");
			// count is taken from the collection size, so it always agrees with the number of
			// level elements written below.
			writer.WriteAttributeString("count", Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(olapData._levelDatas.Count));
			foreach (SlicerCacheLevelData levelData in olapData._levelDatas)
			{
				this.WriteOlapLevel(writer, levelData);
			}
			writer.WriteEndElement();
			writer.WriteStartElement("selections");
			writer.WriteAttributeString("count", Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(olapData._selections.Count));
			foreach (SlicerCacheSelection selection in olapData._selections)
			{
				this.WriteSelection(writer, selection);
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		private void WriteOlapLevel(XmlTextWriter writer, SlicerCacheLevelData levelData)
		{
			writer.WriteStartElement("level");
			writer.WriteAttributeString("uniqueName", levelData.UniqueName);
			if (!string.IsNullOrEmpty(levelData.Caption))
			{
				writer.WriteAttributeString("sourceCaption", levelData.Caption);
			}
			writer.WriteAttributeString("count", Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(levelData.ItemCount));
			// None omits sortOrder, and every value other than Ascending is written as descending.
			if (levelData.SortOrderType != SlicerCacheItemSortType.None)
			{
				writer.WriteAttributeString("sortOrder", (levelData.SortOrderType == SlicerCacheItemSortType.Ascending) ? "ascending" : "descending");
			}
			// Likewise, None omits crossFilter, and anything other than ShowItemsWithDataAtTop
			// becomes showItemsWithNoData.
			if (levelData.CrossFilterType != SlicerCacheCrossFilterType.None)
			{
				writer.WriteAttributeString("crossFilter", (levelData.CrossFilterType == SlicerCacheCrossFilterType.ShowItemsWithDataAtTop) ? "showItemsWithDataAtTop" : "showItemsWithNoData");
			}
			this.WriteOlapLevelRanges(writer, levelData.Ranges);
			writer.WriteEndElement();
		}

		private void WriteOlapLevelRanges(XmlTextWriter writer, List<SlicerCacheSiRange> ranges)
		{
			// Null or empty ranges produce no ranges element at all.
			if (ranges == null || ranges.Count == 0)
			{
				return;
			}
			writer.WriteStartElement("ranges");
			foreach (SlicerCacheSiRange slicerCacheSiRange in ranges)
			{
				writer.WriteStartElement("range");
				writer.WriteAttributeString("startItem", Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(slicerCacheSiRange.Itemstart));
				foreach (SlicerCacheOlapItem item in slicerCacheSiRange.Items)
				{
					this.WriteSlicerCacheOlapItem(writer, item);
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		private void WriteSlicerCacheOlapItem(XmlTextWriter writer, SlicerCacheOlapItem item)
		{
			writer.WriteStartElement("i");
			writer.WriteAttributeString("n", item.Name);
			// c is written only for a non-empty title, while n is always present.
			if (!string.IsNullOrEmpty(item.Title)) writer.WriteAttributeString("c", item.Title);
			if (item.NoData)
			{
				writer.WriteAttributeString("nd", "1");
			}
			// One p child is written per parent name, in list order.
			foreach (string text in item.Parents)
			{
				writer.WriteStartElement("p");
				writer.WriteAttributeString("n", text);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		private void WriteSelection(XmlTextWriter writer, SlicerCacheSelection selection)
		{
			writer.WriteStartElement("selection");
			writer.WriteAttributeString("n", selection.Name);
			foreach (string text in selection.Parents)
			{
				writer.WriteStartElement("p");
				writer.WriteAttributeString("n", text);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		private void WriteSlicerSortDataAttrs(XmlTextWriter writer)
		{
			// Each attribute below is written only when it differs from ascending, true,
			// showItemsWithDataAtTop and true respectively, so a cache with those settings gets
			// none of them.
			string text = SlicerUtil.SetSlicerCacheItemSortType(this.slicerCache.sortType);
			if (!text.Equals("ascending"))
			{
				writer.WriteAttributeString("sortOrder", text);
			}
			if (!this.slicerCache.customListSort)
			{
				writer.WriteAttributeString("customListSort", "0");
			}
			text = SlicerUtil.SetSlicerCacheCrossFilterType(this.slicerCache._crossFilterType);
			if (!text.Equals("showItemsWithDataAtTop"))
			{
				writer.WriteAttributeString("crossFilter", text);
			}
			if (!this.slicerCache.showAllItems) {
				writer.WriteAttributeString("showMissing", "0");
			}
		}

		
	private bool NullString(string s)
		{
			return string.IsNullOrEmpty(s);
		}
		
		
	/// <summary>
	/// Maps null to an empty string, so name-like attributes are always written with some value.
	/// </summary>
	private string GetString(string s)
		{
			if( NullString(s) )
			{
				return "";
			}
			return s;
		}		
		
		private void WriteSlicerCacheAttributes(XmlTextWriter writer)
		{
			// Uses the same namespace set as the slicers part: Main200909 as the default, x bound
			// to Main2006 and declared ignorable through mc:Ignorable.
			writer.WriteAttributeString("xmlns", Ecma376SchemasConst.Main200909);
			writer.WriteAttributeString("xmlns:mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
			writer.WriteAttributeString("mc:Ignorable", "x");
			writer.WriteAttributeString("xmlns:x", Ecma376SchemasConst.Main2006);
			writer.WriteAttributeString("name", this.GetString(this.slicerCache.Name));
			writer.WriteAttributeString("sourceName", this.GetString(this.slicerCache.SourceName));
		}

	}
}
