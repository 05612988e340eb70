/*
 * Finds or builds a CachedAreaWrapper for a requested range, and decides which cached wrappers may
 * replace others. GetCachedAreaWrapper works in phases. It handles an empty AreaWrapperCache
 * first. When variable cells exist, it then searches the table formula RawAreaWrapperCache. It
 * then sorts each AreaWrapperCache entry on the same supbook and sheet by how its area meets the
 * requested one. It prefers an initialized equal or surrounding wrapper, then expands or shifts
 * the best overlapping one, then initializes or creates a wrapper for the exact area. When
 * CircularArray.Add returns a displaced wrapper, OnRemoved lets it take the slot of a wrapper it
 * can replace.
 */
using System;
using System.Collections;
using Aspose.Cells.Collections;
using Aspose.Cells.CellsSs;

namespace Aspose.Cells.FormulaModel
{
    internal partial class CachedAreaWrapper
    {
        /// <summary>
        /// Returns false for data types 17, 18, 33 and 34, and true for any type not listed. Types
        /// 19 and 35 map the requested rows, and types 20 and 36 the requested columns, to indexes
        /// of the BoolArray in slot 3 of _data, counted from RangeArea and _rowBase or _colBase.
        /// They return true only when no flag in that span is set. Example: RangeArea.StartRow 10,
        /// _rowBase 0, rows 8..12 (Height 5) give start -2, end 3, clipped to 0..3.
        /// </summary>
        internal bool VarCellsApplicable(CellArea ca)
        {
            switch (_dataType)
            {
                case 17:
                case 18:
                case 33:
                case 34:
                    return false;
                case 19:
                case 35:
                    int start = ca.StartRow - RangeArea.StartRow - _rowBase;
                    int end = start + ca.Height;
                    // A span that ends at or before index 0 touches no flag and passes at once. A
                    // span that starts before the array is clipped to index 0.
                    if (start < 0)
                    {
                        if (end <= 0)
                        {
                            return true;
                        }

                        start = 0;
                    }

                    var bI = (BoolArray)((object[])_data)[3];
                    // Type 35 keeps its flags in the second half of the BoolArray, so both ends
                    // move by half its length: with a 20-entry array, 0..3 becomes 10..13.
                    if (_dataType == 35)
                    {
                        var half = bI.Length / 2;
                        start += half;
                        end += half;
                    }

                    // Clipping the end keeps ContainsTrue inside the array; it receives the count
                    // end - start.
                    if (end > bI.Length)
                    {
                        end = bI.Length;
                    }

                    return !bI.ContainsTrue(start, end - start);
                case 20:
                case 36:
                    // Same mapping for columns, using StartColumn, Width and _colBase, with type
                    // 36 using the second half.
                    start = ca.StartColumn - RangeArea.StartColumn - _colBase;
                    end = start + ca.Width;
                    if (start < 0)
                    {
                        if (end <= 0)
                        {
                            return true;
                        }

                        start = 0;
                    }

                    var bJ = (BoolArray)((object[])_data)[3];
                    if (_dataType == 36)
                    {
                        var half = bJ.Length / 2;
                        start += half;
                        end += half;
                    }

                    if (end > bJ.Length)
                    {
                        end = bJ.Length;
                    }

                    return !bJ.ContainsTrue(start, end - start);
            }

            return true;
        }

        /// <summary>
        /// Same test as the CellArea overload, on a start and count already relative to the
        /// BoolArray. Example: start -3, count 5 becomes start 0, count 2, while start -3, count 3
        /// ends at 0 and returns true.
        /// </summary>
        bool VarCellsApplicable(int start, int count)
        {
            if (start < 0)
            {
                if (start + count <= 0)
                {
                    return true;
                }

                count += start;
                start = 0;
            }

            BoolArray ba = (BoolArray)((object[])_data)[3];
            // (_dataType & 48) == 32 selects types 32 to 47, such as 35 and 36, whose flags sit in
            // the second half of the array.
            if ((_dataType & 48) == 32)
            {
                start += ba.Length / 2;
            }

            // A single cell is read directly. For longer spans the count is cut so the span ends
            // at the last index of the array.
            return count == 1
                ? !ba[start]
                : !ba.ContainsTrue(
                    start,
                    start + count > ba.Length ? ba.Length - start : count);
        }

        /// <summary>
        /// Compares this 2D wrapper, whose 1D parts are in slot 0 of _data, with a wrapper whose
        /// _data is a single 1D part. The result is false when count exceeds 4 and more than two
        /// parts remain from dataOffset. Otherwise it is true unless the other part is a light
        /// cache and the part at dataOffset is not.
        /// </summary>
        bool Replaceable2D1D(CachedAreaWrapper another, int dataOffset, int count)
        {
            IFormulaArray1DWrapper[] mas = (IFormulaArray1DWrapper[])((object[])_data)[0];
            if (count > 4 && mas.Length - dataOffset > 2)
            {
                return false;
            }

            return !IsLightCache((IFormulaArray1DWrapper)another._data) || IsLightCache(mas[dataOffset]);
        }

        /// <summary>
        /// Compares two 2D wrappers whose parts are offset by dataOffset. The result is true when
        /// the other's parts do not overlap this one's, or when fewer than half of the other's
        /// parts are light caches. It is also true when twice this wrapper's light parts in the
        /// overlap exceed the other's light count. Otherwise it is true only if the other's parts
        /// reach past either end. Example: the other has 4 parts, 3 light; 2 light parts here give
        /// 4 &gt; 3, so true.
        /// </summary>
        bool Replaceable2D(CachedAreaWrapper another, int dataOffset)
        {
            IFormulaArray1DWrapper[] mas = (IFormulaArray1DWrapper[])((object[])_data)[0];
            if (dataOffset >= mas.Length)
            {
                return true;
            }

            IFormulaArray1DWrapper[] bas = (IFormulaArray1DWrapper[])((object[])another._data)[0];
            // A negative sum means every part of the other wrapper lies before this wrapper's
            // first part.
            if (dataOffset + bas.Length < 0)
            {
                return true;
            }

            int switchTo = 0;
            foreach (IFormulaArray1DWrapper bai in bas)
            {
                if (IsLightCache(bai))
                {
                    switchTo++;
                }
            }

            // (x << 1) < n tests x < n / 2 without division; for example 1 light part of 3 gives 2
            // < 3.
            if ((switchTo << 1) < bas.Length)
            {
                return true;
            }

            // Only indexes present in both arrays are counted, from max(0, dataOffset) up to the
            // smaller end.
            int end = Math.Min(dataOffset + bas.Length, mas.Length);
            int switchFrom = 0;
            for (int i = Math.Max(0, dataOffset); i < end; i++)
            {
                if (IsLightCache(mas[i]))
                {
                    switchFrom++;
                }
            }

            if ((switchFrom << 1) > switchTo)
            {
                return true;
            }

            return (dataOffset < 0 || (dataOffset + bas.Length > mas.Length));
        }

        /// <summary>
        /// True when fewer than half of the other wrapper's 1D parts are light caches; this
        /// wrapper's own parts are not examined. Example: 2 light of 5 gives 4 &lt; 5, so true.
        /// </summary>
        bool ReplaceableDD(CachedAreaWrapper another)
        {
            IFormulaArray1DWrapper[] bas = (IFormulaArray1DWrapper[])((object[])another._data)[0];
            int lightCacheCount = 0;
            foreach (IFormulaArray1DWrapper bai in bas)
            {
                if (IsLightCache(bai))
                {
                    lightCacheCount++;
                }
            }

            return (lightCacheCount << 1) < bas.Length;
        }

        /// <summary>
        /// False when the other, single-part wrapper is a light cache, or when its window fails to
        /// cover its index 0 (dataOffsetA above 0, or dataOffsetA + count at or below 0). Otherwise
        /// true only if every part of this wrapper in the count-long window from dataOffsetT,
        /// clipped to mas, is a light cache.
        /// </summary>
        bool Replaceable2D1D(CachedAreaWrapper another, int dataOffsetT, int dataOffsetA, int count)
        {
            if (dataOffsetA > 0 || dataOffsetA + count <= 0 || IsLightCache((IFormulaArray1DWrapper)another._data))
            {
                return false;
            }

            IFormulaArray1DWrapper[] mas = (IFormulaArray1DWrapper[])((object[])_data)[0];
            int end = Math.Min(dataOffsetT + count, mas.Length);
            for (int i = Math.Max(0, dataOffsetT); i < end; i++)
            {
                if (!IsLightCache(mas[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Compares count-long windows of both wrappers, from dataOffsetT here and dataOffsetA in
        /// the other. A window of this wrapper that lies wholly before or after its parts gives
        /// true, and such a window of the other gives false. Otherwise both windows are clipped and
        /// the result is true only when the other's window holds more parts that are not light
        /// caches. Example: 1 such part here, 2 there, so true.
        /// </summary>
        bool Replaceable2D(CachedAreaWrapper another, int dataOffsetT, int dataOffsetA, int count)
        {
            int endT = dataOffsetT + count;
            if (endT <= 0)
            {
                return true;
            }

            int endA = dataOffsetA + count;
            if (endA <= 0)
            {
                return false;
            }

            IFormulaArray1DWrapper[] mas = (IFormulaArray1DWrapper[])((object[])_data)[0];
            if (dataOffsetT >= mas.Length)
            {
                return true;
            }

            IFormulaArray1DWrapper[] bas = (IFormulaArray1DWrapper[])((object[])another._data)[0];
            if (dataOffsetA >= bas.Length)
            {
                return false;
            }

            if (dataOffsetT < 0)
            {
                dataOffsetT = 0;
            }

            if (dataOffsetA < 0)
            {
                dataOffsetA = 0;
            }

            if (endT > mas.Length)
            {
                endT = mas.Length;
            }

            if (endA > bas.Length)
            {
                endA = bas.Length;
            }

            // Both counters count parts that are not light caches.
            int lightCacheCountT = 0;
            for (; dataOffsetT < endT; dataOffsetT++)
            {
                if (!IsLightCache(mas[dataOffsetT]))
                {
                    lightCacheCountT++;
                }
            }

            int lightCacheCountA = 0;
            for (; dataOffsetA < endA; dataOffsetA++)
            {
                if (!IsLightCache(bas[dataOffsetA]))
                {
                    lightCacheCountA++;
                }
            }

            return lightCacheCountA > lightCacheCountT;
        }

        /// <summary>
        /// The single-row test comes first, so an area passing both tests returns true. This
        /// wrapper's window spans ca.Height parts from dataOffsetT and the other's spans ca.Width
        /// parts from dataOffsetA. After the same clipping as Replaceable2D, more non-light parts
        /// in the other window give true. Otherwise the result is Height &lt; 2 * Width. Example: 3
        /// and 3 non-light parts, Height 5, Width 3 give 5 &lt; 6, so true.
        /// </summary>
        bool ReplaceableDD(CachedAreaWrapper another, int dataOffsetT, int dataOffsetA, CellArea ca)
        {

            if (ca.IsSingleRow)
            {
                return true;
            }
            else if (ca.IsSingleColumn)
            {
                return false;
            }

            int endT = dataOffsetT + ca.Height;
            if (endT <= 0)
            {
                return true;
            }

            int endA = dataOffsetA + ca.Width;
            if (endA <= 0)
            {
                return false;
            }

            IFormulaArray1DWrapper[] mas = (IFormulaArray1DWrapper[])((object[])_data)[0];
            if (dataOffsetT >= mas.Length)
            {
                return true;
            }

            IFormulaArray1DWrapper[] bas = (IFormulaArray1DWrapper[])((object[])another._data)[0];
            if (dataOffsetA >= bas.Length)
            {
                return false;
            }

            if (dataOffsetT < 0)
            {
                dataOffsetT = 0;
            }

            if (dataOffsetA < 0)
            {
                dataOffsetA = 0;
            }

            if (endT > mas.Length)
            {
                endT = mas.Length;
            }

            if (endA > bas.Length)
            {
                endA = bas.Length;
            }

            int lightCacheCountT = 0;
            for (; dataOffsetT < endT; dataOffsetT++)
            {
                if (!IsLightCache(mas[dataOffsetT]))
                {
                    lightCacheCountT++;
                }
            }

            int lightCacheCountA = 0;
            for (; dataOffsetA < endA; dataOffsetA++)
            {
                if (!IsLightCache(bas[dataOffsetA]))
                {
                    lightCacheCountA++;
                }
            }

            return lightCacheCountA <= lightCacheCountT ? (ca.Height < (ca.Width << 1)) : true;
        }

        /// <summary>
        /// Uses the same area as the cached area and, through RangeReference.CreateInstance, as the
        /// requested range.
        /// </summary>
        internal static IRangeDataWrapperFormulaNode GetCachedAreaWrapper(FormulaCalcRelInfo relInfo, int supbookIndex,
            int sheetIndex, CellArea wrapperArea, bool forceInit)
        {
            return GetCachedAreaWrapper(relInfo, supbookIndex, sheetIndex, wrapperArea,
                RangeReference.CreateInstance(wrapperArea), forceInit);
        }

        /// <summary>
        /// Takes supbook and first sheet from the range's external sheet when there is one, else
        /// the internal supbook and relInfo's sheet. Either way the range's own CellArea is also
        /// the cached area.
        /// </summary>
        internal static IRangeDataWrapperFormulaNode GetCachedAreaWrapper(FormulaCalcRelInfo relInfo,
            RangeReference wrapperRange, bool forceInit)
        {
            var es = wrapperRange.GetExternalSheetForCalc(relInfo);
            if (es != null)
            {
                return GetCachedAreaWrapper(relInfo, es.SupbookIndex, es.FirstSheet, wrapperRange.ToCellArea(),
                    wrapperRange, forceInit);
            }

            return GetCachedAreaWrapper(relInfo, relInfo.Cache.InternalSupbook, relInfo.SheetIndex,
                wrapperRange.ToCellArea(), wrapperRange, forceInit);
        }
        /// <summary>
        /// cachedArea is the block to cache and wrapperRange the part requested from it. The node
        /// returned comes from GetWrapper on the chosen wrapper, or is a wrapper's raw _data when
        /// that wrapper is left uninitialized. The last GetWrapper argument is true only for an
        /// initialized wrapper found already cached with an equal or surrounding area.
        /// </summary>
        internal static IRangeDataWrapperFormulaNode GetCachedAreaWrapper(FormulaCalcRelInfo relInfo, int supbookIndex,
            int sheetIndex, CellArea cachedArea, RangeReference wrapperRange, bool forceInit)
        {
            bool hasVarCells = relInfo.Cache.HasVariableCells;
            CircularArray wrapperCache = relInfo.Cache.AreaWrapperCache;
            // In this method a _dataType of 0 marks a wrapper whose data is not initialized: it
            // either gets InitData or has its raw _data returned. A wrapper that is non-zero
            // straight after construction is cached and used at once.
            if (wrapperCache.IsEmpty)
            {
                CachedAreaWrapper firstWrapper = new CachedAreaWrapper(CellArea.CreateCellArea(cachedArea),
                    supbookIndex, sheetIndex, relInfo);
                if (firstWrapper._dataType != 0)
                {
                    wrapperCache.Add(firstWrapper);
                    return firstWrapper.GetWrapper(wrapperRange, relInfo, false);
                }

                // Without forceInit or CacheForShare, InitData is not run: the wrapper is cached
                // as is and its _data node is returned.
                if (!forceInit && !relInfo.CacheForShare)
                {
                    wrapperCache.Add(firstWrapper);
                    return (IRangeDataWrapperFormulaNode)firstWrapper._data;
                }

                // Without variable cells the wrapper is initialized, cached and used directly.
                if (!hasVarCells)
                {
                    firstWrapper.InitData(relInfo);
                    wrapperCache.Add(firstWrapper);
                    return firstWrapper.GetWrapper(wrapperRange, relInfo, false);
                }

                // With variable cells and the whole area requested, a wrapper that holds formulas
                // goes to the table formula raw cache. AreaWrapperCache gets a separate wrapper
                // built on the _data node read before InitData.
                if (wrapperRange.Equals(cachedArea))
                {
                    IRangeDataWrapperFormulaNode rawData = (IRangeDataWrapperFormulaNode)firstWrapper._data;
                    firstWrapper.InitData(relInfo);
                    if (firstWrapper.HasFormula)
                    {
                        relInfo.Cache.TableFormulaCache.RawAreaWrapperCache.Add(firstWrapper);
                        wrapperCache.Add(new CachedAreaWrapper(CellArea.CreateCellArea(cachedArea), supbookIndex,
                            sheetIndex, rawData));
                        return firstWrapper.GetWrapper(wrapperRange, relInfo, false);
                    }
                }
                else
                {
                    // For a sub-range, AreaWrapperCache gets a new wrapper for just wrapperRange.
                    // It is used if it came out initialized; otherwise the full wrapper that holds
                    // formulas serves the request.
                    firstWrapper.InitData(relInfo);
                    if (firstWrapper.HasFormula)
                    {
                        relInfo.Cache.TableFormulaCache.RawAreaWrapperCache.Add(firstWrapper);
                        CachedAreaWrapper rangeWrapper = new CachedAreaWrapper(wrapperRange.ToCellArea(),
                            supbookIndex, sheetIndex, relInfo);
                        wrapperCache.Add(rangeWrapper);
                        if (rangeWrapper._dataType != 0)
                        {
                            return rangeWrapper.GetWrapper(wrapperRange, relInfo, false);
                        }

                        return firstWrapper.GetWrapper(wrapperRange, relInfo, false);
                    }
                }

                // Reached when the initialized wrapper has no formulas; it is cached in
                // AreaWrapperCache like any other.
                wrapperCache.Add(firstWrapper);
                return firstWrapper.GetWrapper(wrapperRange, relInfo, false);
            }

            // wrapperArea stays Empty without variable cells; only the variable cell checks read
            // it.
            CellArea wrapperArea = CellArea.Empty;
            // With variable cells, the table formula raw cache is searched first for a same
            // supbook and sheet wrapper whose area equals or surrounds the request.
            if (hasVarCells)
            {
                wrapperArea = wrapperRange.ToCellArea();
                CircularArray rawWrapperCache = relInfo.Cache.TableFormulaCache.RawAreaWrapperCache;
                if (!rawWrapperCache.IsEmpty)
                {
                    System.Collections.IEnumerator re = rawWrapperCache.GetEnumerator();
                    // Set lazily to twice the requested cell count. An uninitialized surrounding
                    // wrapper is initialized only if its area is no larger; for example a 50-cell
                    // request allows up to 100 cells.
                    long limitedCountForInit = -1;

                    while (re.MoveNext())
                    {
                        CachedAreaWrapper rawAreaWrapper = (CachedAreaWrapper)re.Current;
                        if (rawAreaWrapper.SupbookIndex != supbookIndex || rawAreaWrapper.SheetIndex != sheetIndex)
                        {
                            continue;
                        }

                        AreaIntersectType eType = rawAreaWrapper.RangeArea.GetIntersectType(wrapperArea);
                        if (eType == AreaIntersectType.Equal)
                        {
                            // A hit is moved to the last position of its CircularArray, as is done
                            // with each reused wrapper below.
                            rawWrapperCache.MoveToLast(rawAreaWrapper);

                            if (rawAreaWrapper._dataType == 0)
                            {
                                rawAreaWrapper.InitData(relInfo);
                            }

                            return rawAreaWrapper.GetWrapper(wrapperRange, relInfo, false);
                        }
                        else if (eType == AreaIntersectType.Surround)
                        {
                            if (rawAreaWrapper._dataType == 0)
                            {
                                if (limitedCountForInit < 0)
                                {
                                    limitedCountForInit = wrapperArea.CountLarge << 1;
                                }

                                if (rawAreaWrapper.RangeArea.CountLarge > limitedCountForInit)
                                {
                                    continue;
                                }

                                rawAreaWrapper.InitData(relInfo);
                            }

                            rawWrapperCache.MoveToLast(rawAreaWrapper);

                            return rawAreaWrapper.GetWrapper(wrapperRange, relInfo, false);
                        }
                    }
                }
            }

            // Scan state: foundEqual is an uninitialized wrapper with the same area, and
            // foundSurround is the preferred initialized surrounding wrapper. alReplaceable
            // collects the wrappers classed BeSurrounded, and foundPartlyIntersected is the best
            // candidate to grow or shift.
            CachedAreaWrapper foundEqual = null;
            CachedAreaWrapper foundSurround = null;
            IEnumerator en = wrapperCache.GetEnumerator();
            ArrayList alReplaceable = null;
            CachedAreaWrapper foundPartlyIntersected = null;
            // The bar starts at half the requested cell count minus one, so a candidate must cover
            // more cells than that. Each accepted initialized candidate raises the bar to its own
            // count. Example: a 100-cell area starts the bar at 49.
            long cachedAreaWrapperLimitedCount = (cachedArea.CountLarge >> 1) - 1;
            // True when the current candidate is an initialized BeSurrounded wrapper, which is
            // later expanded. A PartlyIntersected candidate resets it to false and is later
            // shifted.
            bool searchInitialized = false;
            while (en.MoveNext())
            {
                CachedAreaWrapper areaWrapper = (CachedAreaWrapper)en.Current;
                if (areaWrapper.SupbookIndex != supbookIndex || areaWrapper.SheetIndex != sheetIndex)
                {
                    continue;
                }

                AreaIntersectType eType = areaWrapper.RangeArea.GetIntersectType(cachedArea);
                switch (eType)
                {
                    case AreaIntersectType.Equal:
                        // An equal but uninitialized wrapper is only remembered while the scan
                        // looks for a better source.
                        if (areaWrapper._dataType == 0)
                        {
                            foundEqual = areaWrapper;
                            continue;
                        }
                        else
                        {
                            // An initialized equal wrapper is returned at once without variable
                            // cells, or when none of its flags fall in the requested range.
                            if (hasVarCells)
                            {
                                if (areaWrapper.VarCellsApplicable(wrapperArea))
                                {
                                    wrapperCache.MoveToLast(areaWrapper);
                                    return areaWrapper.GetWrapper(wrapperRange, relInfo, true);
                                }
                                else
                                {
                                    // The cached values conflict with the variable cells. A fresh
                                    // wrapper for the requested range goes to the table formula
                                    // cache. An uninitialized one returns its _data as is.
                                    var tableFormulaCachedAreaWrapper =
                                        new CachedAreaWrapper(wrapperArea, supbookIndex, sheetIndex, relInfo);
                                    relInfo.Cache.TableFormulaCache.RawAreaWrapperCache.Add(
                                        tableFormulaCachedAreaWrapper);
                                    if (tableFormulaCachedAreaWrapper._dataType != 0)
                                    {
                                        return tableFormulaCachedAreaWrapper.GetWrapper(wrapperRange, relInfo, false);
                                    }

                                    return (IRangeDataWrapperFormulaNode)tableFormulaCachedAreaWrapper._data;
                                }

                            }
                            else
                            {
                                wrapperCache.MoveToLast(areaWrapper);
                                return areaWrapper.GetWrapper(wrapperRange, relInfo, true);
                            }
                        }
                    case AreaIntersectType.Surround:
                        // A surrounding wrapper is skipped when uninitialized, of type 5, or in
                        // conflict with the variable cells. Among the others, Replaceable decides
                        // whether it takes over from the one kept so far.
                        if (areaWrapper._dataType == 0 || areaWrapper._dataType == 5
                                                       || hasVarCells && !areaWrapper.VarCellsApplicable(wrapperArea))
                        {
                            continue;
                        }

                        if (foundSurround == null || areaWrapper.Replaceable(foundSurround, cachedArea))
                        {
                            foundSurround = areaWrapper;
                            continue;
                        }

                        continue;
                    case AreaIntersectType.BeSurrounded:
                        // With variable cells, these data types are never used as sources for a
                        // larger area.
                        if (hasVarCells)
                        {
                            switch (areaWrapper._dataType)
                            {
                                case 0:
                                case 5:
                                case 17:
                                case 18:
                                case 19:
                                case 20:
                                case 33:
                                case 34:
                                case 35:
                                case 36:
                                    continue;
                            }
                        }

                        if (alReplaceable == null)
                        {
                            alReplaceable = new ArrayList(4);
                        }

                        // The other wrappers classed BeSurrounded are all kept as candidates for
                        // removal, including type 5 and uninitialized ones.
                        alReplaceable.Add(areaWrapper);
                        if (areaWrapper._dataType != 5)
                        {
                            // Only a wrapper that shares a corner with the requested area can be
                            // expanded: a matching start or end row together with a matching start
                            // or end column.
                            if (areaWrapper.RangeArea.StartRow == cachedArea.StartRow &&
                                (areaWrapper.RangeArea.StartColumn == cachedArea.StartColumn ||
                                 areaWrapper.RangeArea.EndColumn == cachedArea.EndColumn)
                                || areaWrapper.RangeArea.EndRow == cachedArea.EndRow &&
                                (areaWrapper.RangeArea.StartColumn == cachedArea.StartColumn ||
                                 areaWrapper.RangeArea.EndColumn == cachedArea.EndColumn))
                            {
                                //   By this means, only one CachedAreaWrapper will be record with the biggest area
                                long count = areaWrapper.RangeArea.CountLarge;
                                if (count > cachedAreaWrapperLimitedCount)
                                {
                                    // An initialized wrapper raises the bar and becomes the
                                    // candidate. An uninitialized one is kept only when there is
                                    // no candidate yet, and it leaves the bar unchanged.
                                    if (areaWrapper._dataType != 0)
                                    {
                                        cachedAreaWrapperLimitedCount = count;
                                        foundPartlyIntersected = areaWrapper;
                                        searchInitialized = true;
                                    }
                                    else if (foundPartlyIntersected == null)
                                    {
                                        foundPartlyIntersected = areaWrapper;
                                    }
                                }
                            }
                        }

                        continue;
                    case AreaIntersectType.PartlyIntersected:
                        if (hasVarCells)
                        {
                            switch (areaWrapper._dataType)
                            {
                                case 0:
                                case 5:
                                case 17:
                                case 18:
                                case 19:
                                case 20:
                                case 33:
                                case 34:
                                case 35:
                                case 36:
                                    continue;
                            }
                        }

                        if (areaWrapper._dataType == 5)
                        {
                            continue;
                        }

                        // withIntersected is the cell count of the overlap and withUnion that of
                        // the box bounding both areas. Example: wrapper rows 0..9 in column 0 and
                        // request rows 5..14 in column 0 give an overlap of 5 and a union of 15.
                        int withIntersected =
                            (Math.Min(areaWrapper.RangeArea.EndRow, cachedArea.EndRow) -
                             Math.Max(areaWrapper.RangeArea.StartRow, cachedArea.StartRow) + 1) *
                            (Math.Min(areaWrapper.RangeArea.EndColumn, cachedArea.EndColumn) -
                             Math.Max(areaWrapper.RangeArea.StartColumn, cachedArea.StartColumn) + 1);
                        if (withIntersected <= cachedAreaWrapperLimitedCount)
                        {
                            continue;
                        }

                        int withUnion = (Math.Max(areaWrapper.RangeArea.EndRow, cachedArea.EndRow) -
                                         Math.Min(areaWrapper.RangeArea.StartRow, cachedArea.StartRow) + 1) *
                                        (Math.Max(areaWrapper.RangeArea.EndColumn, cachedArea.EndColumn) -
                                         Math.Min(areaWrapper.RangeArea.StartColumn, cachedArea.StartColumn) + 1);
                        // The candidate is dropped when half the cells it would add to reach the
                        // union is at least the requested cells it misses. In the example, (15 -
                        // 10) >> 1 = 2 is below 10 - 5 = 5, so it stays, and 5 also beats the
                        // 10-cell bar of 4.
                        if (((withUnion - areaWrapper.RangeArea.CountLarge) >> 1) >=
                            (cachedArea.CountLarge - withIntersected))
                        {
                            continue;
                        }

                        //  By this means, only one CachedAreaWrapper will be record with the biggest area
                        if (areaWrapper._dataType != 0)
                        {
                            // searchInitialized set to false sends this candidate to Shift instead
                            // of Expand.
                            cachedAreaWrapperLimitedCount = withIntersected;
                            foundPartlyIntersected = areaWrapper;
                            searchInitialized = false;
                        }
                        else if (foundPartlyIntersected == null)
                        {
                            foundPartlyIntersected = areaWrapper;
                        }

                        continue;
                }
            }

            // When a surrounding wrapper is used, any equal uninitialized wrapper is removed along
            // with it and the surrounding one is added back. With no such wrapper it is just moved
            // last.
            if (foundSurround != null)
            {
                if (foundEqual != null)
                {
                    ArrayList removed = new ArrayList(2);
                    removed.Add(foundSurround);
                    removed.Add(foundEqual);
                    wrapperCache.Remove(removed);
                    wrapperCache.Add(foundSurround);
                }
                else
                {
                    wrapperCache.MoveToLast(foundSurround);
                }

                return foundSurround.GetWrapper(wrapperRange, relInfo, true);
            }
            else if (searchInitialized)
            {
                // RefactorData runs on the candidate before Expand is asked to cover cachedArea. A
                // different wrapper returned by Expand goes to the table formula raw cache, not to
                // AreaWrapperCache. A null result falls through to the equal or new wrapper
                // handling below, as it does for Shift.
                foundPartlyIntersected.RefactorData(relInfo);
                CachedAreaWrapper ex = foundPartlyIntersected.Expand(cachedArea, relInfo);
                if (ex != null)
                {
                    if (!ReferenceEquals(ex, foundPartlyIntersected))
                    {
                        relInfo.Cache.TableFormulaCache.RawAreaWrapperCache.Add(ex);
                        return ex.GetWrapper(wrapperRange, relInfo, false);
                    }

                    if (foundEqual != null)
                    {
                        wrapperCache.Remove(foundEqual);
                    }

                    wrapperCache.MoveToLast(foundPartlyIntersected);

                    return foundPartlyIntersected.GetWrapper(wrapperRange, relInfo, false);
                }
            }
            else if (foundPartlyIntersected != null && foundPartlyIntersected._dataType != 0)
            {
                foundPartlyIntersected.RefactorData(relInfo);
                CachedAreaWrapper sf = foundPartlyIntersected.Shift(cachedArea, relInfo);
                if (sf != null)
                {
                    // The high bit of _dataType is cleared, keeping the low seven bits, and such a
                    // shifted wrapper goes to the table formula raw cache instead of
                    // AreaWrapperCache.
                    if ((sf._dataType & 128) != 0)
                    {
                        sf._dataType = (byte)(sf._dataType & 0x7F);
                        relInfo.Cache.TableFormulaCache.RawAreaWrapperCache.Add(sf);
                        return sf.GetWrapper(wrapperRange, relInfo, false);
                    }

                    // The shifted wrapper replaces any equal uninitialized one. The candidate is
                    // moved last if it shifted itself; a new wrapper is added instead.
                    if (foundEqual != null)
                    {
                        wrapperCache.Remove(foundEqual);
                        if (ReferenceEquals(sf, foundPartlyIntersected))
                        {
                            wrapperCache.MoveToLast(sf);
                        }
                        else
                        {
                            wrapperCache.Add(sf);
                        }
                    }
                    else if (ReferenceEquals(sf, foundPartlyIntersected))
                    {
                        wrapperCache.MoveToLast(sf);
                    }
                    else
                    {
                        // Adding a new wrapper may displace one; OnRemoved then lets the displaced
                        // wrapper take the slot of one it can replace.
                        if (wrapperCache.Add(sf) is CachedAreaWrapper removed)
                        {
                            OnRemoved(removed, wrapperCache, null);
                        }
                    }

                    return sf.GetWrapper(wrapperRange, relInfo, false);
                }
            }

            if (foundEqual != null)
            {
                // A node whose IsIdle is false is replaced by a GetCopy of it before InitData
                // runs, and the copy is stored as foundEqual's data.
                IRangeDataWrapperFormulaNode wrapper = (IRangeDataWrapperFormulaNode)foundEqual._data;
                if (!wrapper.IsIdle)
                {
                    wrapper = wrapper.GetCopy(relInfo);
                    foundEqual._data = wrapper;
                }

                foundEqual.InitData(relInfo);
                wrapperCache.MoveToLast(foundEqual);
                // A conflict with variable cells is resolved in order. For the whole area, the
                // node goes to the table formula raw cache and is marked not idle. A sub-range
                // uses a cropped wrapper if that passes its own check. Otherwise a fresh wrapper
                // for the sub-range goes to the raw cache.
                if (hasVarCells)
                {
                    if (foundEqual.VarCellsApplicable(wrapperArea))
                    {
                        return foundEqual.GetWrapper(wrapperRange, relInfo, false);
                    }

                    if (wrapperRange.Equals(cachedArea))
                    {
                        relInfo.Cache.TableFormulaCache.RawAreaWrapperCache.Add(
                            new CachedAreaWrapper(CellArea.CreateCellArea(cachedArea), supbookIndex, sheetIndex,
                                wrapper));
                        wrapper.IsIdle = false;
                        return wrapper;
                    }

                    CachedAreaWrapper cropped = foundEqual.Crop(wrapperArea);
                    if (cropped != null && cropped.VarCellsApplicable())
                    {
                        // The cropped wrapper joins AreaWrapperCache, and foundEqual is moved last
                        // again after that Add.
                        CachedAreaWrapper removedf = (CachedAreaWrapper)wrapperCache.Add(cropped);
                        wrapperCache.MoveToLast(foundEqual);
                        if (removedf != null)
                        {
                            OnRemoved(removedf, wrapperCache, null);
                        }

                        return cropped.GetWrapper(wrapperRange, relInfo, false);
                    }

                    cropped = new CachedAreaWrapper(wrapperArea, supbookIndex, sheetIndex, relInfo);
                    relInfo.Cache.TableFormulaCache.RawAreaWrapperCache.Add(cropped);
                    if (cropped._dataType != 0)
                    {
                        return cropped.GetWrapper(wrapperRange, relInfo, false);
                    }

                    return (IRangeDataWrapperFormulaNode)cropped._data;
                }

                return foundEqual.GetWrapper(wrapperRange, relInfo, false);
            }
            else
            {
                // No equal wrapper exists, so a new one is created and added. A displaced wrapper
                // that is initialized and not of type 5 is handed to OnRemoved.
                foundEqual = new CachedAreaWrapper(CellArea.CreateCellArea(cachedArea), supbookIndex, sheetIndex,
                    relInfo);
                CachedAreaWrapper removedff = (CachedAreaWrapper)wrapperCache.Add(foundEqual);
                if (foundEqual._dataType != 0)
                {
                    if (removedff != null && removedff._dataType != 0 && removedff._dataType != 5)
                    {
                        CachedAreaWrapper.OnRemoved(removedff, wrapperCache, null);
                    }

                    return foundEqual.GetWrapper(wrapperRange, relInfo, false);
                }
                else if (forceInit || relInfo.CacheForShare || foundPartlyIntersected != null)
                {
                    IRangeDataWrapperFormulaNode wrapper = (IRangeDataWrapperFormulaNode)foundEqual._data;
                    wrapper.IsIdle = true;
                    foundEqual.InitData(relInfo);

                    // Clears the replaceable sources which will not be better than the foundEqual
                    if (alReplaceable != null)
                    {
                        // Walking backwards keeps RemoveAt from skipping entries.
                        for (int i = alReplaceable.Count - 1; i > -1; i--)
                        {
                            if (!foundEqual.Replaceable((CachedAreaWrapper)alReplaceable[i]))
                            {
                                alReplaceable.RemoveAt(i);
                            }
                        }
                    }

                    // The remaining candidates are removed either by OnRemoved, which receives
                    // them as its removal list, or by one direct Remove.
                    if (removedff != null && removedff._dataType != 0 && removedff._dataType != 5)
                    {
                        CachedAreaWrapper.OnRemoved(removedff, wrapperCache, alReplaceable);
                    }
                    else if (alReplaceable != null && alReplaceable.Count > 0)
                    {
                        wrapperCache.Remove(alReplaceable);
                    }

                    if (hasVarCells)
                    {
                        if (foundEqual.VarCellsApplicable(wrapperArea))
                        {
                            return foundEqual.GetWrapper(wrapperRange, relInfo, false);
                        }
                        else
                        {
                            if (wrapperRange.Equals(cachedArea))
                            {
                                relInfo.Cache.TableFormulaCache.RawAreaWrapperCache.Add(
                                    new CachedAreaWrapper(CellArea.CreateCellArea(cachedArea), supbookIndex,
                                        sheetIndex, wrapper));
                                wrapper.IsIdle = false;
                                return wrapper;
                            }

                            CachedAreaWrapper cropped = foundEqual.Crop(wrapperArea);
                            if (cropped != null && cropped.VarCellsApplicable())
                            {
                                CachedAreaWrapper removedf = (CachedAreaWrapper)wrapperCache.Add(cropped);
                                wrapperCache.MoveToLast(foundEqual);
                                if (removedf != null)
                                {
                                    OnRemoved(removedf, wrapperCache, null);
                                }

                                return cropped.GetWrapper(wrapperRange, relInfo, false);
                            }

                            cropped = new CachedAreaWrapper(wrapperArea, supbookIndex, sheetIndex, relInfo);
                            relInfo.Cache.TableFormulaCache.RawAreaWrapperCache.Add(cropped);
                            if (cropped._dataType != 0)
                            {
                                return cropped.GetWrapper(wrapperRange, relInfo, false);
                            }

                            return (IRangeDataWrapperFormulaNode)cropped._data;
                        }
                    }

                    return foundEqual.GetWrapper(wrapperRange, relInfo, false);
                }

                if (removedff != null && removedff._dataType != 0 && removedff._dataType != 5)
                {
                    CachedAreaWrapper.OnRemoved(removedff, wrapperCache, null);
                }

                return (IRangeDataWrapperFormulaNode)foundEqual._data;
            }
        }

        /// <summary>
        /// Scans the cache for wrappers on removed's supbook and sheet whose area removed reports
        /// as Surround and which removed can replace. The first match's slot is overwritten with
        /// removed, bringing it back into the cache. Later matches join alRemove, and everything in
        /// alRemove is then removed. Returns the reused slot index, or -1 with alRemove untouched
        /// when nothing matched.
        /// </summary>
        static int OnRemoved(CachedAreaWrapper removed, CircularArray wrapperCache, ArrayList alRemove)
        {
            IEnumerator enu = wrapperCache.GetEnumerator();
            CachedAreaWrapper foundSurround = null;
            while (enu.MoveNext())
            {
                CachedAreaWrapper areaWrapper = (CachedAreaWrapper)enu.Current;
                if (areaWrapper.SupbookIndex != removed.SupbookIndex || areaWrapper.SheetIndex != removed.SheetIndex
                                                                     || removed.RangeArea.GetIntersectType(
                                                                         areaWrapper.RangeArea) !=
                                                                     AreaIntersectType.Surround
                                                                     || !removed.Replaceable(areaWrapper))
                {
                    continue;
                }

                if (foundSurround == null)
                {
                    foundSurround = areaWrapper;
                }
                else
                {
                    if (alRemove == null)
                    {
                        alRemove = new ArrayList(4);
                    }

                    alRemove.Add(areaWrapper);
                }
            }

            if (foundSurround == null)
            {
                return -1;
            }

            int result = wrapperCache.Find(foundSurround);
            wrapperCache[result] = removed;
            if (alRemove != null)
            {
                // A one-item list is removed by element; longer lists go in one call.
                if (alRemove.Count > 1)
                {
                    wrapperCache.Remove(alRemove);
                }
                else if (alRemove.Count > 0)
                {
                    wrapperCache.Remove(alRemove[0]);
                }
            }

            return result;
        }
    }
}
