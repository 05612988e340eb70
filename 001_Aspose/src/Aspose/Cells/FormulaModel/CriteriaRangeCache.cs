/*
 * Keeps, per workbook calculation, a list of criteria caches over cell areas so that lookup,
 * conditional and sorting functions can query an area through a prebuilt structure instead of
 * rescanning its cells. GetCache is the hub. It rejects areas touching circular references or
 * variable cells, reuses a matching built entry from relInfo.Cache.AreaCriteriaCache, or turns a
 * stored raw placeholder into a built cache through CriteriaRangeCacheBuilder.Build. When nothing
 * is stored yet, it only registers a raw placeholder. GetCachedCriteriaWrapper and GetSortedResult
 * turn the requested range into offsets inside the returned cache's RangeArea and call its
 * abstract query methods; a null result means no cache could be used for this request. Builds
 * share state through relInfo.InCriteriaCaching and each wrapper's IsIdle flag, which are reset
 * after every build attempt.
 */
using System;
using System.Text;
using System.Collections;
using Aspose.Cells.Collections;

namespace Aspose.Cells.FormulaModel
{
    internal abstract class CriteriaRangeCache
	{
		/// <summary>
		/// FETCH_* bits make up the fetchOpts argument: the lower four steer how the cache is built
		/// or checked, and the upper four (16 to 128) select the query that GetDataWrapper runs.
		/// </summary>
		internal const int FETCH_STRICTTYPE = 1;
		internal const int FETCH_FORCEINIT = 2;
		internal const int FETCH_DENYERROR = 4;
		internal const int FETCH_CASESENSITIVE = 8;
		internal const int FETCH_MUTEX_FIRSTMATCH = 16;
		internal const int FETCH_MUTEX_LASTMATCH = 32;
		internal const int FETCH_MUTEX_NEXTLARGE = 64;
		internal const int FETCH_MUTEX_NEXTSMALL = 128;
		/// <summary>
		/// APPLICABLE_* bits make up PropsFlag. GetCache derives the bits a request needs from
		/// fetchOpts and accepts a built entry only when its PropsFlag contains all of them.
		/// </summary>
		internal const int APPLICABLE_ASNUMBER = 1;
		internal const int APPLICABLE_STRICTTYPE = 2;
		internal const int APPLICABLE_CASESENSITIVE = 4;
		internal const int APPLICABLE_IGNORECASE = 8;

		/// <summary>
		/// An entry serves a request when (PropsFlag &amp; needed) == needed, so a flag holding
		/// both bits of a pair serves either kind of request.
		/// </summary>
		internal readonly int PropsFlag;
		/// <summary>
		/// SupbookIndex, SheetIndex and RangeArea together identify the cached block; GetCache
		/// compares both indices before it compares areas.
		/// </summary>
		internal readonly int SupbookIndex;
		internal readonly int SheetIndex;
		internal readonly CellArea RangeArea;

        protected CriteriaRangeCache(int supbookIndex, int sheetIndex, CellArea rangeArea, int propsFlag)
        {
            this.SupbookIndex = supbookIndex;
            this.SheetIndex = sheetIndex;
            this.RangeArea = rangeArea;
            this.PropsFlag = propsFlag;
        }

        /// <summary>
        /// Built caches report false; only the raw placeholder overrides this, and GetCache uses it
        /// to decide when an entry can be cast to CriteriaRangeCacheRaw.
        /// </summary>
        internal virtual bool IsRaw
        {
            get { return false; }
        }

		internal bool ApplicableForStrictType {
			get { return (this.PropsFlag & APPLICABLE_STRICTTYPE) != 0; }
		}

        internal bool ApplicableForAsNumber
        {
            get { return (this.PropsFlag & CriteriaRangeCache.APPLICABLE_ASNUMBER) != 0; }
        }

		internal bool ApplicableForCaseSensitive {
            get { return (this.PropsFlag & APPLICABLE_CASESENSITIVE) != 0; }
		}

        internal bool ApplicableForCaseInSensitive
        {
            get { return (this.PropsFlag & APPLICABLE_IGNORECASE) != 0; }
        }

        internal abstract int RowCount { get; }

        /// <summary>
        /// The query methods take the requested block as row and column offsets from RangeArea's
        /// start plus its height and width, as computed in GetCachedCriteriaWrapper.
        /// </summary>
        internal abstract IRangeDataWrapperFormulaNode GetCriteriaDataWrapper(Criteria criteria, FormulaCalcRelInfo relInfo, int rowOffset, int colOffset, int rowCount, int colCount);
        internal abstract IRangeDataWrapperFormulaNode GetFirstMatch(Criteria criteria, FormulaCalcRelInfo relInfo, int rowOffset, int colOffset, int rowCount, int colCount);
        internal abstract IRangeDataWrapperFormulaNode GetLastMatch(Criteria criteria, FormulaCalcRelInfo relInfo, int rowOffset, int colOffset, int rowCount, int colCount);
        internal abstract IRangeDataWrapperFormulaNode GetMatchOrNextLarger(Criteria criteria, FormulaCalcRelInfo relInfo, int rowOffset, int colOffset, int rowCount, int colCount);
        internal abstract IRangeDataWrapperFormulaNode GetMatchOrNextSmaller(Criteria criteria, FormulaCalcRelInfo relInfo, int rowOffset, int colOffset, int rowCount, int colCount);
        /// <summary>
        /// GetSortedResult turns a null return from Sort into an empty array.
        /// </summary>
        internal abstract int[] Sort(FormulaCalcRelInfo relInfo, int rowOffset, int colOffset, int rowCount, int colCount, int[] sortedIndices, bool descend);

		/// <summary>
		/// Answers a request through one query method. FETCH_DENYERROR first runs an any-error
		/// search and gives null if the area holds an error. The mutex bits are then tested in a
		/// fixed order: first match, last match, next larger, next smaller. Only the first set bit
		/// counts, and with none set the full criteria wrapper is returned.
		/// </summary>
		private IRangeDataWrapperFormulaNode GetDataWrapper(Criteria criteria, FormulaCalcRelInfo relInfo, int rowOffset, int colOffset, int rowCount, int colCount, int fetchOpts)
		{
			if ((fetchOpts & FETCH_DENYERROR) != 0)
			{
				Criteria anyError = new CriteriaAnyError();
                // A non-empty result for the any-error criteria means at least one error value
                // lies in the block.
                if (!IsNonFlagWrapperEmpty(anyError, GetFirstMatch(anyError, relInfo, rowOffset, colOffset, rowCount, colCount)))
                {
					return null;
				}
			}

            if ((fetchOpts & FETCH_MUTEX_FIRSTMATCH) != 0)
            {
                return GetFirstMatch(criteria, relInfo, rowOffset, colOffset, rowCount, colCount);
            }
            else if ((fetchOpts & FETCH_MUTEX_LASTMATCH) != 0)
            {
                return GetLastMatch(criteria, relInfo, rowOffset, colOffset, rowCount, colCount);
            }
            else if ((fetchOpts & FETCH_MUTEX_NEXTLARGE) != 0)
            {
                return GetMatchOrNextLarger(criteria, relInfo, rowOffset, colOffset, rowCount, colCount);
            }
            else if ((fetchOpts & FETCH_MUTEX_NEXTSMALL) != 0)
            {
                return GetMatchOrNextSmaller(criteria, relInfo, rowOffset, colOffset, rowCount, colCount);
            }
            else
            {
				return GetCriteriaDataWrapper(criteria, relInfo, rowOffset, colOffset, rowCount, colCount);
            }
        }

		/// <summary>
		/// Placeholder stored the first time an area is requested without forced initialisation. It
		/// holds only the cell wrapper, so every query method throws; GetCache turns it into a real
		/// cache on a later request through Build.
		/// </summary>
		private class CriteriaRangeCacheRaw : CriteriaRangeCache
		{
            internal IRangeDataWrapperFormulaNode Wrapper;
			/// <summary>
			/// Cleared after a failed build so that GetCache stops retrying this area and, for
			/// large enough requests, returns null at once.
			/// </summary>
			internal bool Buildable = true;

            internal CriteriaRangeCacheRaw(IRangeDataWrapperFormulaNode wrapper, int supbookIndex, int sheetIndex, CellArea cachedArea)
                : base(supbookIndex, sheetIndex, cachedArea, APPLICABLE_ASNUMBER | APPLICABLE_STRICTTYPE)
            {
                this.Wrapper = wrapper;
			}

            /// <summary>
            /// Reuses the wrapper when it is idle and marks it busy; otherwise it builds from a
            /// copy taken with GetCopy, so a wrapper still in use by another build is not read
            /// twice.
            /// </summary>
            internal CriteriaRangeCache Build(FormulaCalcRelInfo relInfo, bool strictType, bool caseSensitive)
			{
                if (this.Wrapper.IsIdle)
                {
                    this.Wrapper.IsIdle = false;
                }
                else
                {
                    this.Wrapper = this.Wrapper.GetCopy(relInfo);
                }
                return BuildFromWrapper(this.Wrapper, this.RangeArea, relInfo, strictType, caseSensitive);
			}

			/// <summary>
			/// Builds over the whole cached area when possible. If the request equals that area, it
			/// fetches a wrapper for it and gives null when the area holds variable items.
			/// Otherwise it first tries the full cached area and then falls back to the requested
			/// range only. In that case the result's RangeArea differs from this entry's, which
			/// GetCache checks.
			/// </summary>
			internal CriteriaRangeCache Build(FormulaCalcRelInfo relInfo, RangeReference rr, bool strictType, bool caseSensitive)
			{
				CellArea ca = this.RangeArea;
				CriteriaRangeCache result;
				
                if (rr.Equals(ca))
				{
                    this.Wrapper = CachedAreaWrapper.GetCachedAreaWrapper(relInfo, this.SupbookIndex, this.SheetIndex, ca, rr, true);
                    if (relInfo.Cache.HasVariableCells && this.Wrapper.ContainsVariableItem)
					{
						result = null;
					}
					else
					{
                        result = BuildFromWrapper(this.Wrapper, ca, relInfo, strictType, caseSensitive);
					}
				}
				else
				{
                    // DeriveInstance widens the request to the cached area's bounds so that the
                    // wrapper covers every cell of the placeholder.
                    var rtWrapper = CachedAreaWrapper.GetCachedAreaWrapper(relInfo, this.SupbookIndex, this.SheetIndex, ca, rr.DeriveInstance(ca.StartRow, ca.StartColumn, ca.EndRow, ca.EndColumn), true);
                    if (!relInfo.Cache.HasVariableCells || !rtWrapper.ContainsVariableItem)
                    {
						// InCriteriaCaching stays true only while the builder runs, and both the
						// success path and the circular path clear it.
						relInfo.InCriteriaCaching = true;
						try
						{
                            CriteriaRangeCache cachedAreaRange = CriteriaRangeCacheBuilder.Build(rtWrapper, relInfo, this.SupbookIndex, this.SheetIndex, ca, strictType, caseSensitive);
                            rtWrapper.IsIdle = true;
							relInfo.InCriteriaCaching = false;
							return cachedAreaRange;
						}
						catch(CalculationCircularException ex)
						{
							relInfo.InCriteriaCaching = false;
                            rtWrapper.IsIdle = true;
							// A circular formula cell inside the requested range on this sheet
							// makes the request itself unusable. A cycle outside the request only
							// rules out the wider area, and control then falls through to build
							// over the request alone.
							if (this.SheetIndex == ex.mSheetIndex && rr.Contains(ex.mFormulaCell.CellRow, ex.mFormulaCell.CellColumn))
							{
								return null;
							}
						}
					}

					// The fallback narrows the area to the request, so a failure here rejects just
					// this range.
					ca = rr.ToCellArea();
                    rtWrapper = CachedAreaWrapper.GetCachedAreaWrapper(relInfo, this.SupbookIndex, this.SheetIndex, ca, rr, true);
                    if (!relInfo.Cache.HasVariableCells || !rtWrapper.ContainsVariableItem)
					{
                        result = this.BuildFromWrapper(rtWrapper, ca, relInfo, strictType, caseSensitive);
					}
					else
					{
						result = null;
					}
				} //end range vs cachedarea

				return result;
			}

            /// <summary>
            /// Runs the builder with InCriteriaCaching set. Any exception becomes null, and in both
            /// cases the wrapper is marked idle and the flag is cleared again.
            /// </summary>
            private CriteriaRangeCache BuildFromWrapper(IRangeDataWrapperFormulaNode wrapper, CellArea ca, FormulaCalcRelInfo relInfo, bool strictType, bool caseSensitive)
			{
				relInfo.InCriteriaCaching = true;
				try
				{
					CriteriaRangeCache cachedAreaRange = CriteriaRangeCacheBuilder.Build(wrapper, relInfo, 
						this.SupbookIndex, this.SheetIndex, ca, strictType, caseSensitive);
					wrapper.IsIdle = true;
					relInfo.InCriteriaCaching = false;
					return cachedAreaRange;
				}
				catch
				{
					relInfo.InCriteriaCaching = false;
					wrapper.IsIdle = true;
					return null;
				}
			}

            internal override int RowCount
            {
                get { return this.Wrapper.RowCount; }
            }
            internal override bool IsRaw
            {
                get { return true; }
            }

            /// <summary>
            /// GetCache only returns null or the result of a build, and these throwing bodies stop
            /// a raw placeholder from ever being queried directly.
            /// </summary>
            internal override IRangeDataWrapperFormulaNode GetFirstMatch(Criteria criteria, FormulaCalcRelInfo relInfo, int rowOffset, int colOffset, int rowCount, int colCount)
            {
                throw new CellsException(ExceptionType.InvalidData, "Invalid cache data");
            }
            internal override IRangeDataWrapperFormulaNode GetLastMatch(Criteria criteria, FormulaCalcRelInfo relInfo, int rowOffset, int colOffset, int rowCount, int colCount)
            {
                throw new CellsException(ExceptionType.InvalidData, "Invalid cache data");
            }
            internal override IRangeDataWrapperFormulaNode GetCriteriaDataWrapper(Criteria criteria, FormulaCalcRelInfo relInfo, int rowOffset, int colOffset, int rowCount, int colCount)
            {
                throw new CellsException(ExceptionType.InvalidData, "Invalid cache data");
            }
            internal override IRangeDataWrapperFormulaNode GetMatchOrNextLarger(Criteria criteria, FormulaCalcRelInfo relInfo, int rowOffset, int colOffset, int rowCount, int colCount)
            {
                throw new CellsException(ExceptionType.InvalidData, "Invalid cache data");
            }
            internal override IRangeDataWrapperFormulaNode GetMatchOrNextSmaller(Criteria criteria, FormulaCalcRelInfo relInfo, int rowOffset, int colOffset, int rowCount, int colCount)
            {
                throw new CellsException(ExceptionType.InvalidData, "Invalid cache data");
            }
            internal override int[] Sort(FormulaCalcRelInfo relInfo, int rowOffset, int colOffset, int rowCount, int colCount, int[] sortedIndices, bool descend)
            {
                throw new CellsException(ExceptionType.InvalidData, "Invalid cache data");
            }

		}


		#region utility methods
        /// <summary>
        /// The result counts as empty when it has no enumerable row and its default value's node
        /// type differs from the criteria key type, so not even the filler value would match.
        /// </summary>
        internal static bool IsNonFlagWrapperEmpty(Criteria criteria, IRangeDataWrapperFormulaNode resultWrapper)
		{
            return (resultWrapper.MaxEnumerableRowIndex < 0 && criteria.KeyType != resultWrapper.DefaultValue.NodeType);
		}

		/// <summary>
		/// True when none of the mask bits 0xF0 (16, 32, 64, 128) is set, that is, when
		/// GetDataWrapper would call GetCriteriaDataWrapper. Example: fetchOpts 5 gives true, while
		/// 17 has the first-match bit set and gives false.
		/// </summary>
		internal static bool ResultWrapperContainsFlagOnly(int fetchOpts)
		{
			return (fetchOpts & 0xF0) == 0;
		}

		/// <summary>
		/// An external reference is cached under its supbook index and first sheet; any other
		/// reference is cached under the internal supbook and the current sheet.
		/// </summary>
		internal static CriteriaRangeCache GetCache(FormulaCalcRelInfo relInfo, RangeReference wrapperRange, int fetchOpts)
		{
			ExternalSheet counterpart = wrapperRange.GetExternalSheetForCalc(relInfo);
			if (counterpart != null)
			{
				return CriteriaRangeCache.GetCache(relInfo, counterpart.SupbookIndex, counterpart.FirstSheet, wrapperRange.ToCellArea(), wrapperRange, fetchOpts);
			}
			else
			{
                return GetCache(relInfo, relInfo.Cache.InternalSupbook, relInfo.SheetIndex, wrapperRange.ToCellArea(), wrapperRange, fetchOpts);
			}
		}

		/// <summary>
		/// The request range is built from the area itself, so the request and the cached area
		/// coincide.
		/// </summary>
		internal static CriteriaRangeCache GetCache(FormulaCalcRelInfo relInfo, int supbookIndex, int sheetIndex, CellArea wrapperArea, int fetchOpts)
		{
			return CriteriaRangeCache.GetCache(relInfo, supbookIndex, sheetIndex, wrapperArea, RangeReference.CreateInstance(wrapperArea), fetchOpts);
        }

        /// <summary>
        /// Main entry point, run in five stages: circular check, option decoding, variable-cell
        /// check, search of existing entries, then a build or registration. A null result means
        /// nothing usable exists for this call, which is always the case on the first sight of an
        /// area without FETCH_FORCEINIT.
        /// </summary>
        internal static CriteriaRangeCache GetCache(FormulaCalcRelInfo relInfo, int supbookIndex, int sheetIndex, CellArea cachedArea, RangeReference wrapperRange, int fetchOpts)
        {
            #region Chaos detect
            // When the cached area holds circular references, an exact request gives up; a wider
            // cached area is narrowed to the request and checked again.
            if (relInfo.Cache.IsInternalSupbook(supbookIndex)
                && relInfo.Cache.ContinasCircular(sheetIndex, cachedArea))
            {
                if (wrapperRange.Equals(cachedArea))
                {
                    return null;
                }
                else
                {
                    cachedArea = wrapperRange.ToCellArea();
                    if (relInfo.Cache.ContinasCircular(sheetIndex, cachedArea))
                    {
                        return null;
                    }
                }
            }
            #endregion

            #region Load properties and be cached
            bool strictType = (fetchOpts & CriteriaRangeCache.FETCH_STRICTTYPE) != 0;
            bool forceInit = (fetchOpts & CriteriaRangeCache.FETCH_FORCEINIT) != 0;
            bool caseSensitive = (fetchOpts & CriteriaRangeCache.FETCH_CASESENSITIVE) != 0;

            bool isSameArea = wrapperRange.Equals(cachedArea);
            // Example: fetchOpts 1|8 needs STRICTTYPE|CASESENSITIVE = 6, while fetchOpts 0 needs
            // ASNUMBER|IGNORECASE = 9; an entry whose flag is 15 serves both.
            int matchPropsFlag = (strictType ? CriteriaRangeCache.APPLICABLE_STRICTTYPE : CriteriaRangeCache.APPLICABLE_ASNUMBER)
                | (caseSensitive ? CriteriaRangeCache.APPLICABLE_CASESENSITIVE : CriteriaRangeCache.APPLICABLE_IGNORECASE);
            #endregion

            #region detect variable
            IRangeDataWrapperFormulaNode rangeWrapper = null;
            // With variable cells in the workbook, the wrapper is fetched at once to check
            // ContainsVariableItem. CacheForShare then forces a build on this call instead of only
            // registering a placeholder.
            if (relInfo.Cache.HasVariableCells)
            {
                if (isSameArea)
                {
                    rangeWrapper = CachedAreaWrapper.GetCachedAreaWrapper(relInfo, supbookIndex, sheetIndex, cachedArea, wrapperRange, forceInit);
                    rangeWrapper.IsIdle = true;
                    if (rangeWrapper.ContainsVariableItem)
                    {
                        return null;
                    }
                    else if (!forceInit && relInfo.CacheForShare)
                    {
                        forceInit = true;
                    }
                }
                else
                {
                    rangeWrapper = CachedAreaWrapper.GetCachedAreaWrapper(relInfo, supbookIndex, sheetIndex, cachedArea,
                         wrapperRange.DeriveInstance(cachedArea.StartRow, cachedArea.StartColumn, cachedArea.EndRow, cachedArea.EndColumn), forceInit);
                    rangeWrapper.IsIdle = true;

                    // Variable items in the wider area shrink the cached area to the request,
                    // which then counts as the same area. Since forceInit is cleared, the narrowed
                    // area is only registered unless a raw entry is found below.
                    if (rangeWrapper.ContainsVariableItem)
                    {
                        cachedArea = wrapperRange.ToCellArea();
                        //cached area range can not locate to wrapper range
                        rangeWrapper = CachedAreaWrapper.GetCachedAreaWrapper(relInfo, supbookIndex, sheetIndex, cachedArea, wrapperRange, forceInit);
                        rangeWrapper.IsIdle = true;
                        if (rangeWrapper.ContainsVariableItem)
                        {
                            return null;
                        }
                        forceInit = false;
                        isSameArea = true;
                    }
                    else if (!forceInit && relInfo.CacheForShare)
                    {
                        forceInit = true;
                    }
                }
            }
            #endregion

            #region detect existed CriteriaRangeCache
            // Scans entries on the same supbook and sheet and classifies each one by how the
            // request area intersects it.
            CircularArray cacheList = relInfo.Cache.AreaCriteriaCache;
            if (!cacheList.IsEmpty)
            {
				IEnumerator iter = cacheList.GetEnumerator();
                ArrayList matchedList = new ArrayList(4);
                CellArea wrapperArea = wrapperRange.ToCellArea();
                CriteriaRangeCache rawRange = null;

                while (iter.MoveNext())
                {
					CriteriaRangeCache range = (CriteriaRangeCache)iter.Current;
					if (range.SupbookIndex == supbookIndex && range.SheetIndex == sheetIndex)
                    {
						AreaIntersectType inType = wrapperArea.GetIntersectType(range.RangeArea);
						// Equal: a raw entry is remembered, a built entry with the needed flags is
						// moved to the end of the list and returned, and any other built entry is
						// collected for later removal.
						if (inType == AreaIntersectType.Equal)
                        {
							if (range.IsRaw)
                            {
								rawRange = range;
                            }
                            else if ((range.PropsFlag & matchPropsFlag) == matchPropsFlag)
                            {
								cacheList.MoveToLast(range);
                                return range;
                            }
                            else
                            {
                                matchedList.Add(range);
                            }
                        }
						else if (inType == AreaIntersectType.BeSurrounded)
                        {
							if (range.IsRaw)
                            {
                                if (rawRange == null)
                                {
									rawRange = range;
                                }
                                else
                                {
                                    // Several enclosing raw entries: for an exact request the
                                    // smaller one wins. Otherwise an entry containing the cached
                                    // area beats one that does not, the smaller wins among those
                                    // that contain it, and one that does not contain it replaces
                                    // the current choice only when the current one does not
                                    // contain it and it is smaller.
                                    if (isSameArea)
                                    {
                                        if (range.RangeArea.CompareSize(rawRange.RangeArea) < 0)
                                        {
											rawRange = range;
                                        }
                                    }
                                    else
                                    {
                                        if (range.RangeArea.Contains(cachedArea))
                                        {
                                            if (!rawRange.RangeArea.Contains(cachedArea) 
                                                || range.RangeArea.CompareSize(rawRange.RangeArea) < 0)
                                            {
												rawRange = range;
                                            }
                                        }
                                        else
                                        {
                                            if (!rawRange.RangeArea.Contains(range.RangeArea)
                                                && range.RangeArea.CompareSize(rawRange.RangeArea) < 0)
                                            {
												rawRange = range;
                                            }
                                        }
                                    }
                                }
                            }
                            else if ((range.PropsFlag & matchPropsFlag) == matchPropsFlag)
                            {
								cacheList.MoveToLast(range);
                                return range;
                            }
                        }
                        else if (inType == AreaIntersectType.Surround)
                        {
							matchedList.Add(range);
						}
					} //end supbook/sheet matched
				}

                if (rawRange != null)
                {
					CriteriaRangeCacheRaw rawCache = ((CriteriaRangeCacheRaw)rawRange);
                    // Cell-backed placeholders are always rebuilt, even after a failure. With
                    // variable cells and an exact match, the wrapper already checked above is
                    // reused so it is not fetched again.
                    if (rawCache.Wrapper is RangeDataWrapperCells)
                    {
						rawCache.Buildable = true;
                        if (relInfo.Cache.HasVariableCells && isSameArea && wrapperRange.Equals(rawCache.RangeArea))
                        {
                            rawCache.Wrapper = rangeWrapper;
                            rawRange = rawCache.Build(relInfo, strictType, caseSensitive);
                        }
                        else
                        {
                            rawRange = rawCache.Build(relInfo, wrapperRange, strictType, caseSensitive);
                        }

						// A failed build marks the placeholder unbuildable and returns null, so
						// the caller gets no cache for this request.
						if (rawRange == null)
						{
							rawCache.Buildable = false;
							cacheList.MoveToLast(rawCache);
							return null;
						}
					}
					else if (rawCache.Buildable)
                    {
						rawRange = rawCache.Build(relInfo, wrapperRange, strictType, caseSensitive);
						if (rawRange == null)
						{
							rawCache.Buildable = false;
							cacheList.MoveToLast(rawCache);
							return null;
						}
                    }
                    else
                    {
						// For an unbuildable placeholder, a request that equals its area or
						// exceeds half its width and height returns null. Example: for a 10x10
						// placeholder, a 6x6 request gives 12 > 10 on both sides and returns null,
						// while a 5x10 request fails 10 > 10 and goes on to a new build.
						if (wrapperRange.Equals(rawCache.RangeArea) 
							|| ((wrapperRange.Width << 1) > rawCache.RangeArea.Width
							    && (wrapperRange.Height << 1) > rawCache.RangeArea.Height))
						{
							//is same/duplicated again
							cacheList.MoveToLast(rawCache);
							return null;
						}
						rawRange = null;
                    }

                    // If the build covered the whole placeholder area, the placeholder is replaced
                    // by the built cache; a narrower build is added while the placeholder stays in
                    // the list.
                    if (rawRange != null)
                    {
						if (rawCache.RangeArea.Equals(rawRange.RangeArea))
						{
							cacheList.Remove(rawCache);
						}
						
						cacheList.Add(rawRange);

                        // When the built area is wider than the request, every other entry inside
                        // it on the same sheet is collected. That covers all of them when its flag
                        // is exactly STRICTTYPE|ASNUMBER (3); otherwise only entries with an equal
                        // flag are collected.
                        if (!wrapperArea.Equals(rawRange.RangeArea))
                        {
                            matchedList.Clear();

                            iter = cacheList.GetEnumerator();
                            bool matchAll = rawRange.PropsFlag == (CriteriaRangeCache.APPLICABLE_STRICTTYPE | CriteriaRangeCache.APPLICABLE_ASNUMBER);
							while (iter.MoveNext())
                            {
								CriteriaRangeCache range = (CriteriaRangeCache)iter.Current;
                                if (range != rawRange 
                                    && range.SupbookIndex == supbookIndex 
                                    && range.SheetIndex == sheetIndex
                                    && rawRange.RangeArea.Contains(range.RangeArea)
                                    && (matchAll || rawRange.PropsFlag == range.PropsFlag))
                                {
									matchedList.Add(range);
								}
							}
                        }
                        else if (matchedList.Count > 0 
                            && rawRange.PropsFlag != (CriteriaRangeCache.APPLICABLE_STRICTTYPE | CriteriaRangeCache.APPLICABLE_ASNUMBER))
                        {
                            // For an exact-area build that lacks flag 3, collected entries keep
                            // only those whose flag equals the new one; the rest stay in the cache
                            // list.
                            for (int i = matchedList.Count - 1; i > -1; i--)
                            {
								if (((CriteriaRangeCache)matchedList[i]).PropsFlag != rawRange.PropsFlag)
                                {
									matchedList.RemoveAt(i);
								}
							}
							
                        }

                        if (matchedList.Count > 0)
						{
							// The collected entries are handed to cacheList.Remove before the
							// built cache is returned.
							cacheList.Remove(matchedList);
						}
                        
						return rawRange;
                    }
                }
            }
			#endregion										

            #region build new
            // Forced build: a built cache that covers the cached area is stored alone. One that
            // came out narrower is stored together with an unbuildable placeholder for the wider
            // area, and a failure stores only that placeholder and returns null.
            if (forceInit)
            {
                if (!relInfo.Cache.HasVariableCells)
                {
                    // The wrapper is fetched here only when the variable-cell stage did not
                    // already supply one.
                    rangeWrapper = CachedAreaWrapper.GetCachedAreaWrapper(relInfo, supbookIndex, sheetIndex,
                        cachedArea, isSameArea ? wrapperRange : wrapperRange.DeriveInstance(cachedArea.StartRow, cachedArea.StartColumn, cachedArea.EndRow, cachedArea.EndColumn), true);
                    rangeWrapper.IsIdle = true;
                }
                CriteriaRangeCacheRaw rawCache = new CriteriaRangeCacheRaw(rangeWrapper, supbookIndex, sheetIndex, cachedArea);
                CriteriaRangeCache newCache = rawCache.Build(relInfo, wrapperRange, strictType, caseSensitive);
                if (newCache != null)
                {
                    if (cachedArea.Equals(newCache.RangeArea))
                    {
                        cacheList.Add(newCache);
                    }
                    else
                    {
                        rawCache.Buildable = false;
                        cacheList.Add(rawCache);
                        cacheList.Add(newCache);
                    }
                    return newCache;
                }
                else
                {
                    rawCache.Buildable = false;
                    cacheList.Add(rawCache);
                }

                return null;
            }
            else
            {
                // Without forced initialisation the area is only registered as a placeholder, so a
                // later request for it triggers the build.
                if (!relInfo.Cache.HasVariableCells)
                {
                    rangeWrapper = CachedAreaWrapper.GetCachedAreaWrapper(relInfo, supbookIndex, sheetIndex,
                        cachedArea, isSameArea ? wrapperRange : wrapperRange.DeriveInstance(cachedArea.StartRow, cachedArea.StartColumn, cachedArea.EndRow, cachedArea.EndColumn), false);
                    rangeWrapper.IsIdle = true;
                }
                cacheList.Add(new CriteriaRangeCacheRaw(rangeWrapper, supbookIndex, sheetIndex, cachedArea));

                return null;
            }
            #endregion
        }


		internal static int[] GetSortedResult(FormulaCalcRelInfo relInfo, RangeReference sortedRange, int[] sortedIndices, int fetchOpts, bool descend)
		{
			ExternalSheet counterpart = sortedRange.GetExternalSheetForCalc(relInfo);
			if (counterpart != null)
			{
				return CriteriaRangeCache.GetSortedResult(relInfo, counterpart.SupbookIndex, counterpart.FirstSheet, sortedRange.ToCellArea(), sortedIndices, fetchOpts, descend);
			}
			else
			{
                return CriteriaRangeCache.GetSortedResult(relInfo, relInfo.Cache.InternalSupbook, relInfo.SheetIndex, sortedRange.ToCellArea(), sortedIndices, fetchOpts, descend);
			}
		}

		/// <summary>
		/// The sorted area serves as both the cached area and the request. The offsets are taken
		/// from the returned cache's start; for example, a sort starting at row 5, column 2 in a
		/// cache starting at row 0, column 0 gives offsets 5 and 2.
		/// </summary>
		internal static int[] GetSortedResult(FormulaCalcRelInfo relInfo, int supbookIndex, int sheetIndex, CellArea sortedArea, int[] sortedIndices, int fetchOpts, bool descend)
		{
			CriteriaRangeCache cache = CriteriaRangeCache.GetCache(relInfo, supbookIndex, sheetIndex, sortedArea, 
				RangeReference.CreateInstance(sortedArea.StartRow, sortedArea.StartColumn, sortedArea.EndRow, sortedArea.EndColumn), fetchOpts);
			if (cache == null)
			{
				return null;
			}

			int[] ret = cache.Sort(relInfo, 
				sortedArea.StartRow - cache.RangeArea.StartRow,
				sortedArea.StartColumn - cache.RangeArea.StartColumn,
				sortedArea.Height,
				sortedArea.Width,
				sortedIndices,
				descend);

			if (ret == null)
			{
				return new int[0];
			}
			return ret;
		}


		internal static IRangeDataWrapperFormulaNode GetCachedCriteriaWrapper(Criteria criteria, FormulaCalcRelInfo relInfo, int supbookIndex, int sheetIndex, CellArea cachedArea, int fetchOpts)
		{
			// The request range is built from the cached area, so both start at the same cell and
			// both offsets are zero.
			return CriteriaRangeCache.GetCachedCriteriaWrapper(criteria, relInfo, supbookIndex, sheetIndex, cachedArea, RangeReference.CreateInstance(cachedArea), fetchOpts);
		}

		/// <summary>
		/// Resolves supbook and sheet the same way GetCache does before querying.
		/// </summary>
		internal static IRangeDataWrapperFormulaNode GetCachedCriteriaWrapper(Criteria criteria, FormulaCalcRelInfo relInfo, RangeReference cachedRange, int fetchOpts)
		{
			ExternalSheet counterpart = cachedRange.GetExternalSheetForCalc(relInfo);
			if (counterpart != null)
			{
				return CriteriaRangeCache.GetCachedCriteriaWrapper(criteria, relInfo, counterpart.SupbookIndex, counterpart.FirstSheet, cachedRange.ToCellArea(), cachedRange, fetchOpts);
			}
			else
			{
                return CriteriaRangeCache.GetCachedCriteriaWrapper(criteria, relInfo, relInfo.Cache.InternalSupbook, relInfo.SheetIndex, cachedRange.ToCellArea(), cachedRange, fetchOpts);
			}
		}

		/// <summary>
		/// Queries through GetDataWrapper using offsets from the cache's start.
		/// </summary>
		internal static IRangeDataWrapperFormulaNode GetCachedCriteriaWrapper(Criteria criteria, FormulaCalcRelInfo relInfo, int supbookIndex, int sheetIndex, CellArea cachedArea, RangeReference wrapperRange, int fetchOpts)
		{
			CriteriaRangeCache cache = CriteriaRangeCache.GetCache(relInfo, supbookIndex, sheetIndex, cachedArea, wrapperRange, fetchOpts);
			if (cache == null)
			{
				return null;
			}

			// Example: a cache starting at row 0, column 0 and a request starting at row 9, column
			// 1 with 11 rows and one column give rowOffset 9, colOffset 1, rowCount 11 and
			// colCount 1.
			return cache.GetDataWrapper(criteria, relInfo, wrapperRange.StartRow - cache.RangeArea.StartRow, wrapperRange.StartColumn - cache.RangeArea.StartColumn, wrapperRange.Height, wrapperRange.Width, fetchOpts);

		}

		#endregion //end utility methods

		/// <summary>
		/// Builds a debug text from the "RAW: " prefix, supbook, sheet, range name and the
		/// applicable bits. Example: a built cache with flag 9 on supbook 0, sheet 1 ends with
		/// "Applicable for [ASNUMBER,CASEINSENSITIVE]".
		/// </summary>
		public override string ToString()
		{
			StringBuilder buf = new StringBuilder(64);
			if (this.IsRaw)
			{
				buf.Append("RAW: ");
			}
			buf.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(this.SupbookIndex));
			buf.Append('-');
			buf.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(this.SheetIndex));
			buf.Append('-');
			RangeHelper.RangeToName(buf, this.RangeArea.StartRow, this.RangeArea.StartColumn, this.RangeArea.EndRow, this.RangeArea.EndColumn);
			buf.Append(", Applicable for [");
			// Tracks whether a name was written yet, so that commas appear only between names.
			bool appended = false;
			if ((PropsFlag & CriteriaRangeCache.APPLICABLE_ASNUMBER) != 0)
			{
				buf.Append("ASNUMBER");
				appended = true;
			}
			if ((PropsFlag & CriteriaRangeCache.APPLICABLE_STRICTTYPE) != 0)
			{
				if (appended)
				{
					buf.Append(",STRICTTYPE");
				}
				else
				{
					buf.Append("STRICTTYPE");
					appended = true;
				}
			}
			if ((PropsFlag & CriteriaRangeCache.APPLICABLE_CASESENSITIVE) != 0)
			{
				if (appended)
				{
					buf.Append(",CASESENSITIVE");
				}
				else
				{
					buf.Append("CASESENSITIVE");
					appended = true;
				}
			}
			if ((PropsFlag & CriteriaRangeCache.APPLICABLE_IGNORECASE) != 0)
			{
				if (appended)
				{
					buf.Append(",CASEINSENSITIVE");
				}
				else
				{
					buf.Append("CASEINSENSITIVE");
					appended = true;
				}
			}
			buf.Append(']');

			return buf.ToString();
		}
	}
}
