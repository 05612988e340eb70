/*
 * Keeps the per-run state of a workbook formula calculation: a stack of formula-cell keys that
 * guards recursion depth and detects circular references, a parallel stack of defined names being
 * evaluated, and several caches for area results, criteria ranges, table columns, formatters and
 * temporary external-sheet references. The constructor reads workbook and formula settings once
 * into readonly fields, and in CalcSingle mode postpones allocating stacks and caches until first
 * use. BeforeCalculation snapshots the supbook, sheet-name and extern-sheet counts so that
 * AfterCalculation, which Dispose also calls, can remove entries added during the run. Cells found
 * in a cycle are recorded through OnCircular and AddCircular and later recalculated by
 * CalculateCircularFormulas until values settle or the iteration limit runs out.
 */
using System;
using System.Text;
using System.Collections;

using Aspose.Cells.CellsSs;
using Aspose.Cells.Format;

using Aspose.Cells.Collections;
using Aspose.Cells.Tables;

using Aspose.Cells.Foundation.Collections;
using Aspose.Cells.Internal.Porting;

using Aspose.Cells.Pivot;

namespace Aspose.Cells.FormulaModel
{
	internal class FormulaRelCache : IDisposable
	{
		/// <summary>
		/// Values compared against FormulaCell.CalculationFlag; CleanUpStack drops cells flagged
		/// REFER, BackToStack resets popped cells to NONE, and the circular exceptions carry
		/// CIRCULAR.
		/// </summary>
		internal const int CIRCULAR_FLAG_NONE = 0;
		internal const int CIRCULAR_FLAG_CIRCULAR = 1;
		internal const int CIRCULAR_FLAG_REFER = 2;
		internal const int CIRCULAR_FLAG_UNKNOWN = 3;

		/// <summary>
		/// True only for FormulaProcessType.CalcSingle; then the cell stack, name stack, area
		/// wrapper cache and array headers are created on first use instead of in the constructor.
		/// </summary>
		private readonly bool mInitWhenNeeded;

		[CXXRawPointerMember]
		public readonly Workbook Workbook;
		[CXXRawPointerMember]
		public readonly WorksheetCollection Worksheets;
		public readonly bool Is2003;
		[CXXRawPointerMember]
		public readonly FormatRelInfo FormatRelInfo;
		[CXXRawPointerMember]
		public readonly GlobalizationSettings GlobalizationSettings;

		public readonly bool IsDate1904;
		public readonly bool PrecisionAsDisplayed;
		public readonly double MaxDate;
		public readonly DateTime ZeroDate;
		public readonly bool IterCircular;
		public readonly int IterCount;
		public readonly bool BuildChain;
		public readonly FormulaProcessType ProcessType;
		public readonly Encoding RegionEncoding;
		public readonly bool IsDBCS;
		public readonly bool IgnoreStringForAndFunc;
		
		/// <summary>
		/// Supbook index of the workbook itself, used by GetExternalSheet overloads that take no
		/// supbook and by IsInternalSupbook.
		/// </summary>
		internal readonly int InternalSupbook;
		/// <summary>
		/// Step by which the overflow limit StackNextStop advances; it comes from the options, or
		/// is 200 when no options are given.
		/// </summary>
		private readonly int StepOfStackBreak;
		/// <summary>
		/// Set in the constructor when some supbook other than InternalSupbook is also internal, so
		/// IsInternalSupbook must also look up the supbook list.
		/// </summary>
		private readonly bool MultiInternalSupbook;

		internal bool InCircular = false;
		internal int CircularCellCount = 0;
		/// <summary>
		/// One area collection per sheet index, holding single-cell areas for every cell recorded
		/// as circular; it is allocated when the first circular cell is added.
		/// </summary>
		private CellAreaCollection[] CircularAreas = null;
		internal Hashtable Formatters;

		internal Hashtable AreaFormulaResults;
		internal Hashtable ExternalSheets;
		internal TableFormulaDataCache TableFormulaCache;
		/// <summary>
		/// Stack of formula-cell keys, each built from a sheet index and a formula-pool index, for
		/// the cells currently being calculated; CellStackSize counts the used slots.
		/// </summary>
		internal long [] CellStack;
		/// <summary>
		/// PushStack throws CalculationStackOverflowException when the stack size reaches
		/// StackNextStop; ExpandStack and SetStackRemainder then move this limit.
		/// </summary>
		internal int StackNextStop, StackCalcRemainder = 1;
		internal bool HasVariableCells = false;
		internal int TableFormulaStack = -1;
		
		internal CalculationOptions CalcOptions;
		internal DynamicFormulaRefreshData DynamicFormulaRefreshData;
		internal FormulaBuildRelInfo BuildRelInfo;
		internal FormulaParseRelInfo ParseRelInfo;

		/// <summary>
		/// In CalcSingle mode -1 means the stack array has not been created yet, and PushStack
		/// creates it on the first push.
		/// </summary>
		internal int CellStackSize = 0 ;
		private NameCommonInfo[] NameStack;
		/// <summary>
		/// For each name-stack slot, the cell-stack size at the moment that name was pushed, so
		/// popping cells can release names pushed at or above that depth.
		/// </summary>
		private int[] NameToCellStackSize;
		internal int NameStackSize = 0;

		/// <summary>
		/// Per sheet index, the formula-pool indices of array-formula headers that span more than
		/// one cell; sheets after the last sheet with formulas have no slot.
		/// </summary>
		private int[][] ArrayHeaders;

		private CircularArray mAreaWrapperCache;
		private CircularArray mAreaCriteriaCache;

		private Hashtable mCriteriaDataCache;
		private CircularArray mCriteriaDataKeys;
		
		private FormulaRelCache[] ExternalFormulaCalc;
		private TriStateArray AutoFilterAppliedFlags;
		
		private ListObjectCacheData mListObjectCacheData;

		/// <summary>
		/// Counts saved by BeforeCalculation: one slot per supbook, holding the sheet-name count
		/// for external supbooks, then a last slot holding the extern-sheet count.
		/// </summary>
		private int[] BackupExternalCounts;

		/// <summary>
		/// -1 means no area-formula visit is in progress, and -2 marks the object as disposed;
		/// otherwise it is the stack position where the visit began.
		/// </summary>
		internal int AreaFormulaVisitStackPos = -1;
		/// <summary>
		/// Stack position used by OnTableFormulaStackOverflow to compact the stack; ExpandStack
		/// resets it to -1.
		/// </summary>
		private int mTableFormulaStackPos = -1;

		[CXXRawPointerMember]
		internal PivotCalculator PivotCalculator;

		/// <summary>
		/// Cached column wrappers per table, keyed by ListObject.Id, each array indexed by column
		/// offset from the table's start column.
		/// </summary>
		private class ListObjectCacheData
		{
			internal Hashtable ColumnDataCache;

			internal void Clear()
			{
				if (ColumnDataCache != null && ColumnDataCache.Count > 0)
				{
					ColumnDataCache.Clear();
				}
			}
		}
		
		/// <summary>
		/// AfterCalculation runs first so supbooks and extern sheets added during the run are
		/// removed; setting the visit position to -2 makes HasBeenDisposed return true, and the
		/// hashtables are cleared but kept.
		/// </summary>
		public void Dispose()
		{
			this.AfterCalculation();
			AreaFormulaVisitStackPos = -2;
			if(mAreaWrapperCache != null)
			{
				mAreaWrapperCache.Dispose();
				mAreaWrapperCache = null;
			}
			if(mAreaCriteriaCache != null)
			{
				mAreaCriteriaCache.Dispose();
				mAreaCriteriaCache = null;
			}
			if(TableFormulaCache != null)
			{
				TableFormulaCache.Dispose();
				TableFormulaCache = null;
			}

			if(Formatters != null)
			{
				Formatters.Clear();
			}
			
			if(AreaFormulaResults != null)
			{
				AreaFormulaResults.Clear();
			}

			if(ExternalSheets != null)
			{
				ExternalSheets.Clear();
			}

			if(mCriteriaDataCache != null)
			{
				mCriteriaDataCache.Clear();
				mCriteriaDataKeys.Clear();
			}

			if(this.mListObjectCacheData != null)
			{
				mListObjectCacheData.Clear();
			}
			
			if (this.DynamicFormulaRefreshData != null)
			{
				this.DynamicFormulaRefreshData.Dispose();
			}
		}

		internal bool HasBeenDisposed
		{
			get
			{
				return AreaFormulaVisitStackPos < -1;
			}
		}
		
		public FormulaRelCache(Workbook workbook, FormulaProcessType procType, CalculationOptions opts)
		{
			this.Workbook = workbook;
			this.CalcOptions = opts;
			this.Worksheets = workbook.Worksheets;
			WorkbookSettings settings = workbook.Settings;
			this.InternalSupbook = Worksheets.InternalSupbook;

			// The snapshot array needs one slot per supbook plus one for the extern-sheet count,
			// and it must exist before BeforeCalculation fills it.
			BackupExternalCounts = new int[BackupExternalCountsSize];
			this.BeforeCalculation();
			MultiInternalSupbook = CheckMultiInternalSupbook();
			Is2003 = !workbook.Is2007Process;
			FormatRelInfo = settings.FormatRelInfo;
			GlobalizationSettings = settings.GlobalizationSettings;
			FormulaSettings fs = settings.InnerFormulaSettings;

			// The calculation id must be at least six characters, all digits, to be parsed; for
			// example "191029" gives 191029, which is at least 180000 and sets the flag, while
			// "12345" (too short) or "17A123" (non-digit, result -1) leaves it false.
			string calcId = fs.CalculationId;
			if (string.IsNullOrEmpty(calcId) || calcId.Length < 6)
			{
				IgnoreStringForAndFunc = false;
			}
			else
			{
				int result = 0;
				for (int i = 0;i<calcId.Length;i++)
				{
					char ch = calcId[i];
					if (ch >= '0' && ch <= '9')
					{
						result = result * 10 + ch - '0';
					}
					else
					{
						result = -1;
						break;
					}
				}
				IgnoreStringForAndFunc = result >= 180000;
			}
			// The 1904 date system changes both the zero date and the largest valid date serial
			// used by date conversions.
			if (settings.Date1904)
			{
				IsDate1904 = true;
				this.ZeroDate = Constants.Date19040101;
				MaxDate = Constants.MaxDate1904;
			}
			else
			{
				IsDate1904 = false;
				this.ZeroDate = Constants.Date18991231;
				MaxDate = Constants.MaxDate1900;
			}
			PrecisionAsDisplayed = fs.PrecisionAsDisplayed;

			// Iteration over circular cells needs both the setting switched on and a positive
			// MaxIteration, otherwise CalculateCircularFormulas returns at once.
			if(fs.EnableIterativeCalculation)
			{
				IterCount = fs.MaxIteration;
				IterCircular = IterCount > 0;
			}
			else
			{
				IterCount = 0;
				IterCircular = false;
			}
			ProcessType = procType;
			mInitWhenNeeded = procType == FormulaProcessType.CalcSingle;
			// Dynamic refresh always builds the dependency chain, whatever the workbook's chain
			// setting says.
			if(procType == FormulaProcessType.RefreshDynamic)
			{
				BuildChain = true;
			}
			else
			{
				BuildChain = fs.InnerEnableCalculationChain;
			}
			if(opts != null)
			{
				// The stack array is twice the step, so for a step of 200 it has 400 slots while
				// the first overflow limit is 200.
				StepOfStackBreak = opts.InnerCalcStackSize;
				StackNextStop = StepOfStackBreak;
				if (mInitWhenNeeded)
				{
					CellStackSize = -1;
				}
				else
				{
					CellStack = new long[StepOfStackBreak << 1];
					CellStackSize = 0;
					mAreaWrapperCache = new CircularArray(opts.AreaCacheSize);
					NameStack = new NameCommonInfo[8];
					NameToCellStackSize = new int[NameStack.Length];
					// Array headers are gathered from the last sheet downward, so the array is
					// sized by the last sheet that has formulas; for four sheets with formulas
					// only on sheets 0 and 2 it gets length 3, sheet 1 gets an empty array and
					// sheet 3 gets no slot.
					if(BuildChain)
					{
						int[] EMPTY_INT_ARRAY = new int[0];
						for (int i = Worksheets.Count - 1; i > -1; i--)
						{
							if (Worksheets[i].Cells.FormulaPool.Count > 0)
							{
								if (ArrayHeaders == null)
								{
									ArrayHeaders = new int[i + 1][];
								}
								int[] ah = GatherArrayHeader(i);
								if (ah == null)
								{
									ah = EMPTY_INT_ARRAY;
								}
								ArrayHeaders[i] = ah;
							}
							else if (ArrayHeaders != null)
							{
								ArrayHeaders[i] = EMPTY_INT_ARRAY;
							}
						}
						if (ArrayHeaders == null)
						{
							ArrayHeaders = new int[0][];
						}
					}
				}

				if(opts.InnerEncoding != null)
				{
					RegionEncoding = opts.InnerEncoding;
				}
				else
				{
					RegionEncoding = FormatRelInfo.GetRegionEncoding();
				}
				// Only the locale ids listed here set IsDBCS; any other id, or a cache built
				// without options, leaves it false.
				switch(FormatRelInfo.LID)
				{ 
					case 4:
					case 17:
					case 18:
					case 1028:
					case 1041:
					case 1042:
					case 2052:
					case 3076:
					case 4100:
					case 5124:
					case 31748:
						IsDBCS = true;
						break;
					default:
						IsDBCS = false;
						break;
				}
			}
			else
			{
				StepOfStackBreak = 200;
				RegionEncoding = FormatRelInfo.GetRegionEncoding();
				IsDBCS = false;
            }
		}

		/// <summary>
		/// Records the counts that AfterCalculation later trims back to; for supbooks [internal,
		/// external with 3 sheet names] the snapshot is [0, 3, extern-sheet count].
		/// </summary>
		internal void BeforeCalculation()
		{
			// The array is rebuilt when the number of supbooks has changed since it was last
			// sized.
			if(BackupExternalCounts.Length != BackupExternalCountsSize)
			{
				BackupExternalCounts = new int[BackupExternalCountsSize];
			}
			int idx = 0;
			foreach (SupbookData sd in Worksheets.SupbookList)
			{
				if (sd.Type == SupbookType.External)
				{
					BackupExternalCounts[idx] = sd.SheetNamesList == null ? 0 : sd.SheetNamesList.Length;
				}
				idx ++;
			}
			BackupExternalCounts[idx] = Worksheets.ExternSheets.Count;
		}

		internal int BackupExternalCountsSize
		{
			get
			{
				return Worksheets.SupbookList.Count + 1;
			}
		}

		/// <summary>
		/// Rolls back what a calculation added: supbooks past the snapshot count, sheet names past
		/// each external supbook's snapshot, and extern sheets past the saved count, each removed
		/// from the end.
		/// </summary>
		internal void AfterCalculation()
		{
			int toCheck = BackupExternalCounts.Length - 1;
			SupbookCollection suplist = Worksheets.SupbookList;
			int toCheck2;
			// The snapshot length minus one is the supbook count at snapshot time; with 2 saved
			// and 4 present, indices 3 and 2 are removed and ParseRelInfo is told the new count.
			if (toCheck < suplist.Count)
			{
				if (PalDebugUtil.DebugEnabled())
				{
					PalDebugUtil.Debug(PalFormatter.IntToStr(suplist.Count - toCheck) + " extra Supbooks were created in calculation, remove it.");
				}

				for (int i = suplist.Count - 1; i >= toCheck; i--)
				{
					suplist.RemoveAt(i);
				}
				if (ParseRelInfo != null)
				{
					ParseRelInfo.OnRemove(toCheck);
				}
			}

			toCheck2 = 0;
			foreach (SupbookData sd in suplist)
			{
				if (sd.Type == SupbookType.External)
				{
					toCheck = BackupExternalCounts[toCheck2];
					if(sd.SheetNamesList != null && toCheck < sd.SheetNamesList.Length)
					{
						if (PalDebugUtil.DebugEnabled())
						{
							PalDebugUtil.Debug(PalFormatter.IntToStr(sd.SheetNamesList.Length - toCheck) + " extra SheetNames were created in calculation for " +  sd.URL + ", remove it.");
						}
						string[] temp = new string[toCheck];
						Array.Copy(sd.SheetNamesList, 0, temp, 0, toCheck);
						sd.SheetNamesList = temp;
					}
				}
				toCheck2++;
			}
			// After the loop the index points at the last snapshot slot, which holds the
			// extern-sheet count.
			toCheck = BackupExternalCounts[toCheck2];
			if(toCheck < Worksheets.ExternSheets.Count)
			{
				if (PalDebugUtil.DebugEnabled())
				{
					PalDebugUtil.Debug(PalFormatter.IntToStr(Worksheets.ExternSheets.Count - toCheck) + " extra ExternSheets were created in calculation, remove it.");
				}
				bool ptoRemove = ParseRelInfo != null;
				ExternalSheetCollection es = Worksheets.ExternSheets;
				// Each removed extern sheet is reported to ParseRelInfo before removal, highest
				// index first.
				for (int i = es.Count - 1; i >= toCheck; i--)
				{
					if (ptoRemove)
					{
						ParseRelInfo.OnRemove(es[i]);
					}
					es.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// In CalcSingle mode the cache is created on first access; in other modes the constructor
		/// creates it when options are given.
		/// </summary>
		internal CircularArray AreaWrapperCache
		{
			get
			{
				if (mInitWhenNeeded && mAreaWrapperCache == null)
				{
					mAreaWrapperCache = new CircularArray(CalcOptions.AreaCacheSize);
				}
				return mAreaWrapperCache;
			}
		}

		internal CircularArray AreaCriteriaCache
		{
			get
			{
				if(mAreaCriteriaCache == null)
				{
					// Capacity is a quarter of the area cache size but never below 20; an
					// AreaCacheSize of 200 gives 50, and 40 gives 20.
					mAreaCriteriaCache = new CircularArray(Math.Max(20, CalcOptions.AreaCacheSize >> 2));
				}
				return mAreaCriteriaCache;
			}
		}

		/// <summary>
		/// A hit moves the key to the most recent end of the key ring, so keys that are read often
		/// stay longer before eviction.
		/// </summary>
		internal IRangeDataWrapperFormulaNode GetCachedCriteriaData(string key)
		{
			if(mCriteriaDataCache == null)
			{
				return null;
			}
			object v = mCriteriaDataCache[key];
			if(v == null)
			{
				return null;
			}

			mCriteriaDataKeys.MoveToLast(key);
			return (IRangeDataWrapperFormulaNode)v;
		}

		/// <summary>
		/// The key ring holds 50 keys; when adding a key pushes out the oldest one, that key's
		/// wrapper is removed from the hashtable too. Hashtable.Add throws if the key is already
		/// present.
		/// </summary>
		internal void CacheCriteriaData(string key, IRangeDataWrapperFormulaNode wrapper)
		{
			if(mCriteriaDataCache == null)
			{
				mCriteriaDataCache = new Hashtable(60);
				mCriteriaDataKeys = new CircularArray(50);
				mCriteriaDataCache.Add(key, wrapper);
				mCriteriaDataKeys.Add(key);
			}
			else
			{
				object toRemove = mCriteriaDataKeys.Add(key);
				if (toRemove != null)
				{
					mCriteriaDataCache.Remove(toRemove);
				}
				mCriteriaDataCache.Add(key, wrapper);
			}
		}

		/// <summary>
		/// Replaces the wrapper for an existing key without changing its place in the eviction
		/// order; the cache must already have been created by CacheCriteriaData.
		/// </summary>
		internal void UpdateCriteriaData(string key, IRangeDataWrapperFormulaNode wrapper)
		{
			mCriteriaDataCache[key] = wrapper;
		}

		/// <summary>
		/// Returns null for the totals row and for rows above the first data row; otherwise the
		/// value comes from a wrapper over the whole data part of the column, built once per table
		/// and column.
		/// </summary>
		public IFormulaCalcNode GetCachedListObjectItem(FormulaCalcRelInfo relInfo, ListObject listObject, int row, int col, ExternalSheet es)
		{
			if(row == listObject.EndRow && listObject.ShowTotals)
			{
				return null;
			}
			// With StartRow 4 and a header row shown, data starts at row 5; if totals are shown
			// and EndRow is 20, data ends at row 19, and a request for row 7 reads offset 2 in the
			// column wrapper.
			int headRow = listObject.ShowHeaderRow ? listObject.StartRow + 1 : listObject.StartRow;
			if(row < headRow)
			{
				return null;
			}

			IRangeDataWrapperFormulaNode [] columns;
			if(mListObjectCacheData != null)
			{
				if(mListObjectCacheData.ColumnDataCache != null)
				{
					columns = (IRangeDataWrapperFormulaNode[])mListObjectCacheData.ColumnDataCache[listObject.Id];
					if(columns != null)
					{
						// The column slot is indexed by offset from StartColumn, so the column
						// must lie inside the table.
						if(columns[col - listObject.StartColumn] != null)
						{
							return columns[col - listObject.StartColumn].GetValue(row - headRow, 0);
						}
					}
					else
					{
						columns = new IRangeDataWrapperFormulaNode[listObject.EndColumn - listObject.StartColumn + 1];
						mListObjectCacheData.ColumnDataCache.Add(listObject.Id, columns);
					}
				}
				else
				{
					mListObjectCacheData.ColumnDataCache = new Hashtable();
					columns = new IRangeDataWrapperFormulaNode[listObject.EndColumn - listObject.StartColumn + 1];
					mListObjectCacheData.ColumnDataCache.Add(listObject.Id, columns);
				}
			}
			else
			{
				mListObjectCacheData = new ListObjectCacheData();
				mListObjectCacheData.ColumnDataCache = new Hashtable();
				columns = new IRangeDataWrapperFormulaNode[listObject.EndColumn - listObject.StartColumn + 1];
				mListObjectCacheData.ColumnDataCache.Add(listObject.Id, columns);
			}

			int endRow = listObject.ShowTotals ? listObject.EndRow - 1 : listObject.EndRow;
			IRangeDataWrapperFormulaNode wrapper = CachedAreaWrapper.GetCachedAreaWrapper(
				relInfo, this.InternalSupbook, es.FirstSheet, CellArea.CreateCellArea(headRow, 
				col, endRow, col), 
				RangeReference.CreateInstance(es, headRow, col, endRow, col),
				true);
			columns[col - listObject.StartColumn] = wrapper;
			return wrapper.GetValue(row - headRow, 0);
		}

		public object GetCachedLookupValue(string key)
		{
			return null;
		}

		public void CacheLookupValue(string key, object val)
		{
		}
		
		internal void ClearSheetCache(int sheetIndex)
		{
			// Sets CheckRemovable on all results of other sheets, then walks a copy of the keys,
			// because a Hashtable cannot be changed while it is being enumerated.
			if(AreaFormulaResults != null && AreaFormulaResults.Count > 0)
			{
				long [] keys = new long[AreaFormulaResults.Count];
				int kcounter = 0;
				foreach (long kl in AreaFormulaResults.Keys)
				{
					keys[kcounter ++] = kl;
					if(Cell.GetSheetFromKey(kl) != sheetIndex)
					{
						((CachedAreaFormulaResult)AreaFormulaResults[kl]).CheckRemovable = true;
					}
				}

				kcounter = 0;
				while(kcounter < keys.Length)
				{
					long kl = keys[kcounter];
					int sindex = Cell.GetSheetFromKey(kl);
					// Results of the changed sheet are always dropped; results of other sheets are
					// dropped if already marked Removable, or if CheckRemove finds none of the
					// cells it matches inside their area.
					if(sindex == sheetIndex)
					{
						AreaFormulaResults.Remove(kl);
					}
					else
					{
						CachedAreaFormulaResult result = (CachedAreaFormulaResult) AreaFormulaResults[kl];
						if (result.Removable)
						{
							AreaFormulaResults.Remove(kl);
						}
						else if (result.CheckRemovable)
						{
							if (CheckRemove(result, sindex))
							{
								result.Removable = true;
								AreaFormulaResults.Remove(kl);
							}
							else
							{
								result.CheckRemovable = false;
							}
						}
					}
					kcounter ++;
				}
			}
			// Table column wrappers are dropped for every sheet, not just the changed one.
			if(mListObjectCacheData != null)
			{
				mListObjectCacheData.Clear();
			}
		}

		/// <summary>
		/// Visits the result's area on the given sheet with a flag matcher whose first two flags
		/// are set; a null result, meaning no matching cell was found, makes the result removable.
		/// </summary>
		private bool CheckRemove(CachedAreaFormulaResult result, int otherSheet)
		{
			BoolArray ba = BoolArray.CreateBoolArray(5);
			ba[0] = true;
			ba[1] = true;

			return this.Worksheets[otherSheet].Cells.VisitCellByRow(result.Area, result.Area.StartRow,
                result.Area.StartColumn, new CellVisitorMatchCalcFlag(ba), false, true) == null;
		}

		/// <summary>
		/// The first result creates the table; later results with the same key overwrite the old
		/// one.
		/// </summary>
		internal void AddCachedFormulaResult(object key, CachedAreaFormulaResult result)
		{
			if(AreaFormulaResults == null)
			{
				AreaFormulaResults = new Hashtable();
				AreaFormulaResults.Add(key, result);
			}
			else
			{
				AreaFormulaResults[key] = result;
			}
		}

		internal void UpdateCachedFormulaResult(object key, CachedAreaFormulaResult result)
		{
			AreaFormulaResults[key] = result;
		}

		/// <summary>
		/// Uses Hashtable.Add, so adding a second result for the same sheet, row and column throws.
		/// </summary>
		internal void AddCachedFormulaResult(int sheetIndex, int row, int column, CachedAreaFormulaResult result)
		{
			if(AreaFormulaResults == null)
			{
				AreaFormulaResults = new Hashtable();
			}
			AreaFormulaResults.Add(Cell.ToKey(sheetIndex, row, column), result);
		}

		internal CachedAreaFormulaResult GetAreaFormulaResult(int sheetIndex, int row, int column)
		{
			if(AreaFormulaResults == null)
			{
				return null;
			}
			return (CachedAreaFormulaResult)AreaFormulaResults[Cell.ToKey(sheetIndex, row, column)];
		}

		internal CachedAreaFormulaResult GetAreaFormulaResult(object key)
		{
			if(AreaFormulaResults == null)
			{
				return null;
			}
			return (CachedAreaFormulaResult)AreaFormulaResults[key];
		}

		internal void RemoveAreaFormulaResult(object key)
		{
			if(AreaFormulaResults == null)
			{
				return;
			}
			AreaFormulaResults.Remove(key);
		}

		//////////////////////////////////////////////////////////

		internal int ExpandStack()
		{
			StackNextStop += StepOfStackBreak;
			if (StackNextStop > CellStack.Length)
			{
				long[] temp = new long[CellStack.Length + StepOfStackBreak];
				Array.Copy(CellStack, 0, temp, 0, CellStackSize);
				CellStack = temp;
			}
			mTableFormulaStackPos = -1;
			// Walks the name stack from the top and clears InCalc on names pushed at a cell depth
			// of at least StackCalcRemainder; it returns the index of the first deeper name, or -1
			// if there is none, and leaves NameStackSize unchanged.
			if (NameStackSize > 0)
			{
				for (int i = NameStackSize - 1; i > -1; i--)
				{
					if (NameToCellStackSize[i] < StackCalcRemainder)
					{
						return i;
					}
					NameStack[i].InCalc = false;
				}
			}
			return -1;
		}

		internal void ResetNextStop()
		{
			StackNextStop = StepOfStackBreak;
		}

		/// <summary>
		/// Slots left before the next overflow, capped at one step; with step 200, limit 400 and
		/// position 350 it returns 50.
		/// </summary>
		internal int GetStackRemainder(int pos)
		{
            return Math.Min(StepOfStackBreak, StackNextStop - pos);
		}

		/// <summary>
		/// Moves the overflow limit to the given distance above the current depth, growing the
		/// array by one step if the limit now exceeds its length.
		/// </summary>
		internal void SetStackRemainder(int remainder)
		{
			StackNextStop = CellStackSize + remainder;
			if (StackNextStop > CellStack.Length)
			{
				long[] temp = new long[CellStack.Length + StepOfStackBreak];
				Array.Copy(CellStack, 0, temp, 0, CellStackSize);
				CellStack = temp;
			}
		}

		/// <summary>
		/// In CalcSingle mode the first push creates the stack array; that branch does not check
		/// the overflow limit.
		/// </summary>
		internal void PushStack(long key)
		{
			if(mInitWhenNeeded && CellStackSize < 0)
			{
				CellStack = new long[StepOfStackBreak << 1];
				CellStack[0] = key;
				CellStackSize = 1;
				if (CalcOptions.DebugOptions.InTrace)
				{
					if (CalcOptions.DebugOptions.StartTraceStackSize < 0)
					{
						CalcOptions.DebugOptions.StartTraceStackSize = 1;
					}
					CalcOptions.DebugOptions.TraceInfoHeader.Append('|');
				}
			}
			else
			{
				CellStack[CellStackSize] = key;
				CellStackSize ++;
				if (CalcOptions.DebugOptions.InTrace)
				{
					// The trace header shows one '|' per level above StartTraceStackSize; with a
					// start of 3 and depth 7 it holds 4 bars.
					int ssizePlus = CalcOptions.DebugOptions.StartTraceStackSize;
					if (ssizePlus < 0)
					{
						CalcOptions.DebugOptions.StartTraceStackSize = CellStackSize;
						ssizePlus = 0;
					}
					else if (ssizePlus > CellStackSize)
					{
						PalDebugUtil.Debug("Invalid StartTraceStackSize(" + PalFormatter.IntToStr(ssizePlus) + ") which is greater than CellStackSize(" + PalFormatter.IntToStr(CellStackSize) + ")");
						ssizePlus = 0;
					}
					else
					{
						ssizePlus = CellStackSize - ssizePlus;
					}
					StringBuilder sb = CalcOptions.DebugOptions.TraceInfoHeader;
					int csize = sb.Length;

					// At more than 50 levels the header becomes 50 bars, "..." and the depth
					// number; a header already in that form has its old number cut back to the
					// last '.' before the new depth is appended.
					if (ssizePlus < 51)
					{
						if (csize < ssizePlus)
						{
							sb.Append('|', ssizePlus - csize);
						}
						else if (csize > ssizePlus)
						{
							sb.Length = ssizePlus;
						}
					}
					else
					{
						if (csize < 50)
						{
							sb.Append('|', 50 - csize);
							sb.Append("...");
							sb.Append(PalFormatter.IntToStr(CellStackSize));
						}
						else
						{
							csize --;
							if (sb[csize] == '|')
							{
								sb.Append("...");
							}
							else 
							{
								while(true)
								{
									csize --;
									if (sb[csize] == '.')
									{
										sb.Length = csize + 1;
										break;
									}
								}
							}
							sb.Append(PalFormatter.IntToStr(CellStackSize));
						}
					}
				}
				// The overflow check comes after the key is stored, so the key that reaches the
				// limit stays on the stack when the exception is thrown.
				if (CellStackSize == StackNextStop)
				{
					throw new CalculationStackOverflowException();
				}
			}
		}

		/// <summary>
		/// Marks cells volatile from the top of the stack downward and stops at the first cell that
		/// is already volatile.
		/// </summary>
		internal void UpdateVolatile()
		{
			for (int i = CellStackSize - 1; i > -1; i--)
			{
				long key = CellStack[i];
                FormulaCell fc = Worksheets[FormulaCell.GetSheetFromKey(key)].Cells.FormulaPool[FormulaCell.GetIndexFromKey(key)];
				if (fc.IsVolatile)
				{
					break;
				}
				fc.IsVolatile = true;
			}
		}

		/// <summary>
		/// Before removing the top cell, releases every name pushed while this cell or a deeper one
		/// was on top; with names recorded at depths [2, 5, 5] and depth 5, the two names at 5 lose
		/// InCalc and one name stays.
		/// </summary>
		internal void PopStack()
		{
			if (NameStackSize > 0 && NameToCellStackSize[NameStackSize - 1] >= CellStackSize)
			{
				NameStack[NameStackSize - 1].InCalc = false;
				NameStackSize -= 2;
				for (; NameStackSize > -1; NameStackSize--)
				{
					if (NameToCellStackSize[NameStackSize] < CellStackSize)
					{
						break;
					}
					NameStack[NameStackSize].InCalc = false;
				}
				// The loop stops one below the last name kept, or at -1 if all were released, so
				// the increment turns it back into a count.
				NameStackSize ++;
			}
			CellStackSize --;
			if (CalcOptions.DebugOptions.InTrace)
			{
				StringBuilder sb = CalcOptions.DebugOptions.TraceInfoHeader;
				// The header keeps one bar per remaining level relative to the trace start, never
				// going below zero length.
				int lenPlus = CellStackSize - CalcOptions.DebugOptions.StartTraceStackSize + 1;
				if (lenPlus < 51 && sb.Length > lenPlus)
				{
					sb.Length = lenPlus < 0 ? 0 : lenPlus;
				}
			}
			// While variable cells are set, the table formula instance keeps its own stack in step
			// with this one.
			if(HasVariableCells)
			{
				this.TableFormulaCache.TableFormulaInstance.PopStack();
			}
		}

		/// <summary>
		/// Does the same name release as PopStack and returns the removed key, but it does not pop
		/// the table formula stack and its header length is one shorter and not clamped at zero.
		/// </summary>
		internal long PopStackForCalc()
		{
			if (NameStackSize > 0 && NameToCellStackSize[NameStackSize - 1] >= CellStackSize)
			{
				NameStack[NameStackSize - 1].InCalc = false;
				NameStackSize -= 2;
				for (; NameStackSize > -1; NameStackSize--)
				{
					if (NameToCellStackSize[NameStackSize] < CellStackSize)
					{
						break;
					}
					NameStack[NameStackSize].InCalc = false;
				}
				NameStackSize ++;
			}
			CellStackSize --;
			if (CalcOptions.DebugOptions.InTrace)
			{
				StringBuilder sb = CalcOptions.DebugOptions.TraceInfoHeader;
				int lenPlus = CellStackSize - CalcOptions.DebugOptions.StartTraceStackSize;
				if (lenPlus < 51 && sb.Length > lenPlus)
				{
					sb.Length = lenPlus;
				}
			}
			return CellStack[CellStackSize];
		}

		/// <summary>
		/// Full arrays double in size; the cell depth at push time is stored so PopStack and
		/// ExpandStack know which names to release.
		/// </summary>
		internal void PushNameStack(NameCommonInfo props)
		{
			if(mInitWhenNeeded && NameStack == null)
			{
				NameStack = new NameCommonInfo[8];
				NameToCellStackSize = new int[NameStack.Length];
			}
			else if (NameStackSize == NameStack.Length)
			{
				NameCommonInfo[] temp = new NameCommonInfo[NameStack.Length << 1];
				Array.Copy(NameStack, 0, temp, 0, NameStack.Length);
				NameStack = temp;
				int[] itemp = new int[temp.Length];
				Array.Copy(NameToCellStackSize, 0, itemp, 0, NameToCellStackSize.Length);
				NameToCellStackSize = itemp; 
			}
			props.InCalc = true;
			NameStack[NameStackSize] = props;
			NameToCellStackSize[NameStackSize] = CellStackSize;
			NameStackSize ++;
		}

		/// <summary>
		/// Releases only the top name, without checking the depth it was pushed at.
		/// </summary>
		internal NameCommonInfo PopNameStack()
		{
			NameCommonInfo nameProps = NameStack[--NameStackSize];
			nameProps.InCalc = false;
			return nameProps;
		}
		/// <summary>
		/// Clear no circular element in the stack.
		/// </summary>
		internal void CleanUpStack()
		{
			// Compacts in place and keeps order; flags [NONE, REFER, NONE] for keys a, b, c leave
			// a and c with size 2.
			int pos = 0;
			for (int i = 0; i < CellStackSize; i++)
			{
				long key = CellStack[i];
				FormulaCell fc = Worksheets[FormulaCell.GetSheetFromKey(key)].Cells.FormulaPool[FormulaCell.GetIndexFromKey(key)];
				if (fc.CalculationFlag == CIRCULAR_FLAG_REFER)
				{
					continue;
				}
				else
				{
					if (pos != i)
					{
						CellStack[pos] = key;
					}
					pos ++;
				}
			}
			CellStackSize = pos;
		}

		/// <summary>
		/// Unwinds the stack to the given depth, setting each popped cell's flag back to NONE, and
		/// restores the saved overflow limit.
		/// </summary>
		internal void BackToStack(int stackSize, int nextStop)
		{
			while (CellStackSize > stackSize)
			{
				CellStackSize --;
				long key = CellStack[CellStackSize];
				Worksheets[FormulaCell.GetSheetFromKey(key)].Cells.FormulaPool[FormulaCell.GetIndexFromKey(key)].CalculationFlag = CIRCULAR_FLAG_NONE;
			}
			StackNextStop = nextStop;
		}

        /// <summary>
        /// Writes the cells of the formula keys in [startPos, endPos) as names joined by sep, with
        /// a bracketed sheet name or index whenever the sheet changes, for example "[Sheet1!]A1,
        /// B2, [Sheet2!]C3"; startPos must be below endPos because the first key is read
        /// unconditionally.
        /// </summary>
        internal static void BuildFormulasInfo(long [] fmls, int startPos, int endPos, StringBuilder sb, string sep, string lineHeader, int limitFirstLine, int limitNewLine, WorksheetCollection wss, bool useSheetName)
		{
			int lineLen = sb.Length;
			
			long key = fmls[startPos];
			int sheetIdx = FormulaCell.GetSheetFromKey(key);
			sb.Append('[');
			Worksheet ws = wss[sheetIdx];
			if (useSheetName)
			{
				sb.Append(ws.Name);
				sb.Append('!');
			}
			else
			{
				sb.Append(PalFormatter.IntToStr(sheetIdx));
			}
			sb.Append(']');

			FormulaCell fc = ws.Cells.FormulaPool[FormulaCell.GetIndexFromKey(key)];
			CellsHelper.CellIndexToName(sb, fc.CellRow, fc.CellColumn);
			startPos ++;

			while(startPos < endPos)
			{
				sb.Append(sep);
				int len = sb.Length;
				key = fmls[startPos];
				int newSheetIndex = FormulaCell.GetSheetFromKey(key);
				if (newSheetIndex != sheetIdx)
				{
					sheetIdx = newSheetIndex;
					ws = wss[newSheetIndex];
					sb.Append('[');
					if (useSheetName)
					{
						sb.Append(ws.Name);
						sb.Append('!');
					}
					else
					{
						sb.Append(PalFormatter.IntToStr(sheetIdx));
					}
					sb.Append(']');
				}
				fc = ws.Cells.FormulaPool[FormulaCell.GetIndexFromKey(key)];
				CellsHelper.CellIndexToName(sb, fc.CellRow, fc.CellColumn);

				// Wrapping uses the first-line limit until one line reaches it, then the new-line
				// limit; when the text since the line start reaches the limit, a newline and
				// lineHeader are inserted before the item just written. With both limits at zero
				// or below nothing is wrapped.
				if (limitFirstLine > 0)
				{
					if (sb.Length - lineLen >= limitFirstLine)
					{
						limitFirstLine = -1;
					}
					else
					{
						startPos ++;
						continue;
					}
				}
				else if (limitNewLine > 0)
				{
					if (sb.Length - lineLen >= limitNewLine)
					{
					}
					else
					{
						startPos ++;
						continue;
					}
				}
				else
				{
					startPos ++;
					continue;
				}
				sb.Insert(len, '\n' + lineHeader);
				lineLen = len;
				startPos ++;
			}
		}

		/// <summary>
		/// Like BuildFormulasInfo, but the keys are cell keys holding sheet, row and column
		/// directly, and sheet names are written only when a collection is given, otherwise sheet
		/// indices.
		/// </summary>
		internal static void BuildCellsInfo(long [] cells, int startPos, int endPos, StringBuilder sb, string sep, string lineHeader, int limitFirstLine, int limitNewLine, WorksheetCollection wss)
		{
			int lineLen = sb.Length;
			
			long key = cells[startPos];
			int sheetIdx = Cell.GetSheetFromKey(key);
			sb.Append('[');
			bool putSheetName = wss != null;
			if (putSheetName)
			{
				sb.Append(wss[sheetIdx].Name);
				sb.Append('!');
			}
			else
			{
				sb.Append(PalFormatter.IntToStr(sheetIdx));
			}
			sb.Append(']');
			
			CellsHelper.CellIndexToName(sb, Cell.GetRowFromKey(key), Cell.GetColumnFromKey(key));
			startPos ++;

			while(startPos < endPos)
			{
				sb.Append(sep);
				int len = sb.Length;
				key = cells[startPos];
				int newSheetIdx = Cell.GetSheetFromKey(key);
				if (newSheetIdx != sheetIdx)
				{
					sheetIdx = newSheetIdx;
					sb.Append('[');
					if (putSheetName)
					{
						sb.Append(wss[sheetIdx].Name);
						sb.Append('!');
					}
					else
					{
						sb.Append(PalFormatter.IntToStr(sheetIdx));
					}
					sb.Append(']');
				}
				CellsHelper.CellIndexToName(sb, Cell.GetRowFromKey(key), Cell.GetColumnFromKey(key));

				if (limitFirstLine > 0)
				{
					if (sb.Length - lineLen >= limitFirstLine)
					{
						limitFirstLine = -1;
					}
					else
					{
						startPos ++;
						continue;
					}
				}
				else if (limitNewLine > 0)
				{
					if (sb.Length - lineLen >= limitNewLine)
					{
					}
					else
					{
						startPos ++;
						continue;
					}
				}
				else
				{
					startPos ++;
					continue;
				}
				sb.Insert(len, "\n" + lineHeader);
				lineLen = len;
				startPos ++;
			}
		}

		/// <summary>
		/// Throws when fcKeyHeader occurs below stackSize, scanning whichever side is shorter; with
		/// stackSize 3 and depth 10 it scans slots 0 to 2, and with stackSize 6 it scans slots 6 to
		/// 9 and throws if the key is not found there.
		/// </summary>
		internal void CircularToDenotation(int stackSize, long fcKeyHeader)
		{
			if(stackSize << 1 < CellStackSize)
			{
				for (int i = stackSize - 1; i > -1; i--)
				{
					if (CellStack[i] == fcKeyHeader)
					{
						throw new CalculationDenotationException(CIRCULAR_FLAG_CIRCULAR, fcKeyHeader);
					}
				}
			}
			else
			{
				bool findIt = true;
				for (int i = stackSize; i < CellStackSize; i++)
				{
					if (CellStack[i] == fcKeyHeader)
					{
						findIt = false;
						break;
					}
				}
				if (findIt)
				{
					throw new CalculationDenotationException(CIRCULAR_FLAG_CIRCULAR, fcKeyHeader);
				}
			}
		}

		/// <summary>
		/// Same test as CircularToDenotation, with the position where the current area-formula
		/// visit started as the boundary.
		/// </summary>
		internal void CheckAreaFormulaCircular(long fcKey)
		{
			if(AreaFormulaVisitStackPos << 1 < CellStackSize)
			{
				for (int i = AreaFormulaVisitStackPos - 1; i > -1; i--)
				{
					if (CellStack[i] == fcKey)
					{
						throw new CalculationDenotationException(CIRCULAR_FLAG_CIRCULAR, fcKey);
					}
				}
			}
			else
			{
				bool findIt = true;
				for (int i = AreaFormulaVisitStackPos; i < CellStackSize; i++)
				{
					if (CellStack[i] == fcKey)
					{
						findIt = false;
						break;
					}
				}
				if (findIt)
				{
					throw new CalculationDenotationException(CIRCULAR_FLAG_CIRCULAR, fcKey);
				}
			}
		}
		 
		internal void OnCircular(FormulaCell fc, int ownerSheetIndex, FormulaCalcRelInfo relInfo)
		{
			// Keys are built from the owner sheet and the pool index, matching the keys pushed on
			// the cell stack.
			long fcKey = FormulaCell.ToKey(ownerSheetIndex, fc.Index);

			if (AreaFormulaVisitStackPos > -1)
			{
				CheckAreaFormulaCircular(fcKey);
			}

			// The search runs from the top, so pos is the highest slot holding this cell, where
			// the cycle starts.
			int pos = CellStackSize - 1;
			for (; pos > -1; pos--)
			{
				if (CellStack[pos] == fcKey)
				{
					break;
				}
			}

			// A cell flagged as in calculation but absent from the stack is only flagged REFER, so
			// CleanUpStack will later drop it.
			if (pos < 0)
			{
				if (PalDebugUtil.DebugEnabled())
				{
					StringBuilder sb = new StringBuilder();
					sb.Append(Worksheets[ownerSheetIndex].Name);
					sb.Append('!');
					CellsHelper.CellIndexToName(sb, fc.CellRow, fc.CellColumn);
					sb.Append(": Flag is InCalculating but it is not in current stack.");
					PalDebugUtil.Debug(sb.ToString());
				}
				fc.CalculationFlag = CIRCULAR_FLAG_REFER;
				return;
			}

			// Inside a table formula the cycle is passed on only when it starts below the table
			// formula's stack position, and is not recorded here either way.
			if(TableFormulaStack > -1)
			{
				if (pos < TableFormulaStack)
				{
					TableFormulaCache.TableFormulaInstance.OnCircular(pos);
				}
				return;
			}

			if(relInfo.InCriteriaCaching)
			{
				throw new CalculationCircularException(ownerSheetIndex, fc, null);
			}

			if(PalDebugUtil.DebugEnabled())
			{
				StringBuilder sb = new StringBuilder(128);
				sb.Append("Circular reference: ");
				sb.Append(Worksheets[ownerSheetIndex].Name);
				sb.Append('!');
				CellsHelper.CellIndexToName(sb, fc.CellRow, fc.CellColumn);
				int lastSheetIndex = ownerSheetIndex;
				for (int i = pos + 1; i < CellStackSize; i++)
				{
					sb.Append("->");
					fcKey = CellStack[i];
					int sheetIndex = FormulaCell.GetSheetFromKey(fcKey);
					if (sheetIndex != lastSheetIndex)
					{
						lastSheetIndex = sheetIndex;
						sb.Append(Worksheets[sheetIndex].Name);
						sb.Append('!');
					}
					FormulaCell cfc = Worksheets[sheetIndex].Cells.FormulaPool[FormulaCell.GetIndexFromKey(fcKey)];
					CellsHelper.CellIndexToName(sb, cfc.CellRow, cfc.CellColumn);
				}
				PalDebugUtil.Debug(sb.ToString());
			}
			
			// A calculation monitor that returns false for the cells from the cycle start to the
			// top stops them from being recorded as circular.
			if (CalcOptions.InnerCalculationMonitor != null
				&& !CalcOptions.InnerCalculationMonitor.OnCircular(new WrappedIEnumerator(new SingleCircleEnumerator(relInfo, pos))))
				
			{
				return;
			}
			
			if (CircularCellCount == 0)
			{
				CircularAreas = new CellAreaCollection[Worksheets.Count];
			}
			
			// Every cell on the stack is recorded, not only those from the cycle start; cells with
			// no value yet get an RK value, and cells already circular are skipped so counts are
			// not doubled.
			for (pos = 0; pos < CellStackSize; pos ++)
			{
				fcKey = CellStack[pos];
				int sheetIndex = FormulaCell.GetSheetFromKey(fcKey);
				FormulaCell fmCell = Worksheets[sheetIndex].Cells.FormulaPool[FormulaCell.GetIndexFromKey(fcKey)];
				if(fmCell.RawType == RawCellValueType.Null)
				{
					fmCell.RawType = RawCellValueType.RK;
					fmCell.Value = 2;
				}
				if(fmCell.InCircular)
				{
					continue;
				}
                fmCell.CalculationFlag = 4;
				if (CalcOptions.DebugOptions.IsTraceCircular)
				{
					CalcOptions.DebugOptions.Log("AddCircular(Direct): " + Worksheets[sheetIndex].Name + "!" + CellsHelper.CellIndexToName(fmCell.CellRow, fmCell.CellColumn));
				}

				CircularCellCount ++;
				if(CircularAreas[sheetIndex] == null)
				{
					CircularAreas[sheetIndex] = new AreaCollectionMergeAndConcat(16);
				}
				CircularAreas[sheetIndex].Add(fmCell.CellRow, fmCell.CellColumn, fmCell.CellRow, fmCell.CellColumn);
			}
		}

		/// <summary>
		/// Records a cell found circular indirectly, through a dependency, into the same per-sheet
		/// areas and count as OnCircular.
		/// </summary>
		internal void AddCircular(int sheetIndex, FormulaCell added, int parentSheetIndex, FormulaCell fcParent)
		{
			if(added.InCircular)
			{
				return;
			}

            added.CalculationFlag = 4;
			if (CalcOptions.DebugOptions.IsTraceCircular)
			{
				CalcOptions.DebugOptions.Log("AddCircular(Indirect): " + Worksheets[sheetIndex].Name + "!" + CellsHelper.CellIndexToName(added.CellRow, added.CellColumn));
			}

			if (CircularCellCount == 0)
			{
				PalDebugUtil.Debug("Something was wrong for circular data");
				CircularAreas = new CellAreaCollection[Worksheets.Count];
			}
			CircularCellCount ++;
			if(CircularAreas[sheetIndex] == null)
			{
				CircularAreas[sheetIndex] = new AreaCollectionMergeAndConcat(16);
			}
			CircularAreas[sheetIndex].Add(added.CellRow, added.CellColumn, added.CellRow, added.CellColumn);
		}

		/// <summary>
		/// True only when some circular cell exists, the sheet has recorded areas, and one of them
		/// intersects the given area.
		/// </summary>
		internal bool ContinasCircular(int sheetIndex, CellArea ca)
		{
			return CircularCellCount > 0
				&& CircularAreas[sheetIndex] != null
				&& CircularAreas[sheetIndex].GatherIntersection(ca, null) > -1;
		}

		/// <summary>
		/// Recalculates the circular cells of each sheet up to IterCount times; a pass in which no
		/// cell changes by more than MaxChange ends the loop, so with 100 iterations and
		/// convergence on the third pass the loop exits at j = 98.
		/// </summary>
		internal void CalculateCircularFormulas(FormulaCalcRelInfo relInfo)
		{
			// Circular Reference check.
			if (CircularCellCount < 1 || !IterCircular)
			{
				return;
			}
			InCircular = true;
			ICalculationValidator validator = new CalculationValidatorPrecision(this.Workbook.Settings.InnerFormulaSettings.MaxChange);
			bool debug = CalcOptions.DebugOptions.IsTraceCircular;
			bool isTraceBase = CalcOptions.DebugOptions.TraceBase != null;
			bool allTraced = false;
			bool trace = false;
			for (int j = IterCount; j > 0; j--)
			{
				if (debug)
				{
					CalcOptions.DebugOptions.Log("Iteration-" + PalFormatter.IntToStr(IterCount - j));
				}
				bool match = true;
				for (int i = 0; i < Worksheets.Count; i++)
				{
					FormulaPool fPool = Worksheets[i].Cells.FormulaPool;
					if (fPool.Count < 1)
					{
						continue;
					}
					string formatStart = debug ? "    [I" + PalFormatter.IntToStr(IterCount - j) + "-S" + PalFormatter.IntToStr(i) + "]" : null;
					FormulaCell [] fms = fPool.GatherCircular();
					if (fms == null)
					{
						if (debug)
						{
							CalcOptions.DebugOptions.Log(formatStart.Substring(2) + fPool.Sheet.Name + ": no cell in circular");
						}
						continue;
					}
					else
					{
						if (debug)
						{
							CalcOptions.DebugOptions.Log(formatStart.Substring(2) + fPool.Sheet.Name + ": cells count in circular is " + PalFormatter.IntToStr(fms.Length));
						}
						relInfo.ResetSheet(i);
						int cc = 0;
						foreach (FormulaCell fc in fms)
						{
							relInfo.IsRoot = true;
							if (isTraceBase)
							{
								trace = CalcOptions.DebugOptions.InTrace;
								if (!trace && CalcOptions.DebugOptions.ToTraceSpec && relInfo.TraceCurrent)
								{
									trace = true;
									allTraced = true;
								}
							}
							// Once one cell in a pass has failed the MaxChange check, the rest of
							// that pass is recalculated without comparing values, unless debug or
							// trace output needs the comparison.
							if (match || debug || trace)
							{
								RawCellValueType formerValue = fc.RawType;
								object forrerResult = fc.Value;
								fc.Calculate(relInfo);
								if (validator.Fail(formerValue, forrerResult, fc.RawType, fc.Value))
								{
									match = false;
									if (debug)
									{
										if (cc % 30 == 0 && cc > 0)
										{
											CalcOptions.DebugOptions.Log(formatStart + PalFormatter.IntToStr(cc));
										}
										cc ++;
										StringBuilder sb = new StringBuilder(64);
										sb.Append("    ");
										CellsHelper.CellIndexToName(sb, fc.CellRow, fc.CellColumn);
										sb.Append(": ");
										sb.Append(CellData.GetExportString(formerValue, forrerResult, false, this.Workbook.m_settings));
										sb.Append("->");
										sb.Append(CellData.GetExportString(fc.RawType, fc.Value, false, this.Workbook.m_settings));
										CalcOptions.DebugOptions.Log(sb.ToString());
									}
								}
								else if (trace)
								{
									StringBuilder sb = relInfo.BuildCalcTraceHeader(fc);
									sb.Append("(In circular within MaxChange)");
									fc.TraceToBase(relInfo, sb);
									// When the trace was started here for one specific cell, it is
									// stopped once that cell has been written out.
									if (allTraced)
									{
										CalcOptions.DebugOptions.InTrace = false;
										CalcOptions.DebugOptions.EndTrace();
										isTraceBase = false;
									}
								}
							}
							else
							{
								fc.Calculate(relInfo);
							}
						}
					}
				}
				if (match)
				{
					if (debug)
					{
						CalcOptions.DebugOptions.Log("Iteration finished at " + PalFormatter.IntToStr(j));
					}
					break;
				}
			}
			InCircular = false;
		}

		/// <summary>
		/// Registers the cell at row and col as a leaf of the owner formula, so the owner depends
		/// on it in the chain.
		/// </summary>
		internal void AddChain(FormulaCalcRelInfo relInfo, int sheetIndex, int row, int col)
		{
			int[] Header;
			if (mInitWhenNeeded)
			{
				// In CalcSingle mode the header table is sized on first use by the last sheet with
				// formulas, and each sheet's headers are gathered when first needed.
				if (ArrayHeaders == null)
				{
					for (int i = Worksheets.Count - 1; i > -1; i--)
					{
						if (Worksheets[i].Cells.FormulaPool.Count > 0)
						{
							ArrayHeaders = new int[i + 1][];
							break;
						}
					}
					if (ArrayHeaders == null)
					{
						ArrayHeaders = new int[0][];
					}
				}
				if (sheetIndex < ArrayHeaders.Length)
				{
					Header = ArrayHeaders[sheetIndex];
					if (Header == null)
					{
						Header = GatherArrayHeader(sheetIndex);
						if (Header == null)
						{
							Header = new int[0];
						}
						ArrayHeaders[sheetIndex] = Header;
					}
				}
				else 
				{
					Header = null;
				}
			}
			else
			{
				Header = sheetIndex < ArrayHeaders.Length ? ArrayHeaders[sheetIndex] : null;
			}
			// A cell inside a multi-cell array formula is redirected to the top-left cell of that
			// formula's range, so the chain refers to the range once.
			if(Header != null && Header.Length > 0)
			{
				FormulaCell[] fcs = Worksheets[sheetIndex].Cells.FormulaPool.Table;
				for (int i = 0; i < Header.Length; i++)
				{
					CellArea ca = ((FormulaCellRangeHeader)fcs[Header[i]]).FormulaRange;
					if(ca.Contains(row, col))
					{
						row = ca.StartRow;
						col = ca.StartColumn;
						break;
					}
				}
			}

			FormulaCell fc = (FormulaCell) relInfo.Owner;
			// A non-header cell of an array formula takes its header's row and column from its own
			// formula tokens, and the header becomes the owner of the leaf.
			if(fc.IsInArrayFormula && !fc.IsArrayFormulaHeader)
			{
				FormulaTokenVisitor visitor = relInfo.GetFormulaTokenVisitor();
				visitor.ResetFormula(fc.BinaryFormula, 0, -1);
				visitor.Jump(1);
				int hr = visitor.ReadRow();
				fc = fc.GetHeader(relInfo.Cells, hr, visitor.ReadColumn());
			}
			
			relInfo.Cells.FormulaPool.LeafPool.AddCellLeaf(fc.Index, sheetIndex, row, col);
		}

		/// <summary>
		/// Collects pool indices of array-formula headers whose range spans more than one cell,
		/// highest index first; returns null when there are no formulas or no such header.
		/// </summary>
		private int[] GatherArrayHeader(int sheetIndex)
		{
			Cells cells = Worksheets[sheetIndex].Cells;
			if(cells.FormulaPool.Count < 1)
			{
				return null;
			}
			FormulaCell[] buffer = cells.FormulaPool.Table;
			IntArrayList leaves = new IntArrayList();
            for (int i = cells.FormulaPool.CeilingIndex - 1; i > -1; i--)
			{
				FormulaCell fc = buffer[i];
				if (fc != null
					&& fc.IsArrayFormulaHeader
					&& !((FormulaCellRangeHeader)fc).FormulaRange.IsSingle)
				{
					leaves.Add(i);
				}
			}
			if(leaves.Count < 1)
			{
				return null;
			}
			return leaves.ToArray(false);
		}

		/// <summary>
		/// The first call creates the table if needed and uses Add; later calls overwrite by key.
		/// Setting HasVariableCells makes PopStack also pop the table formula stack.
		/// </summary>
		internal void PushVariableCell(long key, IFormulaCalcNode value)
		{
			if(HasVariableCells)
			{
				this.TableFormulaCache.VariableCells[key] = value;
			}
			else
			{
				if(this.TableFormulaCache.VariableCells == null)
				{
					this.TableFormulaCache.VariableCells = new Hashtable();
				}
				this.TableFormulaCache.VariableCells.Add(key, value);
				HasVariableCells = true;
			}
		}

		/// <summary>
		/// Moves the entries above the compaction point down to just after the nearest earlier slot
		/// holding key, dropping the entries between; with depth 10 and key at slot 6 the depth
		/// becomes 7 and the point becomes 6. The key must be on the stack below the point.
		/// </summary>
		internal void OnTableFormulaStackOverflow(long key)
		{
			if (mTableFormulaStackPos < 0)
			{
				mTableFormulaStackPos = CellStackSize;
			}
			int strackPos = mTableFormulaStackPos - 1;
			while (CellStack[strackPos] != key)
			{
				strackPos --;
			}

			Array.Copy(CellStack, mTableFormulaStackPos, CellStack, strackPos + 1, CellStackSize - mTableFormulaStackPos);
			CellStackSize -= mTableFormulaStackPos - strackPos - 1;
			mTableFormulaStackPos = strackPos;
		}

		//////////////////////////////////////////////////////////
		public int MaxRowIndex {
			get {
				// Zero-based limits: 65536 rows and 256 columns when Is2003, otherwise 1048576
				// rows and 16384 columns.
				return Is2003 ? 65535 : 1048575;
			}
		}

		public int MaxColumnIndex {
			get {
				return Is2003 ? 255 : 16383;
			}
		}

		/// <summary>
		/// One cache per supbook index, created on first request in CalcSingle mode with
		/// non-recursive options; the array is sized to the supbook count at the first call.
		/// </summary>
		internal FormulaRelCache GetExternalFormulaRelCache(int supbookIndex, Workbook linkedWorkbook)
		{
			if(ExternalFormulaCalc == null)
			{
				ExternalFormulaCalc = new FormulaRelCache[Worksheets.SupbookList.Count];
			}
			FormulaRelCache fc = ExternalFormulaCalc[supbookIndex];
			if (fc == null)
			{
				CalculationOptions opts = new CalculationOptions();
				opts.InnerRecursive = false;
				fc = new FormulaRelCache(linkedWorkbook, FormulaProcessType.CalcSingle, opts);
				ExternalFormulaCalc[supbookIndex] = fc;
			}
			return fc;
		}

		/// <summary>
		/// Results are memoized per sheet; a sheet counts as having hidden rows when its own
		/// autofilter or any table's autofilter has an unmatched row.
		/// </summary>
		internal bool HasAutoFilterHiddenRow(int sheetIndex)
		{
			if(AutoFilterAppliedFlags == null)
			{
				AutoFilterAppliedFlags = TriStateArray.CreateTriStateArray(Worksheets.Count << 1);
			}
			else if(AutoFilterAppliedFlags.IsDefined(sheetIndex))
			{
				return AutoFilterAppliedFlags.GetValue(sheetIndex);
			}
			Worksheet ws = Worksheets[sheetIndex];
			if (ws.HasAutofilter && ws.AutoFilter.HasUnmatchedRow())
			{
				AutoFilterAppliedFlags.SetValue(sheetIndex, true);
				return true;
			}
			
			if(ws.HasListObject)
			{
				foreach (ListObject lo in ws.m_ListObjects)
				{
					if (lo.HasAutoFilter && lo.AutoFilter.HasUnmatchedRow())					
					{
						AutoFilterAppliedFlags.SetValue(sheetIndex, true);
						return true;
					}
				}
			}
			AutoFilterAppliedFlags.SetValue(sheetIndex, false);
			return false;
		}

		/// <summary>
		/// Lookup order is this calculation's formatters, then the shared FormatterCache, and a
		/// newly built formatter is stored only in this calculation's table.
		/// </summary>
		internal ICellsFormatter GetFormatter(string custom)
		{
			ICellsFormatter fmter = null;
			if (Formatters != null)
			{
				fmter = (ICellsFormatter)Formatters[custom];
			}
			if(fmter != null)
			{
				return fmter;
			}
			if(FormatRelInfo.FormatterCache != null)
			{
				fmter = (ICellsFormatter)FormatRelInfo.FormatterCache[custom];
				if (fmter != null)
				{
					return fmter;
				}
			}
			fmter = FormatRelInfo.BuildFormatter(custom, false);
			if(Formatters == null)
			{
				Formatters = new Hashtable();
			}
			Formatters.Add(custom, fmter);
			return fmter;
		}

		internal FormattedInfo Format(string custom, TypeCode type, object value)
		{
			return GetFormatter(custom).Format(FormatRelInfo.DefaultFormatOptions, type, value);
		}
			
		internal FormattedInfo Format(string custom, object value)
		{
			return GetFormatter(custom).Format(FormatRelInfo.DefaultFormatOptions, value);
		}

		internal bool IsInternalSupbook(int supbookIndex)
		{
			if (supbookIndex == InternalSupbook)
			{
				return true;
			}
			return MultiInternalSupbook && Worksheets.SupbookList[supbookIndex].IsInternal;
		}

		internal ExternalSheet GetExternalSheet(int sheetIndex)
		{
			return GetExternalSheet(InternalSupbook, sheetIndex, sheetIndex);
		}

		internal ExternalSheet GetExternalSheet(int firstSheet, int lastSheet)
		{
			return GetExternalSheet(InternalSupbook, firstSheet, lastSheet);
		}

		/// <summary>
		/// Existing workbook extern sheets are used first; otherwise a temporary ExternalSheet is
		/// kept in a local table that the workbook does not see, keyed as supbook &lt;&lt; 32 |
		/// last &lt;&lt; 16 | first, so supbook 1 with sheets 2 to 3 gives 4295163906.
		/// </summary>
		internal ExternalSheet GetExternalSheet(int supbookIdx, int firstSheet, int lastSheet)
		{
			ExternalSheetCollection esc = Worksheets.ExternSheets;
			int es = esc.FindIndex(supbookIdx, firstSheet, lastSheet, false);
			if (es > -1)
			{
				return esc[es];
			}
			
			long key = ((long) supbookIdx) << 32 | (lastSheet << 16 | firstSheet);
			if (ExternalSheets != null)
			{
				object o = ExternalSheets[key];
				if(o != null)
				{
					return (ExternalSheet) o;
				}
			}
			else
			{
				// When the local table is created, it is first seeded with the book-level external
				// sheet under its own fixed key.
				ExternalSheets = new Hashtable();
				ExternalSheet sheet = GetBookExternalSheet();
				if (sheet != null)
				{
					long booklevel = ((long)sheet.SupbookIndex) << 32 | 4294901758L;
					ExternalSheets.Add(booklevel, sheet);
				}
			}
			ExternalSheet sheetval = new ExternalSheet((ushort)supbookIdx, (ushort)firstSheet, (ushort)lastSheet);
			ExternalSheets.Add(key, sheetval);
			return sheetval;
		}

		/// <summary>
		/// Finds the first supbook of type Same and returns its book-level extern sheet, whose
		/// first and last sheet are both ushort.MaxValue - 1, creating an unregistered one if none
		/// exists; returns null when there is no such supbook.
		/// </summary>
		internal ExternalSheet GetBookExternalSheet()
		{
			SupbookCollection sc = Worksheets.SupbookList;
			for (int i = sc.Count, j = 0; j < i; j++)
			{
				if (sc[j].Type == SupbookType.Same)
				{
					ExternalSheetCollection esc = Worksheets.ExternSheets;
					int es = esc.FindIndex(j, ushort.MaxValue - 1, ushort.MaxValue - 1, false);
					if (es > -1)
					{
						return esc[es];
					}
					return new ExternalSheet((ushort)j, ushort.MaxValue - 1, ushort.MaxValue - 1);
				}
			}
			return null;
		}

		/// <summary>
		/// True only during a dynamic refresh whose refresh data asks for calculation.
		/// </summary>
		internal bool DynamicFormulaCalc
		{
			get
			{
				return ProcessType == FormulaProcessType.RefreshDynamic
					&& this.DynamicFormulaRefreshData.Calculate;
			}
		}

		/// <summary>
		/// Evicts cached area wrappers of internal supbooks whose area on the changed sheet
		/// intersects the changed area, then discards the criteria caches completely.
		/// </summary>
		internal void OnCellsChanged(int sheetIndex, CellArea area)
		{
            
            ArrayList list = null;
            if (mAreaWrapperCache != null && mAreaWrapperCache.Count > 0)
            {
                list = new ArrayList(Math.Min(mAreaWrapperCache.Count, 4));
                foreach (CachedAreaWrapper wrapper in mAreaWrapperCache)
                {
                    if (wrapper.SheetIndex == sheetIndex && IsInternalSupbook(wrapper.SupbookIndex) && area.IsIntersect(wrapper.RangeArea))
                    {
                        list.Add(wrapper);
                        continue;
                    }
                }

                if (list.Count == 1)
                {
                    mAreaWrapperCache.Remove(list[0]);
                }
                else if (list.Count > 1)
                {
                    mAreaWrapperCache.Remove(list);
                }
            }
            if (mAreaCriteriaCache != null && mAreaCriteriaCache.Count > 0)
            {
                if (list == null)
                {
                    list = new ArrayList(Math.Min(mAreaCriteriaCache.Count, 4));
                }
                else
                {
                    list.Clear();
                }
                foreach (CriteriaRangeCache wrapper in mAreaCriteriaCache)
                {
                    if (wrapper.SheetIndex == sheetIndex && IsInternalSupbook(wrapper.SupbookIndex) && area.IsIntersect(wrapper.RangeArea))
                    {
                        list.Add(wrapper);
                        continue;
                    }
                }

                if (list.Count == 1)
                {
                    mAreaCriteriaCache.Remove(list[0]);
                }
                else if (list.Count > 1)
                {
                    mAreaCriteriaCache.Remove(list);
                }
            }
            if (mAreaCriteriaCache != null)
            {
                mAreaCriteriaCache.Dispose();
                mAreaCriteriaCache = null;
            }
            if (mCriteriaDataCache != null)
            {
                mCriteriaDataCache.Clear();
                mCriteriaDataKeys.Clear();
            }
        }

		private bool CheckMultiInternalSupbook()
		{
			SupbookCollection sc = Worksheets.SupbookList;
			for (int i = sc.Count - 1; i > -1; i--)
			{
				if (i != InternalSupbook && sc[i].IsInternal)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Lists the stack from bottom to top; the sheet name is written only when it differs from
		/// the previous entry, for example ["Sheet1!A1", "B2", "Sheet2!C3"].
		/// </summary>
		public string[] GetStackCells()
		{
			string[] rs = new string[CellStackSize];
			int lastSheetIndex = -1;
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < rs.Length; i++)
			{
				long key = CellStack[i];
				int sheetIndex = FormulaCell.GetSheetFromKey(key);
				Worksheet ws = Worksheets[sheetIndex];
				if (sheetIndex != lastSheetIndex)
				{
					sb.Append(ws.Name);
					sb.Append('!');
					lastSheetIndex = sheetIndex;
				}
				FormulaCell fc = ws.Cells.FormulaPool[FormulaCell.GetIndexFromKey(key)];
				CellsHelper.CellIndexToName(sb, fc.CellRow, fc.CellColumn);
				rs[i] = sb.ToString();
				sb.Length = 0;
			}
			return rs;
		}
		/// <summary>
		/// Enumerates the circular cells of all sheets in sheet order, skipping sheets whose
		/// formula pool has no circular cell; Reset rewinds only the sheet index, and MoveNext sets
		/// the position again.
		/// </summary>
		private class AllCircularReferencesEnumerator : AbstractEnumerator
		{
			[CXXRawPointerMember]
			private readonly FormulaCalcRelInfo mRelInfo;
			private FormulaCell [] mCurr;
			private int mSheetIndex = -1;
			private int mPos = -1;

			public AllCircularReferencesEnumerator(FormulaCalcRelInfo relInfo)
			{
				mRelInfo = relInfo;
			}

			public override Object Current
			{
				get
				{
					return new CalculationCell(mRelInfo, mSheetIndex, mCurr[mPos].Index);
				}
			}

			public override bool MoveNext()
			{
				if (mSheetIndex > -1)
				{
					mPos ++;
					if (mPos < mCurr.Length)
					{
						return true;
					}
				}
				mSheetIndex ++;
				if (mSheetIndex >= mRelInfo.Cache.Worksheets.Count)
				{
					return false;
				}
				mCurr = mRelInfo.Cache.Worksheets[mSheetIndex].Cells.FormulaPool.GatherCircular();
				if (mCurr == null)
				{
					while (true)
					{
						mSheetIndex ++;
						if (mSheetIndex >= mRelInfo.Cache.Worksheets.Count)
						{
							return false;
						}
						mCurr = mRelInfo.Cache.Worksheets[mSheetIndex].Cells.FormulaPool.GatherCircular();
						if (mCurr != null)
						{
							break;
						}
					}
				}
				mPos = 0;
				return true;
			}

			public override void Reset()
			{
				mSheetIndex = -1;
			}
		}

		/// <summary>
		/// Enumerates the live cell stack from the cycle start up to the current top; OnCircular
		/// hands it to the calculation monitor.
		/// </summary>
		private class SingleCircleEnumerator : AbstractEnumerator
		{
			[CXXRawPointerMember]
			private readonly FormulaCalcRelInfo mRelInfo;
			private readonly int mStartPos;
			private int mPos;

			public SingleCircleEnumerator(FormulaCalcRelInfo relInfo, int startPos)
			{
				mRelInfo = relInfo;
				mStartPos = startPos;
				mPos = startPos - 1;
			}

			public override Object Current
			{
				get
				{
					long key = mRelInfo.Cache.CellStack[mPos];
					return new CalculationCell(mRelInfo, FormulaCell.GetSheetFromKey(key), FormulaCell.GetIndexFromKey(key));
				}
			}

			public override bool MoveNext()
			{
				mPos ++;
				if(mPos >= mRelInfo.Cache.CellStackSize)
				{
					return false;
				}
				return mPos < mRelInfo.Cache.CellStackSize;
			}

			public override void Reset()
			{
				mPos = mStartPos - 1;
			}
		}
	}
}
