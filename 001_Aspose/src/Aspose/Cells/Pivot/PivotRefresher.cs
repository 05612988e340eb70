/*
 * Brings a pivot table back in line with its cache in two passes. RefreshPivotCache rebuilds a
 * cache's records, calculated items and calculated fields once and returns a CacheDataInRefresh,
 * or null when nothing was rebuilt. RefreshPivotTable takes that object and re-syncs, in a fixed
 * order, the table's base fields, their items, the row/column/page copies of those items, format
 * rules, conditional formats and linked slicer caches. Old items are matched to new cache values
 * by value, and each rebuilt field keeps its old item list in keepSxFormatsItems until format
 * filters have been remapped to the new positions. The table and cache being refreshed are held in
 * two fields that RefreshPivotTable sets first and every helper reads.
 */
using Aspose.Cells.Collections;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Pivot;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Aspose.Cells.Pivot
{
    /// <summary>
    /// 透视表刷新器
    /// </summary>
    class PivotRefresher
    {
        /// <summary>
        /// Table being refreshed; set at the start of RefreshPivotTable and read by every private
        /// helper, so the helpers only make sense after that call.
        /// </summary>
        PivotTable pivotTable;

        /// <summary>
        /// The table's cache, captured together with pivotTable at the start of RefreshPivotTable.
        /// </summary>
        PivotCache _pivotCache;

        /// <summary>
        /// 构造方法
        /// </summary>
        internal PivotRefresher()
        {

        }

        /// <summary>
        /// Worksheet collection reached through the table's worksheet; RefreshRelativeSliceCaches
        /// reads its slicer caches.
        /// </summary>
        internal WorksheetCollection Sheets
        {
            get
            {
                return pivotTable._u_pivotTables.Worksheet.Sheets;
            }
        }
        /// <summary>
        /// 刷新透视表所有字段的缓冲，及流程中的计算字段和缓冲的数据
        /// </summary>
        /// <param name="pivotCache"></param>
        /// <returns></returns>
        internal CacheDataInRefresh RefreshPivotCache(
            PivotTableRefreshOption option,PivotCache pivotCache,
            bool refreshForcely)
        {
            // Runs only when the cache has not been refreshed yet or the caller forces it, so an
            // unforced second call on the same cache returns null, and RefreshPivotTable then
            // stops after storing the table and cache.
            if (!pivotCache.bHasBeenRefreshed | refreshForcely) 
            {
                // The data source is refreshed before the emptiness check, so it is updated even
                // when the method goes on to return null.
                pivotCache._DataSource.Refresh();
                // With style false the check yields only 0 or 1; 1 (a sheet source with no range
                // or a one-row range) returns null without building records or marking the cache
                // refreshed.
                int ret = IsNeedOmitRefreshData(pivotCache,false);
                if(ret==1)
                {
                    return null;
                }
                // Carries the option and the per-refresh results (group removals, data-field maps,
                // the modification flag) that RefreshPivotTable consumes later.
                CacheDataInRefresh cacheDataInRefresh = 
                    new CacheDataInRefresh(pivotCache);
                cacheDataInRefresh.RefreshOption = option;
                // Records are rebuilt only for sheet and consolidation sources; any other source
                // type goes straight to recomputing calculated items and fields on the existing
                // records.
                if (pivotCache.SourceType == PivotTableSourceType.Sheet)
                {
                    pivotCache.InitRecords(cacheDataInRefresh);
                    
                }
                else if(pivotCache.SourceType == PivotTableSourceType.Consolidation )
                {
                    pivotCache.InitRecords(cacheDataInRefresh);
                }
                pivotCache.RefreshCalculateItems(cacheDataInRefresh);
                pivotCache.RefreshCalculateFields(cacheDataInRefresh);
                // Set only on the success path, so an aborted refresh leaves the cache eligible
                // for the next unforced call.
                pivotCache.bHasBeenRefreshed = true;
                return cacheDataInRefresh;
            }
            return null;
        }

        /// <summary>
        /// 刷新透视表本身，但用流程中的计算字段和缓冲的数据
        /// </summary>
        /// <param name="pivotTable"></param>
        internal void RefreshPivotTable(PivotTable pivotTable,
            bool refreshForcely,CacheDataInRefresh cacheDataInRefresh)
        {
            // The table and its cache are stored even when no refresh data is given; in that case
            // nothing else changes, pivotCalculator included.
            this.pivotTable = pivotTable;

            _pivotCache = pivotTable._pivotCache;
            if (cacheDataInRefresh == null)
            {
                return;
            }
            else
            {
                pivotTable.pivotCalculator = null;
            }

            // For consolidation sources with more than two base fields, the items of the field at
            // position 2 are cleared before the rebuild.
            if (_pivotCache.SourceType == PivotTableSourceType.Consolidation)
            {
                if (pivotTable.BaseFields.Count > 2)
                {
                    pivotTable.BaseFields[2].ClearPivotItems();
                }
            }

            // Order matters: fields are re-aligned with the cache first, then their items are
            // rebuilt (recording old items in keepSxFormatsItems), then row/column/page fields
            // copy the new base items, and only then are format filters remapped, since
            // RefreshSxFormats reads and clears keepSxFormatsItems.
            RefreshPivotTableFields(cacheDataInRefresh);
            
            RefreshPivotItemsFromCache(cacheDataInRefresh);

            RefreshItems(cacheDataInRefresh);
            
            RefreshSxFormats(cacheDataInRefresh);

            // Conditional-format filters are trimmed against the item and data-field counts left
            // by the steps above.
            RefreshConditionalFormats();
            
            RefreshRelativeSliceCaches();
        }


        /// <summary>
        /// Re-aligns base fields with the cache only for sheet sources with a non-null range; other
        /// sources keep their fields as they are.
        /// </summary>
        private void RefreshPivotTableFields(CacheDataInRefresh cacheDataInRefresh)
        {            
            if(_pivotCache._DataSource.Type != PivotTableSourceType.Sheet)
            {
                return;
            }        	
             
            SheetPivotCacheDataSource dataSource = _pivotCache._DataSource as SheetPivotCacheDataSource;
            if (dataSource.Range != null)
            {
                Range sRange = dataSource.InputRange;
                
                if (cacheDataInRefresh.RemoveGroup)
                {
                    // Walked backwards so removing a field does not shift the positions of fields
                    // still to be visited.
                    for (int i = pivotTable.BaseFields.Count - 1; i >= 0; i--)
                    {
                        PivotField pField = pivotTable.BaseFields[i];
                        if (pField.IsGroupField)
                        {
                            // A group field at or beyond NumberOfBaseFields is removed outright
                            // when the base field it groups (its _baseIndex) is flagged in
                            // RemovedGroupBaseField. Example: with 3 base fields and
                            // RemovedGroupBaseField[1] true, a group field at index 4 whose
                            // _baseIndex is 1 is removed.
                            if (i >= pivotTable._pivotCache.NumberOfBaseFields)
                            {
                                int baseIndex = pField._PivotCacheField._group._baseIndex;
                                if (cacheDataInRefresh.RemoveGroup && baseIndex >= 0 && baseIndex < cacheDataInRefresh.RemovedGroupBaseField.Length 
                                    && cacheDataInRefresh.RemovedGroupBaseField[baseIndex])
                                {
                                    pivotTable.RemoveBaseField(pField);
                                }
                            }
                            else
                            {
                                // Inside the base range the flag is read at the field's own
                                // position, and the field stays but loses its group.
                                if (cacheDataInRefresh.RemovedGroupBaseField[i])
                                {
                                    pField._PivotCacheField._group = null;
                                }
                            }
                        }
                    }
                }
                // Fields are rebuilt when the cache reports a modification or the field count
                // differs from NumberOfFields. The old data-field map must be taken before
                // InitPivotFields reorders the fields and the new one after, so
                // ResetDataFieldIndexInFilt can translate between them.
                if (cacheDataInRefresh._isCacheModified || 
                    pivotTable.BaseFields.Count != pivotTable._pivotCache.NumberOfFields)
                {
                    cacheDataInRefresh.InitOldDataFieldMap(pivotTable);
                    InitPivotFields(cacheDataInRefresh);
                    cacheDataInRefresh.InitNewDataFieldMap(pivotTable);
                    ResetDataFieldIndexInFilt(cacheDataInRefresh);
                }
            }
        }


        /// <summary>
        /// Translates data-field item indexes in conditional-format areas and in the table's format
        /// rules from the old to the new data-field order. When the table has no conditional
        /// formats, or the map is null or empty, it returns before touching either collection.
        /// </summary>
        private void ResetDataFieldIndexInFilt(CacheDataInRefresh cacheDataInRefresh)
        {
            int count = pivotTable.ConditionalFormats.Count;
            if (count < 1)
            {
                return;
            }

            if (cacheDataInRefresh.DataFieldIndexMap == null || cacheDataInRefresh.DataFieldIndexMap.Count == 0)
                return;

            PivotConditionalFormat condtionalFormat = null;


            int dataFieldLastIndex = pivotTable.DataFields.Count - 1;

            //删除掉不是数据字段的数据项过滤条件
            for (int i = 0; i < count; i++)
            {
                condtionalFormat = pivotTable.ConditionalFormats[i];
                
                PivotAreaCollection pRangeArray = condtionalFormat._pivotAreas;
                for (int p = 0; p < pRangeArray.Count; p++)
                {
                    PivotArea pivotArea = pRangeArray[p];
                    ResetIndexInSxRule(pivotArea, cacheDataInRefresh);
                }
            }

            int fCount = pivotTable._formats.Count;
            ArrayList removeIndexList = new ArrayList();
            for (int f = 0; f < fCount; f++)
            {
                PivotTableFormat format = pivotTable._formats[f];
                ResetIndexInSxRule(format._PivotArea, cacheDataInRefresh);
            }
        }

        /// <summary>
        /// Only filters with BaseFieldIndex 65534 are rewritten: each item index goes through
        /// GetMapDataFieldIndex, where -1 drops it, -2 leaves it unchanged and any other value
        /// replaces it. Walking backwards keeps removals from skipping entries; example: [0,1,2]
        /// mapping to 1, -1, 0 becomes [1,0].
        /// </summary>
        private void ResetIndexInSxRule(PivotArea rule, CacheDataInRefresh cacheDataInRefresh)
        {

            PivotAreaFilterCollection sFilters = rule._filters;
            for (int f = 0; f < sFilters.Count; f++)
            {
                PivotAreaFilter filter = sFilters[f];
                if (filter.BaseFieldIndex == 65534)
                {
                    IntArrayList inds = filter.ItemIndexes;
                    for (int m = inds.Count - 1; m >= 0; m--)
                    {
                        int ind = cacheDataInRefresh.GetMapDataFieldIndex(inds[m]);
                        if (ind == -1)
                        {
                            inds.RemoveAt(m);
                        }
                        else if(ind!=-2) //损坏的
                        {
                            inds[m] = ind;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds _sourcePivotFields in cache-field order, reusing the existing field whose name
        /// matches the cache field's name case-insensitively and otherwise creating an Undefined
        /// field bound to that cache field; each field's _IndexInSourceFields becomes its new
        /// position. Example: fields [A, B, C] with cache fields [b, D] give [B, new D], and A and
        /// C are removed from the table.
        /// </summary>
        internal void InitPivotFields(CacheDataInRefresh cacheDataInRefresh)
        {
            PivotFieldCollection newBaseFields = pivotTable._sourcePivotFields;
            // Working copy of the old fields; each match is taken out of it, so one old field is
            // reused at most once even if two cache fields share a name.
            ArrayList tmpList = (ArrayList)newBaseFields.InnerList.Clone();
            int count;
            count = 0;
            if (_pivotCache._PivotCacheFields != null)
            {
                count = _pivotCache._PivotCacheFields.Count;
            }
            // The collection gets a new list; reused fields go in through AddReadField, new ones
            // straight into InnerList.
            newBaseFields.InnerList = new ArrayList(count == 0 ? 0 : count);
            for (int i = 0; i < count; i++)
            {
                PivotCacheField cacheField = (PivotCacheField)_pivotCache._PivotCacheFields[i];

                bool find = false;
                for (int p = 0; p < tmpList.Count; p++)
                {
                    PivotField field = (PivotField)tmpList[p];
                    if (PalString.EqualsIgnoreCase(field.Name, cacheField._name))
                    {
                        newBaseFields.AddReadField(field);
                        field._IndexInSourceFields = i;

                        tmpList.RemoveAt(p);
                        find = true;
                        break;
                    }
                }
                if (find == false)
                {
                    PivotField newField = new PivotField(newBaseFields);
                    newField._fieldType = PivotFieldType.Undefined;

                    newField._PivotCacheField = cacheField;
                    newField._IndexInSourceFields = i;

                    newBaseFields.InnerList.Add(newField);
                }
            }

            // Old fields with no cache field of the same name are removed from the table entirely.
            if (tmpList.Count > 0)
            {
                for (int i = 0; i < tmpList.Count; i++)
                {
                    PivotField field = (PivotField)tmpList[i];
                    pivotTable.RemoveBaseField(field);
                }
            }
        }


        /// <summary>
        /// 刷新相关切片器的缓存
        /// </summary>
        private void RefreshRelativeSliceCaches()
        {
            // Refreshes every slicer cache linked to this table's cache through the X14 id;
            // nothing is refreshed when _pivotCache is null or its _X14Id is -1.
            Slicers.SlicerCacheCollection list = Sheets.SlicerCaches;
            
            Slicers.SlicerCache slicerCache = null;
            for (int i = 0; i < list.Count; i++)
            {
                slicerCache = list[i];
                if(_pivotCache!=null && _pivotCache._X14Id!=-1)
                {
                    if(slicerCache.pivotCacheX14Id== _pivotCache._X14Id)
                    {
                        bool ret = slicerCache.Refresh();
                        if(ret)
                        {
                            // When Refresh reports true the index is stepped back so the entry now
                            // at position i is examined again.
                            i--;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 刷新条件格式
        /// </summary>
        void RefreshConditionalFormats()
        {
            // Removes filters whose item indexes no longer fit, then pivot areas left without
            // filters, then conditional formats left without areas; each removal steps its loop
            // index back. Areas that had no filters to begin with are kept.
            PivotConditionalFormat conditionalFormat = null;

            PivotAreaCollection pivotAreas = null;
            PivotArea pivotArea = null;
            PivotAreaFilterCollection filts = null;
            for (int f = 0; f < pivotTable.ConditionalFormats.Count; f++)
            {
                conditionalFormat = pivotTable.ConditionalFormats[f];
                pivotAreas = conditionalFormat._pivotAreas;
                
                for (int pp = 0; pp < pivotAreas.Count; pp++)
                {
                    pivotArea = pivotAreas[pp];
                    filts = pivotArea._filters;
                    if (filts.Count == 0 )
                    {
                        continue;
                    }

                    for(int q=0;q<filts.Count;q++)
                    {
                        if(RemoveOutofIndex(filts[q]))
                        {
                            filts.RemoveAt(q);
                            q--;
                        }
                    }
                    if(filts.Count==0)
                    {
                        pivotAreas.RemoveAt(pp);
                        pp--;
                    }
                }

                if(pivotAreas.Count==0)
                {
                    pivotTable.ConditionalFormats.RemoveAt(f);
                    f--;
                }

            }
        }

        /// <summary>
        /// Trims a filter's item indexes to its field's bound and returns true when the whole
        /// filter should go. Data filters (65534) are bounded by DataFields.Count, others by their
        /// cache field's data count; a field index beyond BaseFields, a missing cache field or a
        /// zero bound removes the filter, while an empty index list keeps it. Example: bound 3 and
        /// [0,4,2] leave [0,2] and return false.
        /// </summary>
        private bool RemoveOutofIndex(PivotAreaFilter filt)
        {
            int baseFieldIndex = filt.BaseFieldIndex;
            int max = -1;
            if (baseFieldIndex == 65534)
            {
                max = pivotTable.DataFields.Count;
            }
            else
            {
                if (baseFieldIndex >= pivotTable.BaseFields.Count)
                {
                    return true;
                }
                if (pivotTable.BaseFields[baseFieldIndex]._PivotCacheField != null)
                {
                    max = pivotTable.BaseFields[baseFieldIndex]._PivotCacheField._data.Count;
                }
            }

            if (max == -1 || max == 0)
            {
                return true;
            }
            
            IntArrayList inds= filt.ItemIndexes;
            if(inds.Count == 0)
            {
                return false;
            }

            for (int ind = 0; ind < inds.Count; ind++)
            {
                int index = inds[ind];
                if (index >= max)
                {
                    inds.RemoveAt(ind);
                    ind--;
                }
            }

            return inds.Count == 0;
        }

        /// <summary>
        /// Maps each filter's item indexes from old to new item positions through GetNewItemIndex,
        /// dropping those that come back -1, and returns true as soon as one filter has no indexes
        /// left; filters after it are not remapped. Null filters, 65534 filters and filters without
        /// indexes are skipped.
        /// </summary>
        private bool RefreshFilters(PivotArea pivotArea, 
            bool isAutoSortScopeRule,
            Hashtable[] itemsMap)
        {
            if (pivotArea._filters.Count == 0)
            {
                return false; //不用删除
            }
            
            for(int p=0;p<pivotArea._filters.Count;p++)
            {
                PivotAreaFilter filter = pivotArea._filters[p];
                if (filter == null)
                {
                    continue;
                }
                if(filter.BaseFieldIndex==65534)//数据字段集合的 index
                {
                    continue;
                }
                if(filter.ItemIndexes.Count==0)
                {
                    continue;
                }
                IntArrayList indexs = filter.ItemIndexes;
                for (int i = 0; i < indexs.Count; i++)
                {
                    int index = indexs[i];
                    
                    int newIndex = GetNewItemIndex(filter.BaseFieldIndex, index, itemsMap, isAutoSortScopeRule);

                    if (newIndex == -1)  // 节点找不到， index超出范围
                    {
                        indexs.RemoveAt(i);
                        i--;
                    }
                    else
                    {
                        indexs[i] = newIndex;
                    }
                }
                if (indexs.Count == 0)
                {
                    return true; //删除
                }
            }
            return false;
        }

        /// <summary>
        /// Remaps item indexes in each base field's auto-sort scope and in every format rule,
        /// deleting rules whose filters empty out; the auto-sort result never causes a deletion.
        /// itemsMap is shared so each field and old index is looked up once. keepSxFormatsItems is
        /// cleared at the end, so a second call would leave indexes unchanged.
        /// </summary>
        private void DeleteInValidFiltsInSxFormats()
        {
            Hashtable[] itemsMap = new Hashtable[pivotTable.BaseFields.Count];

            for (int i = 0; i < pivotTable.BaseFields.Count; i++)
            {
                PivotField pivotField = pivotTable.BaseFields[i];
                PivotArea pivotArea = pivotField._sxVd == null ? null : pivotField._sxVd._AutoSortScopeRule;
                if (pivotArea != null)
                {
                    //刷新AutoSortScopeRule
                    RefreshFilters(pivotArea, true, itemsMap);
                }
            }

            for (int i = 0; i < pivotTable._formats.Count; i++)
            {
                PivotTableFormat format = pivotTable._formats[i];
                if (RefreshFilters(format.PivotArea, false, itemsMap))
                {
                    pivotTable._formats.RemoveAt(i);
                    i--;
                }
            }
            int count = pivotTable.BaseFields.Count;
            for(int i=0;i< count;i++)
            {
                pivotTable.BaseFields[i].keepSxFormatsItems = null;
            }
        }

        /// <summary>
        /// Returns the new position of the item at old position index in the given field, or -1. A
        /// field without keepSxFormatsItems was not rebuilt and keeps its index; an index past the
        /// old list gives -1; in auto-sort scopes an index below the current item count is kept.
        /// Otherwise the old item's SharedItemValue is searched for among the new items by
        /// reference or IsSame, and the result, -1 included, is memoised in itemsMap. Example: old
        /// [x, y, z] and new [z, x] map 2 to 0.
        /// </summary>
        private int GetNewItemIndex(ushort fieldIndex, int index, 
            Hashtable[] itemsMap, bool isAutoScope)
        {
            if (fieldIndex >= pivotTable.BaseFields.Count)
            {
                return -1;
            }
            PivotField pivotField = pivotTable.BaseFields[fieldIndex];
            ArrayList keepItems = pivotField.keepSxFormatsItems;
            if (keepItems == null)
            {
                return index;
            }
            if(index >= keepItems.Count)
            {
                return -1;
            }
            
            var pitems = pivotField.PivotItems;
            int count = pitems.Count;
            if (isAutoScope)
            {
                if (index < count) //刷新前，透视表对象的字段的 index 位置是旧pivotCache样式
                {
                    return index;
                }
            }
            if (itemsMap[fieldIndex] != null)
            {
                object tmpIndex = itemsMap[fieldIndex][index];

                if (tmpIndex != null)
                {
                    return (int)tmpIndex;
                }
            }
            SharedItem sharedItem = ((PivotItem)keepItems[index]).SharedItemValue;
            int newIndex = -1;
            for (int i = 0; i < count; i++)
            {
                PivotItem item = pitems[i];
                SharedItem sharedItem1 = item.SharedItemValue;
                if (sharedItem1 == sharedItem || (sharedItem1!=null && sharedItem1.IsSame(sharedItem)) ) {
                    newIndex = i;
                    break;
                }
            }
            if (itemsMap[fieldIndex] == null)
            {
                itemsMap[fieldIndex] = new Hashtable();
            }
            itemsMap[fieldIndex][index] = newIndex;
            return newIndex;
        }


        /// <summary>
        /// After remapping, collects format rules whose area FieldIndex (other than 255) lies
        /// beyond the base fields, or that hold a filter with an out-of-range item, and removes
        /// them after the scan so positions do not shift mid-loop.
        /// </summary>
        private void RefreshSxFormats(CacheDataInRefresh cacheDataInRefresh)
        {
            DeleteInValidFiltsInSxFormats();

            int ii = pivotTable._formats.Count;
            ArrayList ind = new ArrayList();
            for (int i = 0; i < ii; i++)
            {
                PivotTableFormat sxRule = pivotTable._formats[i];

                if (sxRule._PivotArea.FieldIndex != 255 && 
                    sxRule._PivotArea.FieldIndex >= pivotTable.BaseFields.Count)
                {
                    ind.Add(pivotTable._formats[i]);
                    continue;
                }

                if (sxRule._PivotArea._filters.Count > 0)
                {
                    for (int i1 = 0; i1 < sxRule._PivotArea._filters.Count; i1++)
                    {
                        PivotAreaFilter filter = sxRule._PivotArea._filters[i1];

                        if (filter == null)
                            continue;
                        bool isOut;
                        if (filter.BaseFieldIndex == 65534)
                        {
                            isOut = IsOutofIndex(filter.ItemIndexes, pivotTable.DataFields.Count - 1);
                        }
                        else if (filter.BaseFieldIndex < pivotTable.BaseFields.Count)
                        {
                            // A base-field filter counts as out of range only when its cache field
                            // and data exist; a filter on a field beyond BaseFields always does.
                            PivotCacheField cacheField = pivotTable.BaseFields[(int)filter.BaseFieldIndex]._PivotCacheField;
                            isOut = cacheField != null && cacheField._data != null
                                && IsOutofIndex(filter.ItemIndexes, cacheField._data.Count - 1);
                        }
                        else
                        {
                            isOut = true;
                        }
                        if (!isOut)
                        {
                            continue;
                        }
                        ind.Add(pivotTable._formats[i]);
                        break;
                    }
                }
            }

            foreach (PivotTableFormat format in ind)
            {
                pivotTable._formats.Remove(format);
            }
        }

        /// <summary>
        /// True when any index exceeds dataMaxIndex; with no data fields the bound is -1, so any
        /// index counts. An empty list gives false.
        /// </summary>
        private bool IsOutofIndex(IntArrayList itemIndexes,int dataMaxIndex)
        {
            for(int i=0; i< itemIndexes.Count;i++)
            {
                if(itemIndexes[i]>dataMaxIndex)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gives each row, column and page field a fresh list holding the same item objects as its
        /// base field, skipping entries whose BaseIndex is -2 or 65534. Must follow
        /// RefreshPivotItemsFromCache, which builds the base fields' lists.
        /// </summary>
        private void RefreshItems(CacheDataInRefresh cacheDataInRefresh)
        {
            foreach (PivotField pField in pivotTable.RowFields.InnerList)
            {
                if (pField.BaseIndex == -2 || 
                    pField.BaseIndex == 65534)
                {
                    continue;
                }
                pField._pivotItems.InnerList =
                    (ArrayList)pivotTable.BaseFields[pField.BaseIndex]._pivotItems.InnerList.Clone();
            }
            foreach (PivotField pField in pivotTable.ColumnFields.InnerList)
            {
                if (pField.BaseIndex == -2 || 
                    pField.BaseIndex == 65534)
                {
                    continue;
                }
                pField._pivotItems.InnerList =
                    (ArrayList)pivotTable.BaseFields[pField.BaseIndex]._pivotItems.InnerList.Clone();
            }
            foreach (PivotField pField in pivotTable.PageFields.InnerList)
            {
                if (pField.BaseIndex == -2 || 
                    pField.BaseIndex == 65534)
                {
                    continue;
                }
                pField._pivotItems.InnerList =
                    (ArrayList)pivotTable.BaseFields[pField.BaseIndex]._pivotItems.InnerList.Clone();
                // A page selection other than 32765 that points past the copied items is set to
                // 32765.
                if (pField.CurrentPageItem != 32765 &&
                    pField.CurrentPageItem >= pField._pivotItems.Count)
                {
                    pField.CurrentPageItem = 32765;
                }
            }
            // The data field's items are rebuilt with one item per data field, item i tied to data
            // field i.
            if (pivotTable.DataField != null)
            {
                pivotTable.DataField._pivotItems.InnerList.Clear();
                for (int i = 0; i < pivotTable.DataFields.InnerList.Count; i++)
                {
                    PivotField field = (PivotField)pivotTable.DataFields.InnerList[i];
                    PivotItem newPItem = new PivotItem(pivotTable._dataPivotField._pivotItems);
                    pivotTable._dataPivotField._pivotItems.Add(newPItem);
                    newPItem._dataIndex = i;
                    newPItem._dataField = field;
                }
            }
        }
        //  0 不需要， 1 不能进行忽略刷新 2 部分忽略，但不能判断该部分是否有修改
        internal static int IsNeedOmitRefreshData(PivotCache pivotCache, bool style)
        {

            // Only sheet sources are checked; any other source gives 0. A null range gives 2 when
            // style is true and 1 otherwise; a one-row range gives 1.
            if (pivotCache._DataSource.Type == PivotTableSourceType.Sheet)
            {
                SheetPivotCacheDataSource dataSource = pivotCache._DataSource as SheetPivotCacheDataSource;

                if (dataSource.Range == null)
                {
                    return style == true ? 2 : 1;
                }
                //工作表中无数据，引用范围内没有任何数据
                if (dataSource.Range != null && dataSource.Range.RowCount == 1)
                    return 1;
            }

            return 0;
        }

        private void RefreshPivotItemsFromCache(CacheDataInRefresh cacheDataInRefresh)
        {
            if (_pivotCache == null)
            {
                return;
            }

            // For each base field bound to a different cache field object than the cache now
            // holds, the old item list is kept in keepSxFormatsItems and the field is rebound.
            // Calculated fields keep their old binding; group fields and empty Undefined fields
            // are only rebound; with no cache data the field is rebound and, if the cache field
            // cannot gather, taken out of its row, column or page area.
            int i = _pivotCache.NumberOfBaseFields;
            for (int j = 0; j < _pivotCache.NumberOfBaseFields; j++)
            {
                PivotField pField = pivotTable.BaseFields[j];
                PivotCacheField cacheField = (PivotCacheField)_pivotCache._PivotCacheFields[j];

                if (cacheField == pField._PivotCacheField)
                {
                    continue;
                }

                // Set before the calculated-field check, so calculated fields get a kept list too.
                pField.keepSxFormatsItems = pField.PivotItems.InnerList;

                if (pField.IsCalculatedField)
                {
                    continue;
                }
                if (pField.IsGroupField)
                {
                    pField._PivotCacheField = cacheField;
                    continue;
                }
                if ((pField._pivotItems == null || pField._pivotItems.Count <= 0) && pField._fieldType == PivotFieldType.Undefined)
                {
                    pField._PivotCacheField = cacheField;
                    continue;
                }
                if (cacheField._data == null)
                {//如果缓冲的数据丢了，不存在了
                    if (!cacheField.CanGather&&(pField._fieldType == PivotFieldType.Row
                        || pField._fieldType == PivotFieldType.Column || pField._fieldType==PivotFieldType.Page))
                    {
                        pField._pivotItems = null;
                        pivotTable.GetFields(pField._fieldType).InnerRemoveWhenRefresh(pField);
                    }
                    pField._PivotCacheField = cacheField;
                    continue;
                }
                PivotItem pivotItem = null;
                if (pField._fieldType == PivotFieldType.Page)
                {
                    // Page fields remember the selected item object so its value can be found
                    // again after the rebuild.
                    int savePageItem = pField.CurrentPageItem;
                    if (savePageItem >= 0 && savePageItem < pField.PivotItems.Count)
                    {
                        pivotItem = pField.PivotItems[savePageItem];
                    }
                }

                var itemMap = new Hashtable();
                // Two rebuild modes. In ascending mode (self auto-sort, or FieldListSortAscending)
                // new items follow cache order, or self-sort order, and take state from old items
                // of the same value. Otherwise the old order is kept: matching new items are
                // appended in the old items' order and unseen values follow.
                bool sortFromSelfItems = pField.IsAutoSort && pField.GetAutoSortDataField() == -1;
                bool isAsc = sortFromSelfItems || pivotTable.FieldListSortAscending;
                //保存旧pivotItems 集合到临时ArrayList tmpList，重新生成空间新集合，方便是显示所有项
                var tmpList = pField.PivotItems.InnerList;
                ArrayList srcItems = tmpList;
                bool isHasHidden = false;
                for (int p = 0; p < tmpList.Count; p++)
                {
                    PivotItem tmpItem = (PivotItem)tmpList[p];
                    // If any old item is hidden and the field does not include new items in its
                    // filter, every new item starts hidden; matched items then copy IsHidden0 from
                    // their old counterparts, so only values not seen before stay hidden.
                    if(tmpItem.IsHidden && !pField.IsIncludeNewItemsInFilter)
                    {
                        isHasHidden = true;
                    }
                    object keyValue = tmpItem.Value;
                    // Captured before the field is rebound below; the non-ascending path matches
                    // old items by this saved value.
                    tmpItem._keepValue = keyValue;
                    
                    if (isAsc)
                    {
                        // Null values go under PivotTable.NullHoldValue because a Hashtable key
                        // cannot be null.
                        itemMap[keyValue==null ? PivotTable.NullHoldValue : (object)keyValue] = tmpItem;
                    }
                }
                pField._PivotCacheField = cacheField;
                pField._pivotItems.InnerList = new ArrayList();
                int itemLength = pField._PivotCacheField._data.Count;

                for (int k = 0; k < itemLength; k++)
                {	//缓存赋值重建            		
                    SharedItem cacheValue = pField._PivotCacheField._data[k];
                    object key = cacheValue.Value;

                    PivotItem newPItem = new PivotItem(pField._pivotItems);
                    if (isHasHidden)
                    {
                        newPItem.IsHidden = true;
                    }

                    // Cache values flagged _unUsed become missing items.
                    if (cacheValue._unUsed) newPItem.IsMissing0 = true;

                    newPItem._dataIndex = k;
                    if (isAsc)
                    {
                        pField._pivotItems.InnerList.Add(newPItem);
                    }
                    else
                    {
                        itemMap[key==null?PivotTable.NullHoldValue:key] = newPItem;
                    }
                }

                if (sortFromSelfItems)
                {
                    int fieldIndex = pField.GetAutoSortDataField();
                    if (fieldIndex == -1)
                    {
                        // SortFieldSelf returns positions into the current list, and the list is
                        // rebuilt in that order.
                        int[] sortIndexs = PivotCalculator.SortFieldSelf(pField, pField.PivotItems.InnerList, false);
                        tmpList = pField.PivotItems.InnerList;
                        pField.PivotItems.InnerList = new ArrayList();
                        for (int k = 0; k < sortIndexs.Length; k++)
                        {
                            pField.PivotItems.Add((PivotItem)tmpList[sortIndexs[k]]);
                        }
                    }
                    srcItems = pField.PivotItems.InnerList;
                }
                else if (isAsc)
                {
                    srcItems = pField.PivotItems.InnerList;
                }

                // In ascending mode srcItems are the new items and the map yields old ones;
                // otherwise srcItems are the old items and the map yields new ones, which are
                // removed from the map as they are placed.
                for (int k = 0; k < srcItems.Count; k++)
                {
                    PivotItem oldPItem = (PivotItem)srcItems[k];
                    object keyValue = isAsc ? oldPItem.Value : oldPItem._keepValue;

                    object targetKey = keyValue == null ? PivotTable.NullHoldValue : keyValue;

                    PivotItem newPItem = (PivotItem)itemMap[targetKey];
                    PivotItem basePItem=null;
                    PivotItem tmpItem=null;
                    if (isAsc)
                    {
                        basePItem = newPItem;
                        tmpItem = oldPItem;
                    }
                    else
                    {
                        basePItem = oldPItem;
                        tmpItem = newPItem;
                        if (newPItem != null)
                        {
                            itemMap.Remove(targetKey);
                        }
                        if (tmpItem != null)
                        {
                            pField.PivotItems.InnerList.Add(tmpItem);
                        }
                    }

                    if (tmpItem == null)
                    {
                        // Only the non-ascending path can get here with no new item; the old item
                        // is then flagged missing.
                        if (basePItem != null)
                        {
                            basePItem.IsMissing0 = true;
                        }
                    }
                    else
                    {
                        if (basePItem != null)
                        {
                            // Hidden, detail-hidden and formula flags and the caption carry over
                            // from the old item to the new one.
                            tmpItem.IsHidden0 = basePItem.IsHidden0;
                            tmpItem.IsDetailHidden0 = basePItem.IsDetailHidden0;
                            tmpItem.IsFormula0 = basePItem.IsFormula0;
                            tmpItem._caption = basePItem._caption;
                        }
                    }
                }
                // New values with no old item are added through AddSharedItemByOrder, ordered by
                // their Index in a SortedList.
                if (isAsc == false && itemMap.Count > 0)
                {
                    int index = pField._pivotItems.Count;
                    SortedList sortedList = new SortedList(index);
                    foreach (PivotItem value in itemMap.Values)
                    {
                        sortedList.Add(value.Index, value);
                    }
                    pField._pivotItems.AddSharedItemByOrder(sortedList);
                }

                // Restores the page selection by value; a double selection also matches an int
                // item of equal value, e.g. 3.0 matches 3. A null selection with no null item sets
                // 32765; a position not below the item count, or one pointing at a missing item,
                // falls back to 0.
                if (pivotItem != null)
                {
                    var curValue = pivotItem.Value;
                    double d1 = 0;
                    bool isNum = false;
                    for (int p = 0; p < pField._pivotItems.Count; p++)
                    {
                        var item1Value = pField._pivotItems[p].Value;
                        if (curValue is double)
                        {
                            isNum = false;
                            if (item1Value is int)
                            {
                                d1 = (int)item1Value;
                                isNum = curValue.Equals(d1);
                            }
                        }

                        if (curValue != null && (isNum ||curValue.Equals(item1Value) )
                            || (curValue == null && item1Value == null))
                        {
                            pField.CurrentPageItem = (short)p;
                            break;
                        }
                        else if (curValue == null && item1Value != null && p == pField._pivotItems.Count - 1)
                        {
                            pField.CurrentPageItem = 32765;
                            break;
                        }
                    }

                    if (pField.CurrentPageItem >= pField._pivotItems.Count)
                    {
                        pField.CurrentPageItem = 0;
                    }
                    else if(pField._pivotItems[pField.CurrentPageItem].IsMissing0)
                    {
                        pField.CurrentPageItem = 0;
                    }
                }
                else if (pField._fieldType == PivotFieldType.Page && pField.CurrentPageItem == 32765 && isHasHidden)
                {
                    if (pField._pivotItems != null)
                    {
                        if (pField.IsMultipleItemSelectionAllowed)
                        {
                            //保证至少有一个不隐藏    Showpagemultipleitem
                            if (!pField.ShowAllItems)
                            {
                                pField.PivotItems.ValidShowUsed();
                            }
                            else if (pField.PivotItems.Count == 1)
                            {
                                pField.PivotItems[0].IsHidden = false;
                            }
                        }
                        else
                        {
                            int index = -1;
                            foreach (PivotItem item in pField._pivotItems)
                            {
                                index++;
                                if (!item.IsHidden && !item.IsMissing0)
                                {
                                    pField.CurrentPageItem = (short)index;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
