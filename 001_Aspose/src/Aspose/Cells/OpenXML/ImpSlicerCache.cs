/*
 * Parses one slicer cache definition part of an OOXML package into a new SlicerCache, which it
 * registers in the workbook's slicer cache collection. Read is the entry point. It checks the root
 * through DoPrepare, copies the root's name and sourceName, then passes each child to a reader for
 * the pivot table list, the tabular or OLAP data block, or the extension list. Most readers share
 * one pattern: skip the element if it is empty, otherwise step into its children, dispatch on
 * local name, and skip any child they do not recognize. Every reader writes into the slicerCache
 * field, which Read sets, so Read must run first.
 */
using Aspose.Cells.Utility;
using System;
using System.Collections.Generic;
using Aspose.Cells.Xml;
using Aspose.Cells.Slicers;

namespace Aspose.Cells.OpenXML
{
    internal class ImpSlicerCache
    {
        private String _target;
        private DataImpWhole _data;
        /// <summary>
        /// The workbook's slicer cache collection, taken once in the constructor; each call to Read
        /// adds one new cache to it.
        /// </summary>
        private SlicerCacheCollection slicerCaches;
        /// <summary>
        /// The cache being filled by the current Read call. The private readers write into it
        /// rather than receiving it as an argument, except the tabular and OLAP readers, which get
        /// it passed in as well.
        /// </summary>
        private SlicerCache slicerCache;
        /// <summary>
        /// Copied onto each cache that Read creates, before any XML is parsed.
        /// </summary>
        private String Uri;

        internal ImpSlicerCache(DataImpWhole data, String target, string uri)
        {
            Uri = uri;
            _data = data;
            _target = target;
            slicerCaches = data.Workbook.Worksheets.SlicerCaches;
        }

        /// <summary>
        /// The new cache is added to the collection before DoPrepare checks the root. If that check
        /// throws, the cache remains in the collection with only its Uri set. If the root is an
        /// empty element, Read returns with only Uri set, so name and sourceName stay unset.
        /// </summary>
        internal void Read(XmlTextReader rdr)
        {
            slicerCache = new SlicerCache(slicerCaches);
            slicerCache.Uri = Uri;
            slicerCaches.Add(slicerCache);
            DoPrepare(rdr);
            if (rdr.IsEmptyElement) return;

            if (rdr.LocalName == OoxmlLoaderCommon.slicerCacheDefinition && rdr.NodeType == XmlNodeType.Element)
            {
                // ReadDefinitionAttributes returns the cursor to the root element without
                // consuming it, so the Read call below can step into the root's children.
                ReadDefinitionAttributes(rdr);
            }

            // Moves from the root start tag to its first child, so that the loop sees the children
            // rather than the root itself.
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == OoxmlLoaderCommon.P14_pivotTables)
                {
                    ReadSlicerCachePivotTables(rdr);
                }
                else if (rdr.LocalName == OoxmlLoaderCommon.PX_data)
                {
                    ReadSlicerCacheData(rdr);
                }
                else if (rdr.LocalName == OoxmlLoaderCommon.EG_extLst)
                {
                    ReadSlicerCacheExtLst(rdr);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// Walks the root's extension list and only looks inside ext entries; any other child is
        /// skipped whole.
        /// </summary>
        private void ReadSlicerCacheExtLst(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == OoxmlLoaderCommon.EG_ext)
                {
                    ReadExt(rdr);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// Handles the extension payloads: a table-based slicer cache and the
        /// hide-items-with-no-data list. Other extension content is skipped.
        /// </summary>
        private void ReadExt(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == OoxmlLoaderCommon.X14_tableSlicerCache)
                {
                    // A tableSlicerCache marks the cache as sourced from a list object and as
                    // non-OLAP, whatever an earlier data element may have set.
                    slicerCache.isListObjectSource = true;
                    slicerCache._sourceType = SlicerDataSourceType.Non_Olap;
                    ReadTableSlicerCache(rdr);
                    // Runs after ReadTableSlicerCache, so the table id, column index, sort and
                    // filter settings are already stored on the cache when its items are built.
                    slicerCache.ConstructSlicerCacheItems();
                }
                else if (rdr.LocalName == OoxmlLoaderCommon.X14_slicerCacheHideItemsWithNoData)
                {
                    ReadslicerCacheHideItemsWithNoData(rdr);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// The list is replaced with a fresh empty one each time this element is seen, even when
        /// the element has no children, so only the last such element's entries survive.
        /// </summary>
        private void ReadslicerCacheHideItemsWithNoData(XmlTextReader rdr)
        {
            slicerCache._hiddenItems = new List<HiddenSlicerCacheLevelData>();
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == OoxmlLoaderCommon.X14_slicerCacheOlapLevelName)
                {
                    HiddenSlicerCacheLevelData hiddenSlicerCacheLevelData = new HiddenSlicerCacheLevelData();
                    // Each olapLevelName child gives one entry whose count defaults to 0 when
                    // absent. For example, two level-name children give a list of two entries in
                    // document order.
                    hiddenSlicerCacheLevelData.ItemCount = rdr.GetAttributeIntValue("count", null, 0);
                    hiddenSlicerCacheLevelData.UniqueName = rdr.GetAttribute("uniqueName", null);
                    slicerCache._hiddenItems.Add(hiddenSlicerCacheLevelData);
                }
                // Skip runs for every child, recorded or not, so the loop always moves past the
                // current child.
                rdr.Skip();
            }
        }

        /// <summary>
        /// Reads only attributes. Any child content of a tableSlicerCache element is passed over by
        /// the final Skip.
        /// </summary>
        private void ReadTableSlicerCache(XmlTextReader rdr)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case OoxmlLoaderCommon.column:
                            // The column attribute is read as an integer with 0 as the fallback
                            // passed to GetIntValue; tableId is read the same way.
                            slicerCache.tableColumnIndex = rdr.GetIntValue(0);
                            continue;
                        case OoxmlLoaderCommon.P14_tableId:
                            slicerCache.tableId = rdr.GetIntValue(0);
                            continue;
                        case OoxmlLoaderCommon.sortOrder:
                            var sortOrderStr = rdr.Value0;
                            // A natural sort order leaves sortType as it was. Descending maps to
                            // Descending, and any other value maps to Ascending.
                            if (sortOrderStr != OoxmlLoaderCommon.AscVal_natural)
                            {
                                slicerCache.sortType = sortOrderStr == OoxmlLoaderCommon.AscVal_descending ?
                                    SlicerCacheItemSortType.Descending : SlicerCacheItemSortType.Ascending;
                            }
                            continue;
                        case OoxmlLoaderCommon.customListSort:
                            slicerCache.customListSort = rdr.GetBooleanValue(true);
                            continue;
                        case OoxmlLoaderCommon.crossFilter:
                            // crossFilter maps none to None and showItemsWithNoData to
                            // ShowItemsWithNoData; any other value, including an unknown one,
                            // becomes ShowItemsWithDataAtTop. This differs from ToCrossFilterType,
                            // which maps unknown values to None.
                            if (rdr.ValueEquals(OoxmlLoaderCommon.crossFilter_none))
                            {
                                slicerCache._crossFilterType = SlicerCacheCrossFilterType.None;
                            }
                            else if (rdr.ValueEquals(OoxmlLoaderCommon.crossFilter_showItemsWithNoData))
                            {
                                slicerCache._crossFilterType = SlicerCacheCrossFilterType.ShowItemsWithNoData;
                            }
                            else
                            {
                                slicerCache._crossFilterType = SlicerCacheCrossFilterType.ShowItemsWithDataAtTop;
                            }
                            continue;
                        case OoxmlLoaderCommon.showMissing:
                            slicerCache.showAllItems = rdr.GetBooleanValue(true);
                            continue;
                    }
                }
                // Returns the cursor from the last attribute to the element itself, so the
                // IsEmptyElement test and the Skip below act on the element.
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Skip();
            }
        }

        /// <summary>
        /// Reads the data element, which holds either a tabular or an OLAP block. If both appear,
        /// the source type set by the last one wins.
        /// </summary>
        private void ReadSlicerCacheData(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                // Positions on content before the name test, so a non-element node is not compared
                // against tabular or olap.
                rdr.MoveToContent();
                if (rdr.LocalName == "tabular")
                {
                    slicerCache._sourceType = SlicerDataSourceType.Non_Olap;
                    ReadTabularData(rdr, slicerCache);
                }
                else if (rdr.LocalName == "olap")
                {
                    slicerCache._sourceType = SlicerDataSourceType.Olap;
                    ReadOlapData(rdr, slicerCache);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// pivotCacheId must be read here, before rdr.Read moves the cursor into the children. A
        /// new OlapData is attached even when the olap element is empty.
        /// </summary>
        private void ReadOlapData(XmlTextReader rdr, SlicerCache slicerCache)
        {
            slicerCache.pivotCacheX14Id = rdr.GetAttributeIntValue(OoxmlLoaderCommon.X14_pivotCacheId, null, 0);
            SlicerCacheOlap olapData = slicerCache.OlapData = new SlicerCacheOlap();

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    case OoxmlLoaderCommon.X14_levels:
                        ReadLevels(rdr, olapData);
                        break;
                    case OoxmlLoaderCommon.X14_selections:
                        ReadSelections(rdr, olapData);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Collects each level child, in document order, into the OLAP data's level list.
        /// </summary>
        private void ReadLevels(XmlTextReader rdr, SlicerCacheOlap olapData)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == OoxmlLoaderCommon.X14_level)
                {
                    ReadLevel(rdr, olapData);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// Maps a sortOrder value to a sort type, treating an unknown value the same as natural.
        /// For example, "descending" gives Descending and "xyz" gives Natural.
        /// </summary>
        private static SlicerCacheItemSortType ToSortType(string str)
        {
            switch (str)
            {
                case OoxmlLoaderCommon.AscVal_natural:
                    return SlicerCacheItemSortType.Natural;
                case OoxmlLoaderCommon.AscVal_ascending:
                    return SlicerCacheItemSortType.Ascending;
                case OoxmlLoaderCommon.AscVal_descending:
                    return SlicerCacheItemSortType.Descending;
                default:
                    // return natural type here.
                    return SlicerCacheItemSortType.Natural;
            }
        }

        /// <summary>
        /// Maps a crossFilter value to a filter type; any unrecognized value yields None.
        /// </summary>
        private static SlicerCacheCrossFilterType ToCrossFilterType(string str)
        {
            switch (str)
            {
                case OoxmlLoaderCommon.crossFilter_none:
                    return SlicerCacheCrossFilterType.None;
                case OoxmlLoaderCommon.crossFilter_showItemsWithDataAtTop:
                    return SlicerCacheCrossFilterType.ShowItemsWithDataAtTop;
                case OoxmlLoaderCommon.crossFilter_showItemsWithNoData:
                    return SlicerCacheCrossFilterType.ShowItemsWithNoData;
                default:
                    return SlicerCacheCrossFilterType.None;
            }
        }

        private void ReadLevel(XmlTextReader rdr, SlicerCacheOlap olapData)
        {
            // The level is added to the list before its attributes are read, so a level with no
            // attributes still takes its place in the list order.
            SlicerCacheLevelData slicerCacheLevelData = new SlicerCacheLevelData();
            olapData._levelDatas.Add(slicerCacheLevelData);
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case OoxmlLoaderCommon.uniqueName:
                            slicerCacheLevelData.UniqueName = rdr.Value0;
                            continue;
                        case OoxmlLoaderCommon.sourceCaption:
                            slicerCacheLevelData.Caption = rdr.Value0;
                            continue;
                        case OoxmlLoaderCommon.count:
                            // count is read as an integer with 0 as the fallback passed to
                            // GetIntValue.
                            slicerCacheLevelData.ItemCount = rdr.GetIntValue(0);
                            continue;
                        case OoxmlLoaderCommon.sortOrder:
                            slicerCacheLevelData.SortOrderType = ToSortType(rdr.Value0);
                            continue;
                        case OoxmlLoaderCommon.crossFilter:
                            slicerCacheLevelData.CrossFilterType = ToCrossFilterType(rdr.Value0);
                            continue;
                    }
                }
                rdr.MoveToElement();
            }

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                // Only ranges children are read; the level's other children are skipped.
                if (rdr.LocalName == OoxmlLoaderCommon.P14_ranges)
                {
                    ReadRanges(rdr, slicerCacheLevelData);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// Each range child becomes one SlicerCacheSiRange on the level, in document order.
        /// </summary>
        private void ReadRanges(XmlTextReader rdr, SlicerCacheLevelData levelData)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == OoxmlLoaderCommon.range)
                {
                    ReadRange(rdr, levelData);
                }
                else
                    rdr.Skip();
            }
        }

        private void ReadRange(XmlTextReader rdr, SlicerCacheLevelData levelData)
        {
            // The range is added before its items are read, so an empty range element still yields
            // an entry with no items.
            SlicerCacheSiRange slicerCacheSiRange = new SlicerCacheSiRange();
            levelData.Ranges.Add(slicerCacheSiRange);
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == OoxmlLoaderCommon.X14_i)
                {
                    ReadItem(rdr, slicerCacheSiRange);
                }
                else
                    rdr.Skip();
            }
        }

        /// <summary>
        /// Builds one OLAP item from its n, c and nd attributes. Each p child adds the value of its
        /// n attribute to Parents. For example, children p n="A" and p n="B" give Parents [A, B].
        /// </summary>
        private void ReadItem(XmlTextReader rdr, SlicerCacheSiRange range)
        {
            // The item is added to the range first, so it is kept even if it has no attributes or
            // children.
            SlicerCacheOlapItem item = new SlicerCacheOlapItem();
            range.Items.Add(item);
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case OoxmlLoaderCommon.n:
                            item.Name = rdr.Value0;
                            continue;
                        case OoxmlLoaderCommon.c:
                            item.Title = rdr.Value0;
                            continue;
                        case OoxmlLoaderCommon.nd:
                            item.NoData = rdr.GetBooleanValue(false);
                            continue;
                    }
                }
                rdr.MoveToElement();
            }

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == OoxmlLoaderCommon.X14_p)
                {
                    item.Parents.Add(rdr.GetAttribute(OoxmlLoaderCommon.n, null));
                }
                // Skip runs for every child, whether it was recorded or not.
                rdr.Skip();
            }
        }

        /// <summary>
        /// Each selection child becomes one SlicerCacheSelection, appended in document order.
        /// </summary>
        private void ReadSelections(XmlTextReader rdr, SlicerCacheOlap olapData)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == OoxmlLoaderCommon.X14_selection)
                {
                    olapData._selections.Add(ReadSelection(rdr));
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// Reads the selection name from n, then collects the n attribute of each p child into
        /// Parents, the same way ReadItem does. An empty selection returns with Parents empty.
        /// </summary>
        private SlicerCacheSelection ReadSelection(XmlTextReader rdr)
        {
            SlicerCacheSelection slicerCacheSelection = new SlicerCacheSelection();
            slicerCacheSelection.Name = rdr.GetAttribute(OoxmlLoaderCommon.n, null);
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return slicerCacheSelection;
            }
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == OoxmlLoaderCommon.X14_p)
                {
                    string value = rdr.GetAttribute(OoxmlLoaderCommon.n, null);
                    slicerCacheSelection.Parents.Add(value);
                }
                rdr.Skip();
            }
            return slicerCacheSelection;
        }

        /// <summary>
        /// Reads the tabular block's attributes, then its items list and its extension list.
        /// </summary>
        private void ReadTabularData(XmlTextReader rdr, SlicerCache slicerCache)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case OoxmlLoaderCommon.pivotCacheId:
                            slicerCache.pivotCacheX14Id = rdr.GetIntValue(0);
                            continue;
                        case OoxmlLoaderCommon.sortOrder:
                            // Unlike ReadTableSlicerCache, any sortOrder value other than
                            // descending, natural included, sets Ascending here.
                            slicerCache.sortType = rdr.ValueEquals(OoxmlLoaderCommon.AscVal_descending) ?
                                SlicerCacheItemSortType.Descending : SlicerCacheItemSortType.Ascending;
                            continue;
                        case OoxmlLoaderCommon.customListSort:
                            slicerCache.customListSort = rdr.GetBooleanValue(true);
                            continue;
                        case OoxmlLoaderCommon.crossFilter:
                            // Uses the same crossFilter mapping as ReadTableSlicerCache: none,
                            // showItemsWithNoData, and every other value becomes
                            // ShowItemsWithDataAtTop.
                            if (rdr.ValueEquals(OoxmlLoaderCommon.crossFilter_none))
                            {
                                slicerCache._crossFilterType = SlicerCacheCrossFilterType.None;
                            }
                            else if (rdr.ValueEquals(OoxmlLoaderCommon.crossFilter_showItemsWithNoData))
                            {
                                slicerCache._crossFilterType = SlicerCacheCrossFilterType.ShowItemsWithNoData;
                            }
                            else
                            {
                                slicerCache._crossFilterType = SlicerCacheCrossFilterType.ShowItemsWithDataAtTop;
                            }
                            continue;
                        case OoxmlLoaderCommon.showMissing:
                            slicerCache.showAllItems = rdr.GetBooleanValue(true);
                            continue;
                    }
                }
                rdr.MoveToElement();
            }

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                rdr.MoveToContent();
                if (rdr.LocalName == OoxmlLoaderCommon.items)
                {
                    ReadTabularCacheItems(rdr, slicerCache);
                }
                else if (rdr.LocalName == OoxmlLoaderCommon.EG_extLst)
                {
                    // A non-empty extLst is kept as outer XML text in keepTabularExtLst instead of
                    // being parsed. An empty extLst is skipped and keeps nothing.
                    if (!rdr.IsEmptyElement)
                        slicerCache.keepTabularExtLst = rdr.ReadOuterXml();
                    else
                        rdr.Skip();
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// Each i child becomes one slicer cache item; other children are skipped.
        /// </summary>
        private void ReadTabularCacheItems(XmlTextReader rdr, SlicerCache slicerCache)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                rdr.MoveToContent();
                if (rdr.LocalName == "i")
                {
                    ReadTabularCacheItem(rdr, slicerCache);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// The item is built against the cache's item collection and appended before its attributes
        /// are read, so item order follows document order.
        /// </summary>
        private void ReadTabularCacheItem(XmlTextReader rdr, SlicerCache slicerCache)
        {
            SlicerCacheItem slicerCacheItem = new SlicerCacheItem(slicerCache.SlicerCacheItems);
            slicerCache.SlicerCacheItems.Add(slicerCacheItem);
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case OoxmlLoaderCommon.x:
                            // x is read as an integer with 0 as the fallback passed to
                            // GetIntValue; s and nd are read as booleans with false passed.
                            slicerCacheItem._IndexInCacheField = rdr.GetIntValue(0);
                            continue;
                        case OoxmlLoaderCommon.s:
                            slicerCacheItem._IsSelected = rdr.GetBooleanValue(false);
                            continue;
                        case OoxmlLoaderCommon.nd:
                            slicerCacheItem._nd = rdr.GetBooleanValue(false);
                            continue;
                    }
                }
                rdr.MoveToElement();
            }
            // Skip consumes the whole i element, including any children, which are not read.
            rdr.Skip();
        }

        /// <summary>
        /// Reads the list of pivot tables the slicer cache is linked to; each pivotTable child adds
        /// one reference.
        /// </summary>
        private void ReadSlicerCachePivotTables(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                rdr.MoveToContent();
                if (rdr.LocalName == OoxmlLoaderCommon.P14_pivotTable)
                {
                    ReadSlicerCachePivotTable(rdr);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// The reference is created against the cache's pivot table collection and appended before
        /// its tabId and name attributes are read.
        /// </summary>
        private void ReadSlicerCachePivotTable(XmlTextReader rdr)
        {
            SlicerCachePivotTableRef slicerCachePivotTableRef = new SlicerCachePivotTableRef(slicerCache.SlicerCachePivotTables);
            slicerCache.SlicerCachePivotTables.Add(slicerCachePivotTableRef);
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case OoxmlLoaderCommon.tabId:
                            slicerCachePivotTableRef.TabId = rdr.GetIntValue(0);
                            continue;
                        case OoxmlLoaderCommon.name_atr:
                            slicerCachePivotTableRef.Name = rdr.GetStringValue();
                            continue;
                    }
                }
                rdr.MoveToElement();
            }
            // Skip consumes the pivotTable element and any content it has.
            rdr.Skip();
        }

        /// <summary>
        /// Copies name and sourceName from the root onto the cache and returns the cursor to the
        /// root element without consuming it. When the root is empty, Read has already returned, so
        /// this method is never reached in that case.
        /// </summary>
        private void ReadDefinitionAttributes(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case OoxmlLoaderCommon.name_atr:
                            slicerCache.name = rdr.GetStringValue();
                            break;
                        case OoxmlLoaderCommon.sourceName:
                            slicerCache.sourceName = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
        }

        /// <summary>
        /// MoveToContent moves past any leading non-content nodes. The root must then be a
        /// slicerCacheDefinition element; any other element throws a CellsException of type
        /// InvalidData.
        /// </summary>
        private void DoPrepare(XmlTextReader tr)
        {
            tr.MoveToContent();
            if (tr.NodeType != XmlNodeType.Element || tr.LocalName != OoxmlLoaderCommon.slicerCacheDefinition)
            {
                throw new CellsException(ExceptionType.InvalidData, "slicerCacheDefinition root element eror");
            }
        }
    }
}
