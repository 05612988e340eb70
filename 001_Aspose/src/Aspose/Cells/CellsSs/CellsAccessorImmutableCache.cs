/*
 * Keeps a growing cache of per-row cache data for one row collection, sorted by row index, and
 * serves rows, cells and range enumerators from it. The constructor either caches every row (or
 * every non-empty row) up front, or caches only the tail rows back to the last one holding a typed
 * cell, leaving spare capacity. Later lookups through CreateRow or the enumerators insert missing
 * rows at their sorted place via AddCache. The last two ints of each cache entry give the row
 * index and the row's position in the rows data. Enumerators remember the cache count they last
 * saw and re-locate their positions when it has changed.
 */
using System;
using Aspose.Cells.Collections;
using Aspose.Cells.Internal.Porting;
namespace Aspose.Cells.CellsSs
{
	/// <summary>
	/// Implements IIndexedList over the filled cache entries so CollectionUtil.BinarySearch can
	/// search them by row index; every search here relies on the entries staying sorted ascending.
	/// </summary>
	internal class CellsAccessorImmutableCache : IIndexedList, ICellsAccessor
	{
		/// <summary>
		/// Base for the forward and backward enumerators. The constructor fixes a half-open cache
		/// range [mStartPosInCache, mEndPosInCache) for the requested rows. When the cache may lack
		/// some of those rows, it also walks the rows data so MoveNext can merge the missing rows
		/// into the cache as it goes.
		/// </summary>
		private abstract class ImmutableRowEnumeratorWithCache : RowEnumerator
		{
			protected CellsAccessorImmutableCache mCache;
			/// <summary>
			/// Position enumerator over the rows data for the range; null or unused once mFullySeg
			/// is true.
			/// </summary>
			protected IPositionEnumerator mEnRow;
			protected readonly int mStartRow;
			protected readonly int mEndRow;
			/// <summary>
			/// Number of rows in the range; when the cache was already full it is counted from the
			/// cache span instead of from the rows data.
			/// </summary>
			protected readonly int mRowCount;
			//same behaviors as for the position of the array indexes 
			protected int mStartPosInCache;
			//same behaviors as for the position of the array indexes 
			protected int mEndPosInCache;
			protected int mCurRow;
			protected int mPosInCache;
			/// <summary>
			/// Next rows-data position still to be merged, or -1 when the data enumerator is
			/// exhausted or unused, in which case MoveNext walks the cache alone.
			/// </summary>
			protected int mPosInData;
			protected AbstractRow mCurrentData;
			protected Row mCurrent;
			/// <summary>
			/// Value of mCache.mCount at the last Sync; a difference means entries were inserted
			/// since then, so cache positions must be re-located.
			/// </summary>
			private int mSyncCount;
			/// <summary>
			/// True when every row of the range is already in the cache, so only cache positions
			/// need tracking.
			/// </summary>
			private bool mFullySeg;

			protected abstract void ResetPosInCache();

			internal ImmutableRowEnumeratorWithCache(CellsAccessorImmutableCache cache, int startRow, int endRow, bool reversed)
			{
				mCache = cache;
				mCurRow = -1;
				mSyncCount = cache.mCount;
				//Use unchange cached data enumeration if no start or and end row is defined.
				if (startRow < 0 && endRow < 0)
				{
					// Unbounded case: the range is the whole current cache, and mRowCount is the
					// cache capacity.
					mRowCount = mCache.mRowsCacheData.Length;
					mStartPosInCache = 0;
					mEndPosInCache = mSyncCount;
					// Spare capacity means some rows may be missing, so the whole rows data is
					// enumerated as well. The bounds are the row ids at the first enumerated
					// position and at the opposite end reached through GetAdjacentPosition.
					if (mSyncCount < mRowCount)
					{
						mFullySeg = false;
						mEnRow = mCache.mRowsData.GetPositionEnumeratorBetweenPosition(-1, -1, reversed);
						mPosInData = mEnRow.MoveNext();
						if (reversed)
						{
							mEndRow = mCache.mRowsData.GetIdByPosition(mPosInData);
							mStartRow = mCache.mRowsData.GetIdByPosition(
								mCache.mRowsData.GetAdjacentPosition(-1, false));
						}
						else
						{
							mStartRow = mCache.mRowsData.GetIdByPosition(mPosInData);
							mEndRow = mCache.mRowsData.GetIdByPosition(mCache.mRowsData.GetAdjacentPosition(-1, 
								true));
						}
					}
					else
					{
						// A full cache has no spare slot, so the cache alone is walked and the
						// bounds keep the negative arguments.
						mFullySeg = true;
						mPosInData = -1;
						mStartRow = startRow;
						mEndRow = endRow;
					}
					return;
				}
				//mSyncCount < mCache.mRowsCacheData.Length means the cache may not contain all of data!
				mPosInData = -1;
				//mRowCount is the real row number in cells.RowCollection.AbstractRowCollection,
				//its value is -1 if mSyncCount == mCache.mRowsCacheData.Length, because there are too many rows which are defined!
				//otherwise its value is 0 if there is no any row being contained in cells.RowCollection.AbstractRowCollection
				//otherwise its value > 0;
				int rowCount = -1;
				//the startRow and endRow are only resolved accurate value if rowCount >= 0.
				int resolvedStartRow = startRow;
				int resolvedEndRow = endRow;
				//if mSyncCount == mCache.mRowsCacheData.Length, Too many sectors have been defined for this enumeration.
				//Only use cache to enumerator the actived cache!
				if (mSyncCount < mCache.mRowsCacheData.Length)
				{
					// Counts the data rows inside [startRow, endRow] and keeps the ids at the
					// first and last enumerated positions as the resolved bounds; for a reversed
					// walk, the first position gives the end bound.
					mEnRow = cache.mRowsData.GetPositionEnumeratorBetweenId(startRow, endRow, reversed);
					if (mEnRow != null)
					{
						mPosInData = mEnRow.MoveNext();
						if (mPosInData < 0)
						{
							rowCount = 0;
						}
						else
						{
							if (reversed)
								resolvedEndRow = mCache.mRowsData.GetIdByPosition(mPosInData);
							else
								resolvedStartRow = mCache.mRowsData.GetIdByPosition(mPosInData);
							rowCount = 1;
							while (true)
							{
								int index = mEnRow.MoveNext();
								if (index < 0)
									break;
								rowCount++;
								mPosInData = index;
							}
							if (reversed)
								resolvedStartRow = mCache.mRowsData.GetIdByPosition(mPosInData);
							else
								resolvedEndRow = mCache.mRowsData.GetIdByPosition(mPosInData);
						}
					}
					else
					{
						rowCount = 0;
					}
				}
				else
				{
					// The cache is full, so the count stays unknown (-1) and is taken from the
					// cache span below.
					mFullySeg = true;
				}

				//Surely there is no any rows contain in AbstractRowCollection
				if (rowCount == 0)
				{
					// Empty range: both cache positions are -1, so the first MoveNext fails in
					// either direction (forward tests -1 < -1, backward tests -2 >= -1).
					mRowCount = 0;
					mStartRow = startRow;
					mEndRow = endRow;
					mStartPosInCache = -1;
					mEndPosInCache = -1;
					mFullySeg = true;
					return;
				}

				mEndPosInCache = -1;
				if (startRow < 0)
					mStartPosInCache = 0;
				else
				{
					// A negative result encodes the insertion point as -(point)-1, which is
					// decoded next; a row missing from the cache starts the range at the first
					// cached row after it.
					mStartPosInCache = CollectionUtil.BinarySearch(cache, startRow, -1);
					if (mStartPosInCache < 0)
					{
						mStartPosInCache = -mStartPosInCache - 1;
						if (endRow == startRow)
						{//no any row returned in the case!
							mEndPosInCache = mStartPosInCache;
						}
					}
					else
					{
						if (endRow == startRow)
						{
							//keep the left operand range operator!
							mEndPosInCache = mStartPosInCache + 1;
						}
					}
				}

				if (endRow < 0)
				{
					mEndPosInCache = mSyncCount;
				}
				else if (mEndPosInCache < 0)
				{
					// endRow is inclusive: a hit is moved past its entry, and a miss already gives
					// the exclusive insertion point. Example: cache rows [2,5,9,12] with startRow
					// 4 and endRow 10 give positions 1 and 3, covering rows 5 and 9.
					mEndPosInCache = CollectionUtil.BinarySearch(cache, endRow, -1);
					if (mEndPosInCache < 0)
						mEndPosInCache = -mEndPosInCache - 1;
					else
						mEndPosInCache++;
				}

				//compare with mSyncCount == mCache.mRowsCacheData.Length
				if (rowCount < 0)
				{
					// Continuing the example, mRowCount is 2 and the resolved bounds become rows 5
					// and 9.
					mRowCount = mEndPosInCache - mStartPosInCache;
					//resolvedEndRow, resolvedStartRow are only valid if rowCount > 0
					if (mRowCount > 1)
					{
						resolvedStartRow = mCache.GetIndex(mStartPosInCache);
						resolvedEndRow = mCache.GetIndex(mEndPosInCache - 1);
					}
					else if (mRowCount == 1)
					{
						resolvedStartRow = mCache.GetIndex(mStartPosInCache);
						resolvedEndRow = resolvedStartRow;
					}
				}
				else
				{
					mRowCount = rowCount;
					// Fewer cached entries than data rows means some rows are missing, so the data
					// enumerator restarts and MoveNext can merge them in.
					if ((mEndPosInCache - mStartPosInCache) < mRowCount)
					{
						mFullySeg = false;
						mEnRow.Reset();
						mPosInData = mEnRow.MoveNext();
					}
					else
					{
						mFullySeg = true;
						mEnRow = null;
						mPosInData = -1;
					}
				}
				mStartRow = resolvedStartRow;
				mEndRow = resolvedEndRow;
			}

			public override void Sync()
			{
				if (mCache.mCount == mSyncCount)
					return;
				mSyncCount = mCache.mCount;
				if (mFullySeg)
				{
					//Sync the actived cache, but will not find all the data rows.
					int shift = CollectionUtil.BinarySearch(mCache, mStartRow, mStartPosInCache) - mStartPosInCache;
					// In a fully cached range no insert can land inside it, so every position
					// moves by the shift found for the start row; a backward shift is treated as
					// an error.
					if (shift > 0)
					{
						mStartPosInCache += shift;
						mEndPosInCache += shift;
						mPosInCache += shift;
					}
					else if (shift < 0)
					{
						throw new CellsException(
							ExceptionType.InvalidOperator,
							"Invalid logic for row enumerator in cache: some rows has been removed from cache before " +
							PalFormatter.IntToStr(mStartPosInCache));
					}
					return;
				}

				//mSyncCount < mCache.mRowsCacheData.Length means the cache may not contain all of data!
				mStartPosInCache = CollectionUtil.BinarySearch(mCache, mStartRow, mStartPosInCache);
				//indicate the row is not in this cache!
				if (mStartPosInCache < 0)
					mStartPosInCache = -mStartPosInCache - 1;

				// The end row is inclusive here too, so a hit is moved to the exclusive position.
				mEndPosInCache = CollectionUtil.BinarySearch(mCache, mEndRow, mEndPosInCache);
				//indicate the row is not in this cache!
				if (mEndPosInCache < 0)
					mEndPosInCache = -mEndPosInCache - 1;
				else
					mEndPosInCache++;

				//All of defined rows have been caught in the cache!
				if ((mEndPosInCache - mStartPosInCache) == mRowCount)
				{
					mFullySeg = true;
					mEnRow = null;
					mPosInData = -1;
				}
				//this row has been contained in the cache
				if (mCurRow > -1)
				{
					// The current row must still be present. Re-finding it keeps the walk in place
					// after inserts, including the enumerator's own AddCache calls, which also
					// change mCache.mCount.
					mPosInCache = CollectionUtil.BinarySearch(mCache, mCurRow, mPosInCache);
					if (mPosInCache < 0)
					{
						throw new CellsException(
							ExceptionType.InvalidOperator,
							"Invalid logic for row enumerator in cache: row " + PalFormatter.IntToStr(mCurRow) + " has been removed from cache");
					}
				}
				else
				{
					ResetPosInCache();
				}
			}

			public override bool ImmutableRows
			{
				get { return true; }
			}
			/// <summary>
			/// Immutable enumerators do not take row updates; this only emits a debug message.
			/// </summary>
			public override void SyncRows(int prevId, int prevPosition)
			{
				//The immutable row enumerator can not update the data!
				PalDebugUtil.Debug(
					"Check the logic of using CellsAccessorImmutableCache.RowEnumerator, it should not be synchronized.");
			}

			public override AbstractRowCollection CurrentRowsData
			{
				get { return mCache.mRowsData; }
			}
			public override RowCollection CurrentRows
			{
				get { return mCache.mRows; }
			}
			/// <summary>
			/// The last int of the cache entry at the current position.
			/// </summary>
			public override int CurrentRowPosition
			{
				get { return mCache.GetPositionInRowsData(mPosInCache); }
			}
			/// <summary>
			/// mCurRow is cleared before Sync so that Sync rebases positions through
			/// ResetPosInCache instead of looking up a current row; the subclasses then place
			/// mPosInCache relative to rowIndex.
			/// </summary>
			public override void MoveTo(int rowIndex)
			{
				mCurRow = -1;
				Sync();
				if (!mFullySeg)
				{
					mEnRow.MoveToId(rowIndex);
					mPosInData = mEnRow.MoveNext();
				}
				mCurrentData = null;
				mCurrent = null;
			}
			/// <summary>
			/// Sync runs before ResetPosInCache so the reset uses up-to-date start and end
			/// positions.
			/// </summary>
			public override void Reset()
			{
				base.Reset();
				mCurRow = -1;
				mCurrentData = null;
				mCurrent = null;
				Sync();
				ResetPosInCache();
				if (!mFullySeg)
				{
					mEnRow.Reset();
					mPosInData = mEnRow.MoveNext();
				}
			}
			/// <summary>
			/// Built lazily from the cache entry; MoveNext, MoveTo and Reset clear it.
			/// </summary>
			public override AbstractRow CurrentRowData
			{
				get
				{
					if (mCurrentData == null)
						mCurrentData = mCache.GetCacheRowData(mPosInCache);
					return mCurrentData;
				}
			}
			public override Row CurrentRow
			{
				get
				{
					if (mCurrent == null)
					{
						if (mCurrentData == null)
							mCurrentData = mCache.GetCacheRowData(mPosInCache);
						// Wraps the row data in a new Row rather than going through the three-slot
						// cache of GetRow(int).
						mCurrent = mCache.GetRow(mCurrentData);
					}
					return mCurrent;
				}
			}
			public override object Current
			{
				get { return CurrentRow; }
			}
		}

		private class RowEnumeratorWithCacheForward : ImmutableRowEnumeratorWithCache
		{
			internal RowEnumeratorWithCacheForward(CellsAccessorImmutableCache cache, int startRow, int endRow)
				: base(cache, startRow, endRow, false)
			{
				// Starts one before the range so the first MoveNext lands on mStartPosInCache.
				mPosInCache = mStartPosInCache - 1;
			}

			protected override void ResetPosInCache()
			{
				mPosInCache = mStartPosInCache - 1;
			}

			/// <summary>
			/// Merges the sorted data walk with the cache: when the next data row is below the
			/// cached row at the new position, or the cache range is used up, that data row is
			/// inserted there. Example: cache [2,9] with data [2,5,9] yields 2, then inserts and
			/// yields 5, then yields 9, then returns false.
			/// </summary>
			public override bool MoveNext()
			{
				mCurrentData = null;
				mCurrent = null;
				Sync();
				//Current position in cache
				mPosInCache++;
				//at the end of  position enumeration
				if (mPosInData < 0)
				{
					if (mPosInCache < mEndPosInCache)
					{
						mCurRow = mCache.GetIndex(mPosInCache);
						return true;
					}
					else
						return false;
				}
				//mPosInData > -1, means mPosInData is find.
				else
				{
					//has the data row
					if (mPosInCache < mEndPosInCache)
					{
						// Equal ids mean the row is already cached, so only the data enumerator
						// advances.
						if (mCache.mRowsData.GetIdByPosition(mPosInData) < mCache.GetIndex(mPosInCache))
						{
							mCache.AddCache(mPosInData, mPosInCache);
							//insert an now row data.
							mEndPosInCache++;
						}
					}
					else
					{
						mCache.AddCache(mPosInData, mPosInCache);
						mEndPosInCache++;
					}
					mPosInData = mEnRow.MoveNext();
					mCurRow = mCache.GetIndex(mPosInCache);
					return true;
				}
			}
			/// <summary>
			/// Leaves mPosInCache just before rowIndex, so the next MoveNext returns it or the
			/// first cached row after it. With cache [2,5,9], a hit on 5 gives 0; a miss on 6
			/// returns -3 and gives 1, so the next row is 9.
			/// </summary>
			public override void MoveTo(int rowIndex)
			{
				base.MoveTo(rowIndex);

				//so find the previous position
				mPosInCache = CollectionUtil.BinarySearch(mCache, rowIndex, mPosInCache);
				//no row is contained in cache
				if (mPosInCache < 0)
				{
					mPosInCache = -mPosInCache - 2;
				}
				else
				{
					mPosInCache--;
				}
			}
		}

		private class RowEnumeratorWithCacheBackward : ImmutableRowEnumeratorWithCache
		{
			internal RowEnumeratorWithCacheBackward(CellsAccessorImmutableCache cache, int startRow, int endRow)
				: base(cache, startRow, endRow, true)
			{
				// Starts at the exclusive end so the first MoveNext steps onto the last entry of
				// the range.
				mPosInCache = mEndPosInCache;
			}

			protected override void ResetPosInCache()
			{
				mPosInCache = mEndPosInCache;
			}

			/// <summary>
			/// Mirrors the forward merge. A data row above the cached row at the new position
			/// belongs just after it, so the position steps back up and the row is inserted there;
			/// below the range it goes in at mStartPosInCache. Example: cache [2,9] with data
			/// walked as 9,5,2 yields 9, then inserts and yields 5, then yields 2.
			/// </summary>
			public override bool MoveNext()
			{
				mCurrentData = null;
				mCurrent = null;
				Sync();

				//for backward scrolling, before enumeration, the mPosInCache == mEndPosInCache
				mPosInCache--;
				//at the end of position enumeration
				if (mPosInData < 0)
				{
					if (mPosInCache >= mStartPosInCache)
					{
						mCurRow = mCache.GetIndex(mPosInCache);
						return true;
					}
					else
						return false;
				}
				//mPosInData > -1, means mPosInData is find.
				else
				{
					//has the data row
					if (mPosInCache >= mStartPosInCache)
					{
						if (mCache.mRowsData.GetIdByPosition(mPosInData) > mCache.GetIndex(mPosInCache))
						{
							mPosInCache++;
							//insert an now row data.
							mCache.AddCache(mPosInData, mPosInCache);
							mEndPosInCache++;
						}
					}
					else
					{
						mCache.AddCache(mPosInData, mStartPosInCache);
						mPosInCache++;
						mEndPosInCache++;
					}
					mPosInData = mEnRow.MoveNext();
					mCurRow = mCache.GetIndex(mPosInCache);
					return true;
				}
			}

			/// <summary>
			/// Leaves mPosInCache just after rowIndex. With cache [2,5,9], a hit on 5 gives 2, and
			/// a miss on 6 gives insertion point 2, so the next MoveNext returns 5.
			/// </summary>
			public override void MoveTo(int rowIndex)
			{
				base.MoveTo(rowIndex);

				//so find the previous position
				mPosInCache = CollectionUtil.BinarySearch(mCache, rowIndex, mPosInCache);
				//no row is contained in cache
				if (mPosInCache < 0)
				{
					mPosInCache = -mPosInCache - 1;
				}
				else
				{
					mPosInCache++;
				}
			}
		}

		/**
		 * Cache the row data from row 0
		 */
		internal const int Cache_InitWhenNeeded = 0;
		/**
		 * Cache all of row data
		 */
		internal const int Cache_FullAllRows = 1;
		/// <summary>
		/// The value 3 also has the Cache_FullAllRows bit set, so this mode refines full caching.
		/// </summary>
		internal const int Cache_FullNonEmptyRows = 3;
		/**
		 * The max row of the data: cell value and integrated cell style are defined.
		 */
		private readonly int mMaxDataRow;
		/**
		 * The max row of the row index
		 */
		private readonly int mMaxCellRow;
		[CXXRawPointerMember]
		private Cells mCells;
		[CXXRawPointerMember]
		private readonly RowCollection mRows;
		[CXXRawPointerMember]
		private readonly AbstractRowCollection mRowsData;
		/// <summary>
		/// One int array per cached row, sorted by row index. The array length is the capacity and
		/// only the first mCount entries are filled. The last two ints of each entry are the row
		/// index and the position in mRowsData.
		/// </summary>
		private readonly int[][] mRowsCacheData;
		/// <summary>
		/// Kept parallel to mRowsCacheData and shifted with it in AddCache; an entry stays -1 until
		/// GetCell stores that row's cached raw position.
		/// </summary>
		private readonly int[] mRawCellPos;//Copy Cell position when adding a row to the cache list.
		/// <summary>
		/// Search hints reused across CreateRow and GetCell calls; after a miss each one holds the
		/// insertion point.
		/// </summary>
		private int mRawPosInCache = 0;
		private int mRawPosInRowsData = 0;
		/// <summary>
		/// The three most recently returned rows; mLatest encodes which slots are filled and their
		/// recency order, with 0 meaning none.
		/// </summary>
		private Row mCacheRow1;
		private Row mCacheRow2;
		private Row mCacheRow3;
		private int mLatest;

		internal CellsAccessorImmutableCache(Cells cells, RowCollection rows, CellsAccessorType type)
		{
			mCells = cells;
			mRows = rows;
			AbstractRowCollection ard = rows.RowsData;
			mRowsData = ard;
			int[][] cacheRowDataArray = new int[ard.Count][];
			mCount = 0;
			//Row number of rows that set for the value or style latest
			int maxDataRow = -1;
			//Maximum number of line number
			int maxCellRow = -1;
			// With fewer than two rows nothing is cached up front, and both max rows stay -1.
			if (cacheRowDataArray.Length > 1)
			{
				if (((type & CellsAccessorType.Cache_FullAllRows) != 0))
				{
					// True unless every bit of Cache_FullNonEmptyRows is set; when false, rows
					// with no cells are skipped.
					bool unNoneEmptyNeed = ((type & CellsAccessorType.Cache_FullNonEmptyRows) != CellsAccessorType.Cache_FullNonEmptyRows);

					IPositionEnumerator enRow = ard.GetPositionEnumeratorBetweenPosition(-1, -1, false);

					AbstractRow rowData = null;
					int rowDataPos;
					while (true)
					{
						rowDataPos = enRow.MoveNext();
						if (rowDataPos < 0)
							break;
						rowData = ard.GetRowByPosition(rowDataPos, true);
						if (unNoneEmptyNeed || rowData.Count > 0)
							cacheRowDataArray[mCount++] = rowData.GetCacheData();
					}
					//If the capacity of the array is greater than the actual elements count
					if (mCount < cacheRowDataArray.Length)
					{
						int[][] newArray = new int[mCount][];
						Array.Copy(cacheRowDataArray, 0, newArray, 0, mCount);
						cacheRowDataArray = newArray;
					}
					//The actual rows element count > 0
					if (mCount > 0)
					{
						//0<=traverseBackIndex<mCount-1
						int traverseBackIndex = mCount - 1;
						//At least one unit is set values or style
						if (rowData.Count > 0)
						{
							// The last enumerated row has cells, so it is the last cache entry; it
							// sets maxCellRow and is scanned first, and the backward scan starts
							// one entry earlier.
							traverseBackIndex--;
							maxCellRow = rowData.RowIndex;
							enRow = rowData.GetPositionEnumerator();
							while (true)
							{
                                rowDataPos = enRow.MoveNext();
                                if (rowDataPos < 0)
                                    break;
                                if (rowData.GetTypeByPosition(rowDataPos) != CellDataType.NONE)
								{
									maxDataRow = rowData.RowIndex;
									break;
								}
							}
						}
						// Earlier cache entries are scanned from the end until a cell whose type
						// is not NONE is found. mMaxCellRow takes the first scanned row unless already set.
						if (maxDataRow < 0 && traverseBackIndex > -1)
						{
							rowData = ard.GetRowByCachedData(cacheRowDataArray[traverseBackIndex]);
							if (maxCellRow < 0)
								maxCellRow = rowData.RowIndex;
							while (true)
							{
								enRow = rowData.GetPositionEnumerator();
								while (true)
								{
                                    rowDataPos = enRow.MoveNext();
                                    if (rowDataPos < 0)
                                        break;
                                    if (rowData.GetTypeByPosition(rowDataPos) != CellDataType.NONE)
									{
										maxDataRow = rowData.RowIndex;
										break;
									}
								}
								if (maxDataRow > -1)
									break;
								traverseBackIndex--;
								if (traverseBackIndex < 0)
									break;
								rowData = ard.GetRowByCachedData(cacheRowDataArray[traverseBackIndex]);
							}
						}
					}
				}
				//If the format is not initiate than in order to complete the document backwards, only in the cache just accessed
				// the range of data can back to
				else
				{
					//From this PositionEnumerator GetRowByPosition of loop can get back all the rows.
					IPositionEnumerator enRow = ard.GetPositionEnumeratorBetweenPosition(-1, -1, true);
					AbstractRow rowData;
					int rowDataPos;
					// Rows are cached from the end until one holds a cell whose type is not NONE;
					// maxCellRow is the first row from the end that has any cells.
					while (true)
					{
						rowDataPos = enRow.MoveNext();
						if (rowDataPos < 0)
							break;
						rowData = ard.GetRowByPosition(rowDataPos, true);
						cacheRowDataArray[mCount++] = rowData.GetCacheData();

						//Each accessed a row, must to check whether the chase has an unit cell which has the data value or style.
						if (rowData.Count > 0)
						{
							if (maxCellRow < 0)
								maxCellRow = rowData.RowIndex;
							IPositionEnumerator rowcut = rowData.GetPositionEnumerator();
							while (true)
							{
                                rowDataPos = rowcut.MoveNext();
                                if (rowDataPos < 0)
                                    break;
                                if (rowData.GetTypeByPosition(rowDataPos) != CellDataType.NONE)
								{
									maxDataRow = rowData.RowIndex;
									break;
								}
							}
							if (maxDataRow > -1)
								break;
						}
					}
					//Restore the order of the cache rows
					int mid = mCount >> 1;
					// Example: with mCount 5, mid is 2, so entries 1 and 3 swap, then 0 and 4.
					for (int i = mid - 1; i > -1; i--)
					{
						int[] tmpRowData = cacheRowDataArray[i];
						cacheRowDataArray[i] = cacheRowDataArray[mCount - 1 - i];
						cacheRowDataArray[mCount - 1 - i] = tmpRowData;
					}
				}
			}
			mMaxCellRow = maxCellRow;
			mMaxDataRow = maxDataRow;
			mRowsCacheData = cacheRowDataArray;
			mRawCellPos = new int[cacheRowDataArray.Length];
			for (int i = 0; i < mRawCellPos.Length; i++)
			{
				mRawCellPos[i] = -1;
			}
		}

		private int mCount;
		public int Count
		{
			get { return mCount; }
		}

		/// <summary>
		/// The second-to-last int of the entry is the row index, which BinarySearch compares
		/// against.
		/// </summary>
		public int GetIndex(int position)
		{
			int[] rowData = mRowsCacheData[position];
			return rowData[rowData.Length - 2];
		}

		public IIndexEnumerator GetEnumerator()
		{
			return new IndexEnumeratorOfIndexedList(this);
		}

		public bool ArrayBacked
		{
			get { return false; }
		}

		public int[] ToArray()
		{
			int[] arrBuffer = new int[mCount];
			for (int i = 0; i < arrBuffer.Length; i++)
			{
				int[] rowData = mRowsCacheData[i];
				arrBuffer[i] = rowData[rowData.Length - 2];
			}
			return arrBuffer;
		}

		public int GetPositionInRowsData(int position)
		{
			int[] rowData = mRowsCacheData[position];
			return rowData[rowData.Length - 1];
		}

		public bool IsCached
		{
			get { return true; }
		}

		public Cells Cells
		{
			get { return mCells; }
		}

		public int MaxCellRow
		{
			get { return mMaxCellRow; }
		}

		public int MaxDataRow
		{
			get { return mMaxDataRow; }
		}

		internal AbstractRow GetCacheRowData(int cachePos)
		{
			return mRowsData.GetRowByCachedData(mRowsCacheData[cachePos]);
		}

		internal Row GetCachedRow(int cachePos)
		{
            int[] rowData = mRowsCacheData[cachePos];
            Row row = new Row(mCells, mRows, mRowsData.GetRowByCachedData(rowData), false);
			// Seeds the row's cell cache with the raw position GetCell stored for this entry, or
			// -1.
			row.CellCache.CachedRawPosition = mRawCellPos[cachePos];
			return row;
		}

		internal Row GetRow(AbstractRow rowData)
		{
			return new Row(mCells, mRows, rowData, false);
		}

		/// <summary>
		/// Precondition: posInCache is the sorted insertion point for the row and mCount is below
		/// the capacity; both parallel arrays shift up by one from that position.
		/// </summary>
		internal AbstractRow AddCache(int posInData, int posInCache)
		{
			AbstractRow rowData = mRowsData.GetRowByPosition(posInData, true);
			if (posInCache < mCount)
			{
				Array.Copy(mRowsCacheData, posInCache, mRowsCacheData, posInCache + 1, mCount - posInCache);
				Array.Copy(mRawCellPos, posInCache, mRawCellPos, posInCache + 1, mCount - posInCache);
			}
			mRowsCacheData[posInCache] = rowData.GetCacheData();
			mRawCellPos[posInCache] = -1;
			mCount++;
			return rowData;
		}

		/// <summary>
		/// Gets the raw row.
		/// </summary>
		public AbstractRow GetRowData(int rowIndex)
		{
			Row row = GetRow(rowIndex);
			if (row == null)
				return null;
			return row.RowData;
		}

		/// <summary>
		/// Example: after rows 5 and 7 are fetched the state is cacheRow2Row1. Fetching 5 again
		/// makes it cacheRow1Row2. A new row 9 fills slot 3 (cacheRow3Row1Row2), and a further new
		/// row 11 replaces slot 2, the least recent, giving cacheRow2Row3Row1. A null from
		/// CreateRow leaves the state unchanged.
		/// </summary>
		public Row GetRow(int rowIndex)
		{
			//The cached rows, ordered from the most recently used one
			const int cacheRow1 = 1;
			const int cacheRow1Row2 = 2;
			const int cacheRow2Row1 = 3;
			const int cacheRow1Row2Row3 = 4;
			const int cacheRow1Row3Row2 = 5;
			const int cacheRow2Row1Row3 = 6;
			const int cacheRow2Row3Row1 = 7;
			const int cacheRow3Row1Row2 = 8;
			const int cacheRow3Row2Row1 = 9;
			switch (mLatest)
			{
				case cacheRow1:
					if (mCacheRow1.RowData.RowIndex == rowIndex)
						return mCacheRow1;
					else
					{
						Row row = CreateRow(rowIndex);
						if (row != null)
						{
							mLatest = cacheRow2Row1;
							mCacheRow2 = row;
						}
						return row;
					}
				case cacheRow1Row2:
					if (mCacheRow1.RowData.RowIndex == rowIndex)
						return mCacheRow1;
					else if (mCacheRow2.RowData.RowIndex == rowIndex)
					{
						mLatest = cacheRow2Row1;
						return mCacheRow2;
					}
					else
					{
						Row row = CreateRow(rowIndex);
						if (row != null)
						{
							mLatest = cacheRow3Row1Row2;
							mCacheRow3 = row;
						}
						return row;
					}
				case cacheRow2Row1:
					if (mCacheRow2.RowData.RowIndex == rowIndex)
						return mCacheRow2;
					else if (mCacheRow1.RowData.RowIndex == rowIndex)
					{
						mLatest = cacheRow1Row2;
						return mCacheRow1;
					}
					else
					{
						Row row = CreateRow(rowIndex);
						if (row != null)
						{
							mLatest = cacheRow3Row2Row1;
							mCacheRow3 = row;
						}
						return row;
					}
				case cacheRow1Row2Row3:
					if (mCacheRow1.RowData.RowIndex == rowIndex)
						return mCacheRow1;
					else if (mCacheRow2.RowData.RowIndex == rowIndex)
					{
						mLatest = cacheRow2Row1Row3;
						return mCacheRow2;
					}
					else if (mCacheRow3.RowData.RowIndex == rowIndex)
					{
						mLatest = cacheRow3Row1Row2;
						return mCacheRow3;
					}
					else
					{
						Row row = CreateRow(rowIndex);
						if (row != null)
						{
							mLatest = cacheRow3Row1Row2;
							mCacheRow3 = row;
						}
						return row;
					}
				case cacheRow1Row3Row2:
					if (mCacheRow1.RowData.RowIndex == rowIndex)
						return mCacheRow1;
					else if (mCacheRow3.RowData.RowIndex == rowIndex)
					{
						mLatest = cacheRow3Row1Row2;
						return mCacheRow3;
					}
					else if (mCacheRow2.RowData.RowIndex == rowIndex)
					{
						mLatest = cacheRow2Row1Row3;
						return mCacheRow2;
					}
					else
					{
						Row row = CreateRow(rowIndex);
						if (row != null)
						{
							mLatest = cacheRow2Row1Row3;
							mCacheRow2 = row;
						}
						return row;
					}
				case cacheRow2Row1Row3:
					if (mCacheRow2.RowData.RowIndex == rowIndex)
						return mCacheRow2;
					else if (mCacheRow1.RowData.RowIndex == rowIndex)
					{
						mLatest = cacheRow1Row2Row3;
						return mCacheRow1;
					}
					else if (mCacheRow3.RowData.RowIndex == rowIndex)
					{
						mLatest = cacheRow3Row2Row1;
						return mCacheRow3;
					}
					else
					{
						Row row = CreateRow(rowIndex);
						if (row != null)
						{
							mLatest = cacheRow3Row2Row1;
							mCacheRow3 = row;
						}
						return row;
					}
				case cacheRow2Row3Row1:
					if (mCacheRow2.RowData.RowIndex == rowIndex)
						return mCacheRow2;
					else if (mCacheRow3.RowData.RowIndex == rowIndex)
					{
						mLatest = cacheRow3Row2Row1;
						return mCacheRow3;
					}
					else if (mCacheRow1.RowData.RowIndex == rowIndex)
					{
						mLatest = cacheRow1Row2Row3;
						return mCacheRow1;
					}
					else
					{
						Row row = CreateRow(rowIndex);
						if (row != null)
						{
							mLatest = cacheRow1Row2Row3;
							mCacheRow1 = row;
						}
						return row;
					}
				case cacheRow3Row1Row2:
					if (mCacheRow3.RowData.RowIndex == rowIndex)
						return mCacheRow3;
					else if (mCacheRow1.RowData.RowIndex == rowIndex)
					{
						mLatest = cacheRow1Row3Row2;
						return mCacheRow1;
					}
					else if (mCacheRow2.RowData.RowIndex == rowIndex)
					{
						mLatest = cacheRow2Row3Row1;
						return mCacheRow2;
					}
					else
					{
						Row row = CreateRow(rowIndex);
						if (row != null)
						{
							mLatest = cacheRow2Row3Row1;
							mCacheRow2 = row;
						}
						return row;
					}
				case cacheRow3Row2Row1:
					if (mCacheRow3.RowData.RowIndex == rowIndex)
						return mCacheRow3;
					else if (mCacheRow2.RowData.RowIndex == rowIndex)
					{
						mLatest = cacheRow2Row3Row1;
						return mCacheRow2;
					}
					else if (mCacheRow1.RowData.RowIndex == rowIndex)
					{
						mLatest = cacheRow1Row3Row2;
						return mCacheRow1;
					}
					else
					{
						Row row = CreateRow(rowIndex);
						if (row != null)
						{
							mLatest = cacheRow1Row3Row2;
							mCacheRow1 = row;
						}
						return row;
					}
				default:
					Row r = CreateRow(rowIndex);
					if (r != null)
					{
						mLatest = cacheRow1;
						mCacheRow1 = r;
					}
					return r;
			}
		}

		/// <summary>
		/// Finds rowIndex in the cache, or copies it in from the rows data at its sorted place.
		/// Returns null when the row is absent from the rows data, or when a full cache lacks it,
		/// since a full cache has no room to grow.
		/// </summary>
		private Row CreateRow(int rowIndex)
		{
			mRawPosInCache = CollectionUtil.BinarySearch(this, rowIndex, mRawPosInCache);
			if (mRawPosInCache > -1)
			{
				return GetCachedRow(mRawPosInCache);
			}
			else
			{
				mRawPosInCache = -mRawPosInCache - 1;
				if (mCount == mRowsCacheData.Length)
				{
					// Keeps the hint from pointing past the last entry for the next search.
					if (mRawPosInCache == mCount)
						mRawPosInCache--;
					return null;
				}
				mRawPosInRowsData = mRowsData.GetPosition(rowIndex, mRawPosInRowsData);
				if (mRawPosInRowsData < 0)
				{
					mRawPosInRowsData = -mRawPosInRowsData - 1;
					return null;
				}
				return new Row(mCells, mRows, AddCache(mRawPosInRowsData, mRawPosInCache), false);
			}
		}

		public Cell GetCell(int rowIndex, int columnIndex)
		{
			Row row = GetRow(rowIndex);
			if (row == null)
				return null;
			Cell cell = row.CellCache.GetCell(columnIndex, true, false);
			// The position is searched again because GetRow may return a slot row whose cache
			// position has moved after later inserts; the saved raw cell position lets
			// GetCachedRow seed rows rebuilt later.
			mRawPosInCache = CollectionUtil.BinarySearch(this, rowIndex, mRawPosInCache);
			mRawCellPos[mRawPosInCache] = row.CellCache.CachedRawPosition;
			return cell;
		}

		public CellData ToCellData(int rowIndex, CellData celldata, int fields)
		{
			Row row = GetRow(rowIndex);
			if (row == null)
				return null;
			// An existing Cell object is synced and its data returned; otherwise the fields are
			// read from the row data at the column's position. An absent row or column gives null.
			Cell cell = row.CellCache.GetCachedCell(celldata.Column);
			if (cell != null)
			{
				cell.Sync();
				return cell.CellData;
			}

			//This position used as a cache
			int columnPos = row.CellCache.GetCellPosition(celldata.Column);
			if (columnPos < 0)
				return null;
			return row.RowData.ToCellData(columnPos, celldata, fields);
		}

		/// <summary>
		/// The returned enumerators share this cache and may insert into it as they walk.
		/// </summary>
		public RowEnumerator GetRowEnumerator(int startRow, int endRow, bool reversed)
		{
			if (reversed)
				return new RowEnumeratorWithCacheBackward(this, startRow, endRow);
			else
				return new RowEnumeratorWithCacheForward(this, startRow, endRow);
		}
	}
}
