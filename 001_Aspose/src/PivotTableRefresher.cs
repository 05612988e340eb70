/*
 * Reloads a pivot cache from its source and then realigns one pivot table to the rebuilt cache.
 * BeginRefresh refreshes the source and returns a CacheBuilder, or null when nothing was rebuilt.
 * RefreshPivotTable takes that builder and runs fixed steps in order: base fields are matched to
 * cache fields, items are rebuilt, then page selections, filters, field areas, formats,
 * conditional formats and slicer caches are remapped. The pivotTable and pivotCache fields are set
 * only by RefreshPivotTable and are read by every private step. Item remapping depends on OldItems
 * and SavedValue captured while items are rebuilt.
 */
using System;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Pivot;
using Aspose.Cells.Slicers;

internal sealed class PivotTableRefresher
{
	private PivotTable pivotTable;

	private PivotCache pivotCache;

	internal PivotTableRefresher()
	{
	}

	/// <summary>
	/// Goes through pivotTable, so it fails with a null reference if called before
	/// RefreshPivotTable has set that field.
	/// </summary>
	internal WorksheetCollection GetWorksheets()
	{
		return pivotTable.ParentSheet.ParentWorkbook.SheetList;
	}

	/// <summary>
	/// Rebuilds only when the cache is not yet refreshed or force is set; otherwise it returns
	/// null. The source is refreshed before its state is checked. A source that ends up with no
	/// range, or a one-row range, is therefore still refreshed, but no builder is produced and
	/// IsRefreshed stays false.
	/// </summary>
	internal CacheBuilder BeginRefresh(PivotTableRefreshOption option, PivotCache cache, bool force)
	{
		if (!cache.IsRefreshed || force)
		{
			cache.Source.Refresh();
			// Passing false makes a missing sheet range report 1 as well, so that case aborts too.
			if (GetSourceState(cache, false) == 1)
			{
				return null;
			}
			CacheBuilder builder = new CacheBuilder(cache);
			builder.RefreshOption = option;
			if (cache.SourceType == PivotTableSourceType.Sheet)
			{
				cache.LoadSourceData(builder);
			}
			else if (cache.SourceType == PivotTableSourceType.Consolidation)
			{
				cache.LoadSourceData(builder);
			}
			cache.BuildFields(builder);
			cache.CompleteRefresh(builder);
			cache.IsRefreshed = true;
			return builder;
		}
		return null;
	}

	/// <summary>
	/// With a null builder it returns false without changing the table, though it still records
	/// table and its cache. The order matters. Base fields must line up with cache positions before
	/// items are rebuilt. Item rebuilding stores OldItems and SavedValue, which MapItemIndex reads
	/// while filters, areas and formats are remapped.
	/// </summary>
	internal bool RefreshPivotTable(PivotTable table, bool isForced, CacheBuilder builder)
	{
		pivotTable = table;
		pivotCache = table.SourceCache;
		if (builder == null)
		{
			return false;
		}
		bool result = false;
		UpdateBaseFields(builder);
		// This is the only step that can make the result true, which happens when some field now
		// has fewer items than before.
		result |= RefreshFieldItems(builder);
		ResetPageItems(builder);
		RemapFilters(table.FilterCollection, builder);
		// One lazily filled map per base field, shared by the area and format steps, so each old
		// item index is searched at most once per refresh.
		Hashtable[] itemMaps = new Hashtable[table.BaseFields.Count];
		UpdateFieldAreas(builder, itemMaps);
		UpdateFormats(builder, itemMaps);
		UpdateConditionalFormats(builder, itemMaps);
		RemoveStaleSlicerCaches();
		// Clearing OldItems after all remapping keeps stale items out of a later refresh.
		foreach (PivotField baseField in table.BaseFields)
		{
			baseField.OldItems = null;
		}
		return result;
	}

	/// <summary>
	/// For a sheet source with a current range, grouped fields whose grouping changed are handled
	/// first. The field list is then rebuilt by name between CaptureFieldState and
	/// RestoreFieldState. A sheet source without a range leaves the fields untouched. For a
	/// consolidation source, the third field is reinitialized and new fields are appended for any
	/// cache fields beyond the current count.
	/// </summary>
	private void UpdateBaseFields(CacheBuilder builder)
	{
		if (pivotCache.Source.GetSourceType() == PivotTableSourceType.Sheet)
		{
			PivotCacheSheetSource sheetSource = (PivotCacheSheetSource)pivotCache.Source;
			if (sheetSource.GetCurrentRange() != null)
			{
				_ = sheetSource.PreviousRange;
				if (builder.GroupingChanged)
				{
					// Walks backward because DeleteField can shrink BaseFields, which would shift
					// the positions of fields not yet visited.
					for (int index = pivotTable.BaseFields.Count - 1; index >= 0; index--)
					{
						PivotField pivotField = pivotTable.BaseFields[index];
						if (pivotField.HasGrouping())
						{
							// A grouped field placed beyond the cache fields is deleted when its
							// grouping's base field is flagged as changed. A grouped field inside
							// the cache range keeps its place but loses its grouping.
							if (index >= pivotTable.SourceCache.GetFieldCount())
							{
								int baseFieldIndex = pivotField.CacheField.Grouping.BaseFieldIndex;
								if (builder.GroupingChanged && baseFieldIndex >= 0 && baseFieldIndex < builder.ChangedGroupFields.Length && builder.ChangedGroupFields[baseFieldIndex])
								{
									pivotTable.DeleteField(pivotField);
								}
							}
							else if (builder.ChangedGroupFields[index])
							{
								pivotField.CacheField.Grouping = null;
							}
						}
					}
				}
				builder.CaptureFieldState(pivotTable);
				SyncDataFields(builder);
				builder.RestoreFieldState(pivotTable);
				return;
			}
		}
		else
		{
			if (pivotCache.Source.GetSourceType() != PivotTableSourceType.Consolidation)
			{
				return;
			}
			if (pivotTable.BaseFields.Count > 2)
			{
				pivotTable.BaseFields[2].Reinitialize();
			}
			// Adds one field per extra cache field. For example, 3 base fields and 5 cache fields
			// create fields at indexes 3 and 4.
			for (int i = pivotTable.BaseFields.Count; i < pivotCache.GetFieldCount(); i++)
			{
				PivotField pivotField2 = PivotField.CreateField(pivotTable, i, true);
				pivotTable.BaseFields.AddField(pivotField2);
			}
		}
	}

	/// <summary>
	/// Data fields are rebound to cache fields by name, walking backward so RemoveFieldAt does not
	/// shift unvisited entries. A data field whose name is gone is removed. Base fields are then
	/// rebuilt in cache order: old fields are reused by name at most once, new ones are created for
	/// unknown names, and leftover old fields are deleted from the table. Example: old fields A, B,
	/// C and cache fields B, D, A give B at 0, a new D at 1 and A at 2, and C is deleted.
	/// </summary>
	internal void SyncDataFields(CacheBuilder builder)
	{
		PivotFieldCollection baseFields = pivotTable.BaseFieldCollection;
		// The snapshot is taken before ClearFields so old fields can still be matched by name
		// afterwards.
		ArrayList oldFields = new ArrayList();
		foreach (PivotField field in baseFields)
		{
			oldFields.Add(field);
		}
		int cacheFieldCount = 0;
		if (pivotCache.CacheFields != null)
		{
			cacheFieldCount = pivotCache.CacheFields.Count;
		}
		baseFields.ClearFields();
		for (int dataIndex = pivotTable.DataFields.Count - 1; dataIndex >= 0; dataIndex--)
		{
			PivotField pivotField = pivotTable.DataFields[dataIndex];
			CacheField oldCacheField = pivotField.CacheField;
			int matchIndex = -1;
			CacheField cacheField = null;
			for (int i = 0; i < cacheFieldCount; i++)
			{
				cacheField = pivotCache.CacheFields[i];
				if (StringHelper.NamesEqual(oldCacheField.Name, cacheField.Name))
				{
					matchIndex = i;
					break;
				}
			}
			if (matchIndex == -1)
			{
				pivotTable.DataFieldCollection.RemoveFieldAt(dataIndex);
				continue;
			}
			pivotField.CacheIndex = matchIndex;
			pivotField.CacheField = cacheField;
		}
		// With one data field or none, the values field is removed. With more, it gets one item
		// per data field, indexed in data-field order.
		if (pivotTable.DataFields.Count <= 1)
		{
			if (pivotTable.ValuesField != null)
			{
				pivotTable.GetFields(pivotTable.ValuesField.FieldType).RemoveField(pivotTable.ValuesField);
				pivotTable.DataPivotField = null;
			}
		}
		else if (pivotTable.ValuesField != null)
		{
			pivotTable.ValuesField.ItemCollection.ClearItems();
			for (int j = 0; j < pivotTable.DataFields.Count; j++)
			{
				_ = pivotTable.DataFields[j];
				PivotItem pivotItem = new PivotItem(pivotTable.DataPivotField.ItemCollection);
				pivotTable.DataPivotField.ItemCollection.AddItem(pivotItem);
				pivotItem.Index = j;
			}
		}
		for (int k = 0; k < cacheFieldCount; k++)
		{
			CacheField cacheField2 = pivotCache.CacheFields[k];
			bool found = false;
			for (int l = 0; l < oldFields.Count; l++)
			{
				PivotField pivotField2 = (PivotField)oldFields[l];
				if (StringHelper.NamesEqual(pivotField2.Name, cacheField2.Name))
				{
					baseFields.AddField(pivotField2);
					pivotField2.CacheIndex = k;
					// Removing the match keeps an old field from being reused if two cache fields
					// share a name.
					oldFields.RemoveAt(l);
					found = true;
					break;
				}
			}
			if (!found)
			{
				PivotField pivotField3 = PivotField.CreateField(pivotTable, k, true);
				baseFields.AddField(pivotField3);
			}
		}
		if (oldFields.Count <= 0)
		{
			return;
		}
		for (int m = 0; m < oldFields.Count; m++)
		{
			PivotField pivotField4 = (PivotField)oldFields[m];
			pivotTable.DeleteField(pivotField4);
		}
	}

	/// <summary>
	/// Removes orphaned slicer caches tied to this cache's id; an id of -1 matches nothing. The
	/// index steps back after a removal so the item that moved into the slot is not skipped.
	/// </summary>
	private void RemoveStaleSlicerCaches()
	{
		SlicerCacheList slicerCaches = GetWorksheets().GetSlicerCaches();
		SlicerCache slicerCache = null;
		for (int i = 0; i < slicerCaches.Count; i++)
		{
			slicerCache = slicerCaches.GetItem(i);
			if (pivotCache != null && -1 != pivotCache.GetCacheId() && slicerCache.PivotCacheId == pivotCache.GetCacheId() && slicerCache.IsOrphaned())
			{
				slicerCaches.RemoveItemAt(i);
				i--;
			}
		}
	}

	/// <summary>
	/// Walks both lists backward because entries are removed in place. A conditional format left
	/// with no areas is removed twice: from the worksheet's formattings by its FormatIndex, and
	/// from the table's list.
	/// </summary>
	private void UpdateConditionalFormats(CacheBuilder builder, Hashtable[] itemMaps)
	{
		for (int index = pivotTable.ConditionalFormats.Count - 1; index >= 0; index--)
		{
			PivotAreaCollection areas = pivotTable.ConditionalFormats[index].AreaCollection;
			for (int areaIndex = areas.Count - 1; areaIndex >= 0; areaIndex--)
			{
				PivotArea area = areas[areaIndex];
				if (RemapPivotArea(area, false, itemMaps, builder))
				{
					areas.RemoveAt(areaIndex);
				}
			}
			if (areas.Count == 0)
			{
				PivotConditionalFormat pivotConditionalFormat = pivotTable.ConditionalFormats[index];
				pivotTable.GetWorksheet().ConditionalFormattings.RemoveFormatting(pivotConditionalFormat.FormatIndex);
				pivotTable.ConditionalFormats.RemoveAt(index);
			}
		}
	}

	/// <summary>
	/// Rewrites an area's field and item indexes for the rebuilt cache, and returns true when the
	/// area should be dropped. An area field index of 255 is never remapped. A filter field index
	/// of 65534 holds data-field positions, mapped with MapDataFieldIndex, where -1 removes the
	/// position and -2 keeps it unchanged. The area is dropped when any field maps below zero, or
	/// when a filter whose list had entries loses them all. After the loop, it is also dropped if
	/// no filters remain, for example when all were null.
	/// </summary>
	private bool RemapPivotArea(PivotArea area, bool reuseIndexes, Hashtable[] itemMaps, CacheBuilder builder)
	{
		PivotAreaFilterCollection filters = area.FilterCollection;
		if (filters.Count == 0)
		{
			if (area.FieldIndex != 255)
			{
				int fieldIndex = builder.MapFieldIndex(area.FieldIndex);
				if (fieldIndex < 0)
				{
					return true;
				}
				area.FieldIndex = fieldIndex;
			}
			return false;
		}
		// Makes sure the area's own field index is remapped at most once, even when several
		// filters are visited.
		bool areaRemapped = false;
		for (int filterIndex = filters.Count - 1; filterIndex >= 0; filterIndex--)
		{
			PivotAreaFilter pivotAreaFilter = filters[filterIndex];
			if (pivotAreaFilter == null)
			{
				filters.RemoveAt(filterIndex);
				continue;
			}
			if (pivotAreaFilter.GetFieldIndex() == 65534)
			{
				// With no data fields left, an area carrying a data-field filter is dropped.
				if (pivotTable.DataFields.Count == 0)
				{
					return true;
				}
			}
			else if (area.FieldIndex != 255 && !areaRemapped)
			{
				int areaFieldIndex = builder.MapFieldIndex(area.FieldIndex);
				if (areaFieldIndex < 0)
				{
					return true;
				}
				area.FieldIndex = areaFieldIndex;
				areaRemapped = true;
			}
			IndexList indexes = pivotAreaFilter.Indexes;
			// A filter with no indexes only needs its own field index remapped.
			if (indexes.GetCount() == 0)
			{
				if (pivotAreaFilter.GetFieldIndex() != 65534)
				{
					int filterFieldIndex = builder.MapFieldIndex(pivotAreaFilter.GetFieldIndex());
					if (filterFieldIndex < 0)
					{
						return true;
					}
					pivotAreaFilter.SetFieldIndex((ushort)filterFieldIndex);
				}
				continue;
			}
			if (pivotAreaFilter.GetFieldIndex() == 65534)
			{
				int dataCount = indexes.GetCount();
				for (int dataPosition = indexes.GetCount() - 1; dataPosition >= 0; dataPosition--)
				{
					int dataIndex = builder.MapDataFieldIndex(indexes[dataPosition]);
					if (dataIndex == -1)
					{
						indexes.RemoveAt(dataPosition);
					}
					else if (dataIndex != -2)
					{
						indexes[dataPosition] = dataIndex;
					}
				}
				if (dataCount != 0 && indexes.GetCount() == 0)
				{
					return true;
				}
				continue;
			}
			int mappedFieldIndex = builder.MapFieldIndex(pivotAreaFilter.GetFieldIndex());
			if (mappedFieldIndex < 0)
			{
				return true;
			}
			pivotAreaFilter.SetFieldIndex((ushort)mappedFieldIndex);
			// Items map through MapItemIndex. Example: old items x, y, z rebuilt as z, x, with
			// reuseIndexes false. Index 2 becomes 0; index 1 maps to -1 and is removed.
			int itemCount = indexes.GetCount();
			for (int itemPosition = indexes.GetCount() - 1; itemPosition >= 0; itemPosition--)
			{
				int itemIndex = indexes[itemPosition];
				int mappedItemIndex = MapItemIndex(pivotAreaFilter.GetFieldIndex(), itemIndex, itemMaps, reuseIndexes);
				if (mappedItemIndex == -1)
				{
					indexes.RemoveAt(itemPosition);
				}
				else
				{
					indexes[itemPosition] = mappedItemIndex;
				}
			}
			if (itemCount != 0 && indexes.GetCount() == 0)
			{
				return true;
			}
		}
		return filters.Count == 0;
	}

	/// <summary>
	/// Walks backward to remove in place. Removed are null filters, filters whose field no longer
	/// maps, and value filters whose measure maps to -1. A measure mapping of -2 keeps the old
	/// index, and a field index of 65534 is not remapped.
	/// </summary>
	private void RemapFilters(PivotFilterCollection filters, CacheBuilder builder)
	{
		if (filters == null || filters.Count == 0)
		{
			return;
		}
		for (int index = filters.Count - 1; index >= 0; index--)
		{
			PivotFilter pivotFilter = filters[index];
			if (pivotFilter == null)
			{
				filters.RemoveAt(index);
				continue;
			}
			if (pivotFilter.FieldIndex != 65534)
			{
				int fieldIndex = builder.MapFieldIndex(pivotFilter.FieldIndex);
				if (fieldIndex < 0)
				{
					filters.RemoveAt(index);
					continue;
				}
				pivotFilter.FieldIndex = fieldIndex;
			}
			if (pivotFilter.MeasureFieldIndex != -1 && PivotFilter.IsValueFilter(pivotFilter.FilterType))
			{
				int measureIndex = builder.MapDataFieldIndex(pivotFilter.MeasureFieldIndex);
				if (measureIndex == -1)
				{
					filters.RemoveAt(index);
				}
				else if (measureIndex != -2)
				{
					pivotFilter.MeasureFieldIndex = measureIndex;
				}
			}
		}
	}

	/// <summary>
	/// Nothing is removed from BaseFields, so a forward loop works. Field areas pass reuseIndexes
	/// as true, so item positions still below the new item count are kept without comparing values.
	/// </summary>
	private void UpdateFieldAreas(CacheBuilder builder, Hashtable[] itemMaps)
	{
		for (int index = 0; index < pivotTable.BaseFields.Count; index++)
		{
			PivotField pivotField = pivotTable.BaseFields[index];
			PivotArea pivotArea = ((pivotField.FieldArea == null) ? null : pivotField.FieldArea.Area);
			if (pivotArea != null && RemapPivotArea(pivotArea, true, itemMaps, builder))
			{
				pivotField.FieldArea.Area = null;
			}
		}
	}

	/// <summary>
	/// Walks backward because rejected formats are removed from FormatList in place.
	/// </summary>
	private void UpdateFormats(CacheBuilder builder, Hashtable[] itemMaps)
	{
		for (int index = pivotTable.FormatList.Count - 1; index >= 0; index--)
		{
			PivotTableFormat pivotTableFormat = pivotTable.FormatList[index];
			if (RemapPivotArea(pivotTableFormat.PivotArea, false, itemMaps, builder))
			{
				pivotTable.FormatList.RemoveAt(index);
			}
		}
	}

	/// <summary>
	/// Returns the new position of an old item, or -1. It needs OldItems, so a field without them
	/// always gives -1. Results, including -1, are memoized per field in itemMaps. Otherwise a
	/// linear search matches the old SavedValue by reference or IsEqualTo against each new item's
	/// value, taking the first hit.
	/// </summary>
	private int MapItemIndex(ushort fieldIndex, int itemIndex, Hashtable[] itemMaps, bool reuseIndexes)
	{
		PivotItemCollection oldItems = pivotTable.BaseFields[fieldIndex].OldItems;
		if (oldItems == null || itemIndex >= oldItems.Count)
		{
			return -1;
		}
		PivotItemCollection pivotItems = pivotTable.BaseFields[fieldIndex].PivotItems;
		int count = pivotItems.Count;
		if (reuseIndexes && itemIndex < count)
		{
			return itemIndex;
		}
		if (itemMaps[fieldIndex] != null)
		{
			object cached = itemMaps[fieldIndex][itemIndex];
			if (cached != null)
			{
				return (int)cached;
			}
		}
		FormulaValue3 oldValue = oldItems[itemIndex].SavedValue;
		int result = -1;
		for (int j = 0; j < count; j++)
		{
			FormulaValue3 value = pivotItems[j].GetValue();
			if (ReferenceEquals(value, oldValue) || (value != null && value.IsEqualTo(oldValue)))
			{
				result = j;
				break;
			}
		}
		if (itemMaps[fieldIndex] == null)
		{
			itemMaps[fieldIndex] = new Hashtable();
		}
		itemMaps[fieldIndex][itemIndex] = result;
		return result;
	}

	/// <summary>
	/// A page selection pointing past the rebuilt items is reset to 32765; a selection already at
	/// 32765 is left as it is.
	/// </summary>
	private void ResetPageItems(CacheBuilder builder)
	{
		foreach (PivotField pageField in pivotTable.PageFields)
		{
			if (pageField.CurrentPageItem != 32765 && pageField.CurrentPageItem >= pageField.ItemCollection.Count)
			{
				pageField.CurrentPageItem = 32765;
			}
		}
	}

	/// <summary>
	/// Returns 1 for the states BeginRefresh treats as not rebuildable. These are a sheet source
	/// with no current range or a range of exactly one row, and a consolidation where any range is
	/// missing. It returns 2 instead of 1 for a missing sheet range when distinguishMissing is set.
	/// Everything else, including other source types, gives 0.
	/// </summary>
	internal static int GetSourceState(PivotCache cache, bool distinguishMissing)
	{
		if (cache.Source.GetSourceType() == PivotTableSourceType.Sheet)
		{
			PivotCacheSheetSource sheetSource = (PivotCacheSheetSource)cache.Source;
			if (sheetSource.GetCurrentRange() == null)
			{
				if (!distinguishMissing)
				{
					return 1;
				}
				return 2;
			}
			if (sheetSource.GetCurrentRange() != null && sheetSource.GetCurrentRange().RowCount == 1)
			{
				return 1;
			}
		}
		else if (cache.Source.GetSourceType() == PivotTableSourceType.Consolidation)
		{
			PivotFieldSet fieldSet = (PivotFieldSet)cache.Source;
			for (int i = 0; i < fieldSet.SourceRanges.Length; i++)
			{
				if (fieldSet.SourceRanges[i].SheetSource.GetCurrentRange() == null)
				{
					return 1;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Walks cache field i alongside base field i, so it relies on UpdateBaseFields having aligned
	/// them. Fields are skipped when their cache field has formula content or is the same instance
	/// as before. Calculated fields are also skipped, but only after their OldItems are saved.
	/// </summary>
	private bool RefreshFieldItems(CacheBuilder builder)
	{
		if (pivotCache == null)
		{
			return false;
		}
		bool result = false;
		pivotCache.GetFieldCount();
		for (int i = 0; i < pivotCache.CacheFields.Count; i++)
		{
			CacheField cacheField = pivotCache.CacheFields[i];
			if (cacheField.HasFormulaContent())
			{
				continue;
			}
			PivotField pivotField = pivotTable.BaseFields[i];
			if (ReferenceEquals(cacheField, pivotField.CacheField))
			{
				continue;
			}
			pivotField.OldItems = ((pivotField.ItemCollection != null) ? pivotField.PivotItems : null);
			bool hasGroupItems = cacheField.Grouping != null && cacheField.Grouping.GroupItems != null;
			if (pivotField.IsCalculatedField)
			{
				continue;
			}
			// A field with no items and an Undefined type only needs to point at the new cache
			// field.
			if (pivotField.ItemCollection == null || pivotField.ItemCollection.Count <= 0)
			{
				if (pivotField.FieldType == PivotFieldType.Undefined)
				{
					pivotField.CacheField = cacheField;
					continue;
				}
			}
			if (cacheField.SharedItems != null || hasGroupItems)
			{
				// The selected page value is captured before items are replaced, so the selection
				// can be found again by value.
				FormulaValue3 currentPageValue = null;
				if (pivotField.FieldType == PivotFieldType.Page)
				{
					int currentPage = pivotField.CurrentPageItem;
					if (currentPage >= 0 && currentPage < pivotField.PivotItems.Count)
					{
						currentPageValue = pivotField.PivotItems[currentPage].GetValue();
					}
				}
				Hashtable hashtable = new Hashtable();
				// sortItems holds when auto sort is on with no sort-by field, and it forces
				// keepNewOrder. Otherwise keepNewOrder follows the refresh option. In that mode
				// the new items follow cache order and old items are found by display text. In the
				// other mode the old order is kept and new items are found by display text.
				bool sortItems = pivotField.SortSetting.IsAutoSort() && pivotField.GetAutoSortField() == -1;
				bool keepNewOrder = sortItems || !builder.RefreshOption.IsKeepOriginalOrder;
				PivotItemCollection pivotItemCollection = pivotField.PivotItems;
				PivotItemCollection pivotItemCollection2 = pivotItemCollection;
				bool allVisible = true;
				for (int j = 0; j < pivotItemCollection.Count; j++)
				{
					PivotItem pivotItem2 = pivotItemCollection[j];
					// One hidden item, in a field that does not include new items in its filter,
					// makes items with no old counterpart start hidden.
					if (allVisible && pivotItem2.IsHidden && !pivotField.IsIncludeNewItemsInFilter)
					{
						allVisible = false;
					}
					FormulaValue3 oldValue = pivotItem2.GetValue();
					// SavedValue keeps each old value for MapItemIndex and for the reconcile loop
					// below.
					pivotItem2.SavedValue = oldValue;
					if (keepNewOrder)
					{
						string key = ((oldValue == null) ? PivotTable.BlankItemText : oldValue.GetDisplayString(GetWorksheets().GetWorkbook()));
						hashtable[key] = pivotItem2;
					}
				}
				pivotField.CacheField = cacheField;
				pivotField.ItemCollection = new PivotItemCollection(pivotField);
				ValueCollection2 values = hasGroupItems ? pivotField.CacheField.Grouping.GroupItems : pivotField.CacheField.SharedItems;
				int valueCount = values.Count;
				// Example: 5 old items against 3 cache values sets the result to true.
				if (pivotItemCollection.Count > valueCount)
				{
					result = true;
				}
				bool hideNewItems = !allVisible;
				for (int k = 0; k < valueCount; k++)
				{
					FormulaValue3 value = values[k];
					string text = value.GetDisplayString(GetWorksheets().GetWorkbook());
					PivotItem pivotItem3 = new PivotItem(pivotField.ItemCollection);
					if (value.IsShared)
					{
						pivotItem3.SetMissing(true);
					}
					pivotItem3.Index = k;
					if (keepNewOrder)
					{
						if (hideNewItems)
						{
							pivotItem3.IsHidden = true;
						}
						pivotField.ItemCollection.AddItem(pivotItem3);
					}
					else
					{
						hashtable[text] = pivotItem3;
					}
				}
				if (sortItems)
				{
					if (pivotField.GetAutoSortField() == -1)
					{
						int[] sortedIndexes = PivotTableRenderer.GetSortedItemIndexes(pivotField, pivotField.PivotItems, false);
						pivotItemCollection2 = pivotField.PivotItems;
						pivotItemCollection2.Reorder(sortedIndexes);
					}
					pivotItemCollection2 = pivotField.PivotItems;
				}
				else if (keepNewOrder)
				{
					pivotItemCollection2 = pivotField.PivotItems;
				}
				// With keepNewOrder, the loop visits the new items and copies hidden, detail and
				// expanded state and options from the old item with the same text. Otherwise it
				// visits old items in their order, appending each matching new item and taking it
				// out of the table. Old missing items are skipped when MissingItemsLimit is 0, and
				// old items with no match are marked missing.
				for (int m = 0; m < pivotItemCollection2.Count; m++)
				{
					PivotItem pivotItem4 = pivotItemCollection2[m];
					if (!keepNewOrder && pivotItem4.IsMissing() && pivotCache.MissingItemsLimit == 0)
					{
						continue;
					}
					FormulaValue3 itemValue = (keepNewOrder ? pivotItem4.GetValue() : pivotItem4.SavedValue);
					string text2 = ((itemValue == null) ? PivotTable.BlankItemText : itemValue.GetDisplayString(GetWorksheets().GetWorkbook()));
					PivotItem pivotItem5 = (PivotItem)hashtable[text2];
					PivotItem pivotItem6 = null;
					PivotItem pivotItem7 = null;
					if (keepNewOrder)
					{
						pivotItem6 = pivotItem5;
						pivotItem7 = pivotItem4;
					}
					else
					{
						pivotItem6 = pivotItem4;
						pivotItem7 = pivotItem5;
						if (pivotItem5 != null)
						{
							hashtable.Remove(text2);
						}
						if (pivotItem7 != null)
						{
							pivotField.PivotItems.AddItem(pivotItem7);
						}
					}
					if (pivotItem7 == null)
					{
						pivotItem6?.SetMissing(true);
						continue;
					}
					if (pivotItem6 != null)
					{
						pivotItem7.SetHiddenState(pivotItem6.GetHiddenState());
						pivotItem7.SetDetailState(pivotItem6.GetDetailState());
						pivotItem7.SetExpandedState(pivotItem6.GetExpandedState());
						pivotItem7.Options = pivotItem6.Options;
					}
				}
				// New items never matched are appended after the old order, sorted by cache index
				// and hidden when hideNewItems is set. Example: old B, A and cache values A, C, B
				// give B, A, then C.
				if (!keepNewOrder && hashtable.Count > 0)
				{
					SortedList sortedList = new SortedList(pivotField.ItemCollection.Count);
					foreach (PivotItem value in hashtable.Values)
					{
						sortedList.Add(value.Index, value);
					}
					pivotField.ItemCollection.AddSorted(sortedList, hideNewItems);
				}
				if (hasGroupItems)
				{
					for (int itemIndex = pivotField.ItemCollection.Count - 1; itemIndex >= 0; itemIndex--)
					{
						if (pivotField.ItemCollection[itemIndex].IsMissing())
						{
							pivotField.ItemCollection.RemoveAt(itemIndex);
						}
					}
				}
				// Finds the old page value again by position. If it is gone, the old index stays,
				// but it becomes 0 when out of range, or moves via FindVisibleIndex when it lands
				// on a missing item. With no prior value, a 32765 selection in a single-select
				// field with hidden new items moves to the first visible, non-missing item.
				if (pivotField.RegionType == PivotFieldType.Page)
				{
					if (currentPageValue != null)
					{
						for (int pageIndex = 0; pageIndex < pivotField.ItemCollection.Count; pageIndex++)
						{
							FormulaValue3 src = pivotField.ItemCollection[pageIndex].GetValue();
							if (FormulaValue3.AreEqual(currentPageValue, src))
							{
								pivotField.CurrentPageItem = (short)pageIndex;
								break;
							}
						}
						if (pivotField.CurrentPageItem >= pivotField.ItemCollection.Count)
						{
							pivotField.CurrentPageItem = 0;
						}
						else if (pivotField.ItemCollection[pivotField.CurrentPageItem].IsMissing())
						{
							pivotField.CurrentPageItem = (short)pivotField.ItemCollection.FindVisibleIndex(pivotField.CurrentPageItem);
						}
					}
					else if (pivotField.CurrentPageItem == 32765 & hideNewItems && pivotField.ItemCollection != null && !pivotField.IsMultipleItemSelectionAllowed)
					{
						int position = -1;
						foreach (PivotItem item in pivotField.ItemCollection)
						{
							position++;
							if (!item.IsHidden && !item.IsMissing())
							{
								pivotField.CurrentPageItem = (short)position;
								break;
							}
						}
					}
				}
			}
			else
			{
				// Without shared or group items, a row, column or page field leaves its area when
				// the cache field is not simple. Otherwise it is reattached and given fresh items.
				if (pivotField.FieldType == PivotFieldType.Row || pivotField.FieldType == PivotFieldType.Column || pivotField.FieldType == PivotFieldType.Page)
				{
					if (!cacheField.IsSimpleField())
					{
						pivotField.ItemCollection = null;
						pivotTable.GetFields(pivotField.FieldType).RemoveField(pivotField);
						pivotField.CacheField = cacheField;
					}
					else
					{
						pivotField.CacheField = cacheField;
						PivotFieldCollection.AttachField(pivotField, pivotTable.GetLayoutState());
						pivotField.InitPivotItems();
					}
				}
			}
		}
		return result;
	}
}
