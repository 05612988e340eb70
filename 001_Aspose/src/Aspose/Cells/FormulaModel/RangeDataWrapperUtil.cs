/*
 * Static helpers for sparse range data wrappers, which expose a row and column shape, a default
 * value and an iterator (ResetIterator, MoveNext, DataIndex or RowIndex/ColumnIndex, Current) over
 * the positions holding non-default items. They pack the RefMode into an int option word, pad or
 * broadcast two operands to a common shape before combining them, and build compact wrappers from
 * index lists or repeated values. Other helpers walk the iterator to fill custom-function argument
 * arrays, feed statistics algorithms or output builders, and compute multi-key sort permutations.
 * Some methods change flags or the range formula area on the shared FormulaCalcRelInfo and restore
 * them, while GetCombinedWrapper narrows its shared cache type in place.
 */
using System;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Collections;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
	abstract class RangeDataWrapperUtil
	{
		/// <summary>
		/// Mask of the two bits that hold the RefMode inside an option word; the flag bits 0x01 and
		/// 0x02 lie outside it, so a mode update must touch only these bits.
		/// </summary>
		internal const int WRAP_OPTION_WRAPMODE = 0x60;
		internal const int WRAP_OPTION_ASARRAYFORMULA = 0x01;
		internal const int WRAP_OPTION_USEDFORRANGE = 0x02;

		/// <summary>
		/// Argument passed to CheckInterrupt inside the per-item loops below, while the one-off
		/// checks before a loop pass 3.
		/// </summary>
		const int INTERRUPT_LIMIT = 150;

		/// <summary>
		/// True only when both mode bits are set, that is when (options &amp; 0x60) equals 0x60; a
		/// word with just one of the two bits reports false.
		/// </summary>
		public static bool IsArrayWrapMode(int options)
		{
			return (options & WRAP_OPTION_WRAPMODE) == WRAP_OPTION_WRAPMODE;
		}

		/// <summary>
		/// The masked bits are cast back to RefMode, so flag bits such as 0x01 or 0x02 never leak
		/// into the returned mode.
		/// </summary>
		public static RefMode GetWrapMode(int options)
		{
			return (RefMode)(options & WRAP_OPTION_WRAPMODE);
		}

		/// <summary>
		/// The RefMode's integer value becomes the whole option word, so every flag starts cleared;
		/// callers OR in WRAP_OPTION_ASARRAYFORMULA when they need it.
		/// </summary>
		public static int InitWrapOptions(RefMode refMode)
		{
			return (int)refMode;
		}

		public static int UpdateWrapMode(int options,RefMode refMode)
		{
			// Clearing the mask first keeps the old mode from merging with the new one, while
			// flags outside it survive: 0x61 becomes 0x01 here before the new mode's bits are ORed
			// in.
			options &= ~WRAP_OPTION_WRAPMODE;
			options |= (int)refMode;
			return options;
		}

		//the sequence of the array indicesIn must be ORDERED
		public static bool IsFilteredIndicesInOrder(int[] indices)
		{
			// Arrays of zero or one element count as ordered; a null array throws when Length is
			// read.
			if (indices.Length < 2)
				return true;
			int last = indices[indices.Length - 1];
			// Walks from the end toward the start and requires each element to be strictly smaller
			// than the one after it, so duplicates fail: {1,3,3} returns false at i = 1 because 3
			// >= 3, while {1,3,4} returns true.
			for (int i = indices.Length - 2; i > -1; --i)
			{
				int cur = indices[i];
				if (cur >= last)
					return false;
				last = cur;
			}
			return true;
		}

		/// <summary>
		/// Reads an item at a broadcast position: an offset past the last row or column is accepted
		/// only when that dimension has length 1, and index 0 is reused; otherwise the NA error
		/// instance is returned. For a 1x3 wrapper (5, 2) reads (0, 2), for a 2x3 wrapper (5, 2)
		/// gives the NA error, and for a 2x1 wrapper (1, 4) reads (1, 0).
		/// </summary>
		public static IFormulaCalcNode GetWrapperItem(IRangeDataWrapperFormulaNode data,int rowOffset,int colOffset)
		{
			if (rowOffset >= data.RowCount)
			{
				if (data.RowCount != 1)
					return FormulaNodeError.NAInstance;
				
				if (colOffset >= data.ColumnCount)
				{
					if (data.ColumnCount != 1)
						return FormulaNodeError.NAInstance;

					return data.GetValue(0,0);
				}
				else
					return data.GetValue(0, colOffset);
			}
			else
			{
				if (colOffset >= data.ColumnCount)
				{
					if (data.ColumnCount != 1)
						return FormulaNodeError.NAInstance;

					return data.GetValue(rowOffset,0);
				}
				else
					return data.GetValue(rowOffset, colOffset);
			}
		}

		public static IRangeDataWrapperFormulaNode GetWrapperOfArrayRoot(IFormulaCalcNode root, FormulaCalcRelInfo relInfo)
		{
			IRangeDataWrapperFormulaNode ret;
			//keep origin value
			bool origSharedArrayRoot = relInfo.IsArrayRootWrapper;
			// The root flag is raised only for the GetRangeDataWrapper call and cleared before
			// post-processing, so any calculation PostProcessWrapperForArrayMode triggers runs
			// without it; the caller's own value is put back at the end.
			relInfo.IsArrayRootWrapper = true;
			if (relInfo.RangeFormulaArea.IsEmpty)
			{
				// With no range formula area, a one-cell area at the base row and column is used
				// during the call and the area is reset to empty right after, so the caller still
				// sees no area.
				relInfo.RangeFormulaArea = CellArea.CreateCellArea(relInfo.BaseRow, (int)relInfo.BaseColumn);
				ret = root.GetRangeDataWrapper(relInfo, InitWrapOptions(RefMode.Value) | RangeDataWrapperUtil.WRAP_OPTION_ASARRAYFORMULA);
				relInfo.RangeFormulaArea = CellArea.Empty;
			}
			else
				ret = root.GetRangeDataWrapper(relInfo, InitWrapOptions(RefMode.Value) | RangeDataWrapperUtil.WRAP_OPTION_ASARRAYFORMULA);

			relInfo.IsArrayRootWrapper = false;
			ret = PostProcessWrapperForArrayMode(ret, relInfo);
			//reset values
			relInfo.IsArrayRootWrapper = origSharedArrayRoot;
			return ret;
		}

		//a single item whose value still needs calculation is calculated here and wrapped again in array mode
		public static IRangeDataWrapperFormulaNode PostProcessWrapperForArrayMode(IRangeDataWrapperFormulaNode data, FormulaCalcRelInfo relInfo)
		{
			// Multi-item wrappers are returned unchanged; only a single item can need the extra
			// calculation step.
			if (!data.Single)
				return data;

			IFormulaCalcNode singleValue = data.GetValue(0, 0);
			// If the item's declared or calculated return mode is not Value, the old wrapper is
			// marked idle, the item is calculated, and its result is wrapped again with value-mode
			// array-formula options, so the caller receives values instead of the unresolved node.
			if (singleValue.RetMode != RefMode.Value || singleValue.GetCalculatedRetMode(relInfo) != RefMode.Value)
			{
				data.IsIdle = true;
				return singleValue.Calculate(relInfo).GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | RangeDataWrapperUtil.WRAP_OPTION_ASARRAYFORMULA);
			}

			return data;
		}

		public static IRangeDataWrapperFormulaNode GetWrapperForNA1D(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode wrapper, int totalCount)
		{
			//consume less memory when the original data be majorlly intact
			int dataCnt = wrapper.DataCount << 1;
			if (dataCnt < totalCount)
				return new RangeDataWrapperNA1DDefaultNA(refMode, baseType, wrapper, totalCount);
			int idxOfLastData = wrapper.MaxEnumerableDataIndex;
			// With enumerable items whose last index is above 0, DefaultNA is still chosen when 2
			// × DataCount is below the target plus the span of enumerable indices: 8 items padded
			// to 10 with items over 0..7 gives 16 < 18 and picks DefaultNA, whereas a span of 5..6
			// gives 16 < 12, false, and picks DefaultWrapper. A last index of 0 or below skips
			// this test.
			if (idxOfLastData > 0 && dataCnt < totalCount + (idxOfLastData - wrapper.MinEnumerableDataIndex + 1))
				return new RangeDataWrapperNA1DDefaultNA(refMode, baseType, wrapper, totalCount);

			return new RangeDataWrapperNA1DDefaultWrapper(refMode, baseType, wrapper, totalCount);
		}

		public static IRangeDataWrapperFormulaNode GetWrapperForNAHOf2D(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode wrapper, int dimNATotal)
		{
			//consume less memory when the original data be majorlly intact
			int dataCnt = wrapper.ColumnCount << 1;
			if (dataCnt < dimNATotal)
				return new RangeDataWrapperNA2DHDefaultNA(refMode, baseType, wrapper, dimNATotal);
			int idxOfLastData = wrapper.MaxEnumerableDataIndex;
			// Otherwise the surplus 2 × ColumnCount − target, scaled by the row count, is compared
			// with the enumerable span: 4 rows of 3 columns padded to 5 gives 4 × 1 = 4, so a span
			// of 10 picks DefaultNA and a span of 3 picks DefaultWrapper.
			if (idxOfLastData > 0 && wrapper.RowCount * (dataCnt - dimNATotal) < idxOfLastData - wrapper.MinEnumerableDataIndex + 1)
				return new RangeDataWrapperNA2DHDefaultNA(refMode, baseType, wrapper, dimNATotal);

			return new RangeDataWrapperNA2DHDefaultWrapper(refMode, baseType, wrapper, dimNATotal);
		}

		public static IRangeDataWrapperFormulaNode GetWrapperForNAVOf2D(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode wrapper, int dimNATotal)
		{
			//consume less memory when the original data be majorlly intact
			int dataCnt = wrapper.RowCount << 1;
			if (dataCnt < dimNATotal)
				return new RangeDataWrapperNA2DVDefaultNA(refMode, baseType, wrapper, dimNATotal);
			int idxOfLastData = wrapper.MaxEnumerableDataIndex;
			if (idxOfLastData > 0 && wrapper.ColumnCount * (dataCnt - dimNATotal) < idxOfLastData - wrapper.MinEnumerableDataIndex + 1)
				return new RangeDataWrapperNA2DVDefaultNA(refMode, baseType, wrapper, dimNATotal);

			return new RangeDataWrapperNA2DVDefaultWrapper(refMode, baseType, wrapper, dimNATotal);
		}

		public static IRangeDataWrapperFormulaNode GetWrapperForNA2Of2D(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode wrapper, int rowTotal, int colTotal)
		{
			//consume less memory when the original data be majorlly intact
			int dataCnt = wrapper.DataCount << 1;
			// The target spans both dimensions, so its size is the cell count rowTotal × colTotal.
			int totalCount = rowTotal * colTotal;
			if (dataCnt < totalCount)
				return new RangeDataWrapperNA2D2DefaultNA(refMode, baseType, wrapper, rowTotal, colTotal);
			int idxOfLastData = wrapper.MaxEnumerableDataIndex;
			// Example: a 2x3 wrapper (DataCount 6) padded to 3x3 passes the first test with 12 >=
			// 9; an enumerable span of 6 then gives 12 − 6 = 6 < 9 and picks DefaultNA, while a
			// span of 2 gives 10 >= 9 and picks DefaultWrapper.
			if (idxOfLastData > 0 && dataCnt - (idxOfLastData - wrapper.MinEnumerableDataIndex + 1) < totalCount)
				return new RangeDataWrapperNA2D2DefaultNA(refMode, baseType, wrapper, rowTotal, colTotal);

			return new RangeDataWrapperNA2D2DefaultWrapper(refMode, baseType, wrapper, rowTotal, colTotal);
		}

		//Cache Data For Range Formula
		public static IRangeDataWrapperFormulaNode GetCachedWrapper(IRangeDataWrapperFormulaNode wrapper, FormulaCalcRelInfo relInfo)
		{
			// Each branch asks the wrapper for the local index range of its enumerable items,
			// allocates an empty slot array covering only that range and combines wrapper and
			// cache; with no enumerable items, an empty wrapper of the same shape carrying just
			// the default value is returned.
			CellArea area = relInfo.RangeFormulaArea;
			//here, row and column are local indices
			if (wrapper.SingleRow)//1D row vector 
			{
				int[] ia = new int[2];
				// ia receives the first and last enumerable column. The offset handed to the cache
				// is BaseColumn − area.StartColumn − ia[0] when ShiftableColumnForRangeFormula is
				// true, else −ia[0]: base column 7, area start 5 and ia = {2, 4} give 3 slots with
				// offset 0 when shiftable and −2 when not.
				if (wrapper.GetEnumerableEdge1DForRangeFormula(relInfo, ia))
				{
					IFormulaCalcNode[] arr = new IFormulaCalcNode[ia[1] - ia[0] + 1];
					return new RangeDataWrapperCombinedWithCache(wrapper,
						new WrapperValueCache1D(arr,
							wrapper, null,
							wrapper.ShiftableColumnForRangeFormula ? relInfo.BaseColumn - area.StartColumn - ia[0] : -ia[0],
							wrapper.ColumnCount, relInfo.BaseColumn, false,
							wrapper.ShiftableColumnForRangeFormula, new WrapperCacheCounter(arr.Length)), relInfo);
				}
				return new RangeDataWrapperEmpty(wrapper.DefaultValue, wrapper.RefMode, wrapper.BaseType, 1, wrapper.ColumnCount);
			}
			else if (wrapper.SingleColumn)//1D column vector 
			{
				int[] ia = new int[2];
				// Same as the row case along rows: ia holds the first and last enumerable row, the
				// offset uses BaseRow and area.StartRow, and the true argument marks the cache as
				// vertical.
				if (wrapper.GetEnumerableEdge1DForRangeFormula(relInfo, ia))
				{
					IFormulaCalcNode[] arr = new IFormulaCalcNode[ia[1] - ia[0] + 1];
					return new RangeDataWrapperCombinedWithCache(wrapper,
						new WrapperValueCache1D(arr,
							wrapper, null,
							wrapper.ShiftableRowForRangeFormula ? relInfo.BaseRow - area.StartRow - ia[0] : -ia[0],
							wrapper.RowCount, relInfo.BaseRow, true,
							wrapper.ShiftableRowForRangeFormula, new WrapperCacheCounter(arr.Length)), relInfo);
				}
				return new RangeDataWrapperEmpty(wrapper.DefaultValue, wrapper.RefMode, wrapper.BaseType, wrapper.RowCount, 1);
			}
			else//2D
			{
				int[] ia = new int[4];
				// ia holds minimum row, minimum column, maximum row and maximum column, so the
				// cache gets an outer array of ia[2] − ia[0] + 1 rows (inner rows left null here)
				// and a width of ia[3] − ia[1] + 1; a block over rows 2..4 and columns 1..2 gives
				// 3 rows of width 2, with row and column offsets derived as in the 1D cases.
				if (wrapper.GetEnumerableEdge2DForRangeFormula(relInfo, ia))
				{
					IFormulaCalcNode[][] arr = new IFormulaCalcNode[ia[2] - ia[0] + 1][];
					return new RangeDataWrapperCombinedWithCache(wrapper,
						new WrapperValueCache2D(arr,
							wrapper, null,
							ia[3] - ia[1] + 1,wrapper.RowCount, wrapper.ColumnCount,
							wrapper.ShiftableRowForRangeFormula ? relInfo.BaseRow - area.StartRow - ia[0]:-ia[0],
							wrapper.ShiftableColumnForRangeFormula ? relInfo.BaseColumn - area.StartColumn - ia[1] : -ia[1],
							relInfo.BaseRow, relInfo.BaseColumn,
							wrapper.ShiftableRowForRangeFormula,wrapper.ShiftableColumnForRangeFormula), relInfo);
				}
				return new RangeDataWrapperEmpty(wrapper.DefaultValue, wrapper.RefMode, wrapper.BaseType, wrapper.RowCount, wrapper.ColumnCount);
			}
		}
		 
		//combined wrapper for two operator's operand
		public static IRangeDataWrapperFormulaNode GetCombinedWrapper(RefMode refMode, FormulaNodeType baseType, 
			IRangeDataWrapperFormulaNode w1, IRangeDataWrapperFormulaNode w2, FormulaCalcRelInfo relInfo,ICombinedAlgorithmTwo alg)
		{
			//cache management
			if (relInfo.CacheForShare)
			{
				// The shareable state is narrowed by comparing how the two operands shift: from
				// All, a row-shift mismatch over a multi-row area leaves SharedHorizontally, or
				// None if columns also mismatch over a multi-column area, and a column-only
				// mismatch leaves SharedVertically. An already narrowed state drops to None on a
				// mismatch in its remaining direction.
				switch (relInfo.SharedWrapperCacheType)
				{
					case ShareableDimensionType.All:
						if (relInfo.RangeFormulaArea.Height > 1
							&& w1.ShiftableRowForRangeFormula != w2.ShiftableRowForRangeFormula)
						{
							if (relInfo.RangeFormulaArea.Width > 1
							&& w1.ShiftableColumnForRangeFormula != w2.ShiftableColumnForRangeFormula)
								relInfo.SharedWrapperCacheType = ShareableDimensionType.None;
							else
								relInfo.SharedWrapperCacheType = ShareableDimensionType.SharedHorizontally;
						}
						else if (relInfo.RangeFormulaArea.Width > 1 && w1.ShiftableColumnForRangeFormula != w2.ShiftableColumnForRangeFormula)
							relInfo.SharedWrapperCacheType = ShareableDimensionType.SharedVertically;
						break;
					case ShareableDimensionType.SharedVertically:
						if (relInfo.RangeFormulaArea.Height > 1 && w1.ShiftableRowForRangeFormula != w2.ShiftableRowForRangeFormula)
							relInfo.SharedWrapperCacheType = ShareableDimensionType.None;
						break;
					case ShareableDimensionType.SharedHorizontally:
						if (relInfo.RangeFormulaArea.Width > 1 && w1.ShiftableColumnForRangeFormula != w2.ShiftableColumnForRangeFormula)
							relInfo.SharedWrapperCacheType = ShareableDimensionType.None;
						break;
				}
			}

			// The dispatch below makes the operands agree: equal shapes go to the same-dimension
			// combiner, a vector against a differently shaped operand goes to the
			// different-dimension combiner with the vector cached and the result size passed
			// explicitly, and mismatched lengths first clear the shared-cache bit of that
			// direction and pad the smaller operand with an NA wrapper.
			if (w1.SingleRow)
			{
				int commonColumnCount = w1.ColumnCount;
				if (w2.SingleRow)
				{
					//two row vector
					if (commonColumnCount == w2.ColumnCount)
						return new RangeDataWrapperCombinedTwoSameDim(refMode, baseType, w1, w2, alg, relInfo);

					//different shape
					relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.SharedColumn;
					// The shorter row is padded to the longer length: rows of 5 and 3 columns
					// yield two 5-column operands, columns 3 and 4 of the second being covered by
					// the padding wrapper.
					if (commonColumnCount > w2.ColumnCount)
						w2 = GetWrapperForNA1D(refMode, baseType, w2, commonColumnCount);
					else
						w1 = GetWrapperForNA1D(refMode, baseType, w1, w2.ColumnCount);

					return new RangeDataWrapperCombinedTwoSameDim(refMode, baseType, w1, w2, alg, relInfo);
				}

				// A row with a column forms a grid of w2.RowCount by w1.ColumnCount, e.g. 1x4 with
				// 3x1 gives 3x4; both vectors are cached first.
				if (w2.SingleColumn)
					return new RangeDataWrapperCombinedTwoDiffDim(refMode, baseType, w1.GetCachedWrapper(relInfo), w2.GetCachedWrapper(relInfo), alg, relInfo, w2.RowCount, commonColumnCount);

				// A row against a matrix of the same width is broadcast down w2.RowCount rows;
				// only the row is cached.
				if (commonColumnCount == w2.ColumnCount)
					return new RangeDataWrapperCombinedTwoDiffDim(refMode, baseType, w1.GetCachedWrapper(relInfo), w2, alg, relInfo, w2.RowCount, commonColumnCount);

				//different shape
				relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.SharedColumn;
				// Widths differ: a wider row pads the matrix horizontally, otherwise the row is
				// padded to the matrix width and commonColumnCount follows it, so the result is
				// w2.RowCount by the larger width.
				if (commonColumnCount > w2.ColumnCount)
					w2 = GetWrapperForNAHOf2D(refMode, baseType, w2, commonColumnCount);
				else
				{
					commonColumnCount = w2.ColumnCount;
					w1 = GetWrapperForNA1D(refMode, baseType, w1, commonColumnCount);
				}

				return new RangeDataWrapperCombinedTwoDiffDim(refMode, baseType, w1.GetCachedWrapper(relInfo), w2, alg, relInfo, w2.RowCount, commonColumnCount);
			}

			// From here w1 is not a single row. These cases mirror the ones above with the roles
			// swapped, and w1 stays the first operand of every combiner.
			if (w2.SingleRow)
			{
				int commonColumnCount = w2.ColumnCount;
				if (w1.SingleColumn)
					return new RangeDataWrapperCombinedTwoDiffDim(refMode, baseType, w1.GetCachedWrapper(relInfo), w2.GetCachedWrapper(relInfo), alg, relInfo, w1.RowCount, commonColumnCount);

				if (commonColumnCount == w1.ColumnCount)
					return new RangeDataWrapperCombinedTwoDiffDim(refMode, baseType, w1, w2.GetCachedWrapper(relInfo), alg, relInfo, w1.RowCount, commonColumnCount);

				//different shape
				relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.SharedColumn;
				if (commonColumnCount > w1.ColumnCount)
					w1 = GetWrapperForNAHOf2D(refMode, baseType, w1, commonColumnCount);
				else
				{
					commonColumnCount = w1.ColumnCount;
					w2 = GetWrapperForNA1D(refMode, baseType, w2, commonColumnCount);
				}

				return new RangeDataWrapperCombinedTwoDiffDim(refMode, baseType, w1, w2.GetCachedWrapper(relInfo), alg, relInfo, w1.RowCount, commonColumnCount);
			}

			// Column cases: a column against a matrix of equal height is broadcast across w2's
			// columns; against a column of another length or a matrix of another height, the
			// shorter side is padded vertically and SharedRow is cleared.
			if (w1.SingleColumn)
			{
				int commonRowCount = w1.RowCount;
				if (w2.SingleColumn)
				{
					//two column vector
					if (commonRowCount == w2.RowCount)
						return new RangeDataWrapperCombinedTwoSameDim(refMode, baseType, w1, w2, alg, relInfo);

					//different shape
					relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.SharedRow;
					if (commonRowCount > w2.RowCount)
						w2 = GetWrapperForNA1D(refMode, baseType, w2, commonRowCount);
					else
					{
						commonRowCount = w2.RowCount;
						w1 = GetWrapperForNA1D(refMode, baseType, w1, commonRowCount);
					}

					return new RangeDataWrapperCombinedTwoSameDim(refMode, baseType, w1, w2, alg, relInfo);
				}
				if (commonRowCount == w2.RowCount)
					return new RangeDataWrapperCombinedTwoDiffDim(refMode, baseType, w1.GetCachedWrapper(relInfo), w2, alg, relInfo, commonRowCount, w2.ColumnCount);

				//different shape
				relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.SharedRow;
				if (commonRowCount > w2.RowCount)
					w2 = GetWrapperForNAVOf2D(refMode, baseType, w2, commonRowCount);
				else
				{
					commonRowCount = w2.RowCount;
					w1 = GetWrapperForNA1D(refMode, baseType, w1, commonRowCount);
				}

				return new RangeDataWrapperCombinedTwoDiffDim(refMode, baseType, w1.GetCachedWrapper(relInfo), w2, alg, relInfo, commonRowCount, w2.ColumnCount);
			}

			//w2 is single column in this case,but w1 is not
			if (w2.SingleColumn)
			{
				// w2 is cached before the shape checks, so when it is the shorter operand the
				// vertical padding wraps the cached wrapper rather than the original.
				w2 = w2.GetCachedWrapper(relInfo);
				int commonRowCount = w2.RowCount;
				if (commonRowCount == w1.RowCount)
					return new RangeDataWrapperCombinedTwoDiffDim(refMode, baseType, w1, w2, alg, relInfo, commonRowCount, w1.ColumnCount);
				//different shape
				relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.SharedRow;
				if (commonRowCount > w1.RowCount)
					w1 = GetWrapperForNAVOf2D(refMode, baseType, w1, commonRowCount);
				else
				{
					commonRowCount = w1.RowCount;
					w2 = GetWrapperForNA1D(refMode, baseType, w2, commonRowCount);
				}

				return new RangeDataWrapperCombinedTwoDiffDim(refMode, baseType, w1, w2, alg, relInfo, commonRowCount, w1.ColumnCount);
			}

			//two 2D wrappers
			int commonRowCount_ = w1.RowCount;
			int commonColumnCount_ = w1.ColumnCount;

			if (commonRowCount_ == w2.RowCount)
			{
				if (commonColumnCount_ == w2.ColumnCount)
					return new RangeDataWrapperCombinedTwoSameDim(refMode, baseType, w1, w2, alg, relInfo);

				//different shape
				relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.SharedColumn;
				if (commonColumnCount_ > w2.ColumnCount)
					w2 = GetWrapperForNAHOf2D(refMode, baseType, w2, commonColumnCount_);
				else
				{
					commonColumnCount_ = w2.ColumnCount;
					w1 = GetWrapperForNAHOf2D(refMode, baseType, w1, commonColumnCount_);
				}

				return new RangeDataWrapperCombinedTwoSameDim(refMode, baseType, w1, w2, alg, relInfo);
			}

			if (commonColumnCount_ == w2.ColumnCount)
			{
				//different shape
				relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.SharedRow;
				if (commonRowCount_ > w2.RowCount)
					w2 = GetWrapperForNAVOf2D(refMode, baseType, w2, commonRowCount_);
				else
				{
					commonRowCount_ = w2.RowCount;
					w1 = GetWrapperForNAVOf2D(refMode, baseType, w1, commonRowCount_);
				}

				return new RangeDataWrapperCombinedTwoSameDim(refMode, baseType, w1, w2, alg, relInfo);
			}

			//different shape
			relInfo.SharedWrapperCacheType = ShareableDimensionType.None;
			if (commonRowCount_ > w2.RowCount)
			{
				if (commonColumnCount_ > w2.ColumnCount)
					w2 = GetWrapperForNA2Of2D(refMode, baseType, w2, commonRowCount_, commonColumnCount_);
				else
				{
					commonColumnCount_ = w2.ColumnCount;
					w1 = GetWrapperForNAHOf2D(refMode, baseType, w1, commonColumnCount_);
					w2 = GetWrapperForNAVOf2D(refMode, baseType, w2, commonRowCount_);
				}
				return new RangeDataWrapperCombinedTwoSameDim(refMode, baseType, w1, w2, alg, relInfo);
			}
			// w2 is taller here; if w1 is wider, w2 gets extra columns and w1 extra rows up to
			// w2's height: w1 2x5 with w2 4x3 gives 4x5 on both sides.
			if (commonColumnCount_ > w2.ColumnCount)
			{
				commonRowCount_ = w2.RowCount;
				w2 = GetWrapperForNAHOf2D(refMode, baseType, w2, commonColumnCount_);
				w1 = GetWrapperForNAVOf2D(refMode, baseType, w1, commonRowCount_);
			}
			else
				w1 = GetWrapperForNA2Of2D(refMode, baseType, w1, commonRowCount_, commonColumnCount_);

			return new RangeDataWrapperCombinedTwoSameDim(refMode, baseType, w1, w2, alg, relInfo);
		}

		public static IRangeDataWrapperFormulaNode GetCombined1DWrapper(RefMode refMode, FormulaNodeType baseType,
			IRangeDataWrapperFormulaNode w1, IRangeDataWrapperFormulaNode w2, FormulaCalcRelInfo relInfo,ICombinedAlgorithmTwo alg)
		{
			// Pairs the operands item by item in one dimension without padding: operands oriented
			// alike are used as they are, any other operand is flattened with To1D over its whole
			// DataCount, the boolean matching the other operand's orientation (true beside a
			// column, false beside a row), and two matrices are both flattened with true.
			if (w1.SingleRow)
			{
				if (w2.SingleRow)
					//two row vector
					return new RangeDataWrapperCombinedTwoSameDim(refMode, baseType, w1, w2, alg, relInfo);

				return new RangeDataWrapperCombinedTwoSameDim(refMode, baseType, w1, w2.To1D(0,w2.DataCount,false), alg, relInfo);
			}

			if (w1.SingleColumn)
			{
				if (w2.SingleColumn)
					//two column vector
					return new RangeDataWrapperCombinedTwoSameDim(refMode, baseType, w1, w2, alg, relInfo);

				return new RangeDataWrapperCombinedTwoSameDim(refMode, baseType, w1, w2.To1D(0, w2.DataCount, true), alg, relInfo);
			}

			if (w2.SingleRow)
				return new RangeDataWrapperCombinedTwoSameDim(refMode, baseType, w1.To1D(0, w1.DataCount, false), w2, alg, relInfo);

			//not row vector
			if (w2.SingleColumn)
				return new RangeDataWrapperCombinedTwoSameDim(refMode, baseType, w1.To1D(0, w1.DataCount, true), w2, alg, relInfo);

			return new RangeDataWrapperCombinedTwoSameDim(refMode, baseType, w1.To1D(0, w1.DataCount, true), w2.To1D(0, w2.DataCount, true), alg, relInfo);
		}

		public static void FillCustomFunctionParam(IRangeDataWrapperFormulaNode wrapper, object[] rv, FormulaCalcRelInfo relInfo, bool zeroForNull)
		{
			// index is the next slot not yet written and DataIndex each item's flat position; a
			// gap before an item is filled with the default. dvPrepared stays true until the
			// default has been converted, so that happens at most once. Example: rv of length 5,
			// items at 1 and 3, default D gives D, v1, D, v3, D.
			int index = 0;
			bool dvPrepared = true;
			object dv = null;

			wrapper.ResetIterator();
			while (wrapper.MoveNext())
			{
				int idx = wrapper.DataIndex;
				if (index < idx)
				{
					if (dvPrepared)
					{
						dvPrepared = false;
						dv = wrapper.DefaultValue.ToCustomFunctionParam(relInfo);
						// With zeroForNull a null conversion becomes 0, so gaps hold 0 instead of
						// null.
						if (zeroForNull && dv == null)
							dv = 0;
					}
					// A null default leaves gap slots untouched, so they keep whatever rv already
					// held.
					if (dv != null)
					{
						// An item past the end of rv ends the work: the remaining slots get the
						// default and the method returns without storing that item.
						if (idx >= rv.Length)
						{
							PalArrayUtil.Fill(rv, index, rv.Length, dv);
							return;
						}
						PalArrayUtil.Fill(rv, index, idx, dv);
					}
					index = idx + 1;
				}
				else
					++index;

				if (zeroForNull)
				{
					object val = wrapper.Current.ToCustomFunctionParam(relInfo);
					if (val == null)
						rv[idx] = 0;
					else
						rv[idx] = val;
				}
				else
					rv[idx] = wrapper.Current.ToCustomFunctionParam(relInfo);

				// Stops once every slot is covered, so items past rv's length are never converted.
				if (index >= rv.Length)
					break;
			}

			// Fills the tail after the last item; when the loop met no gap, the default is
			// converted here for the first time.
			if (index < rv.Length)
			{
				if (dvPrepared)
				{
					dv = wrapper.DefaultValue.ToCustomFunctionParam(relInfo);
					if (zeroForNull && dv == null)
						dv = 0;
				}
				if (dv != null)
					PalArrayUtil.Fill(rv, index, rv.Length, dv);
			}
		}

		public static IRangeDataWrapperFormulaNode GetWrapperOfArrayMode(IFormulaCalcNode param, FormulaCalcRelInfo relInfo)
		{
			//if the formula is already calculated as an array formula, the wrapper is built directly
			//otherwise array mode is enabled temporarily and the original range formula area is restored afterwards
			if (relInfo.IsArrayFormula)
				return param.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | RangeDataWrapperUtil.WRAP_OPTION_ASARRAYFORMULA);

			relInfo.IsArrayFormula = true;
			CellArea originArea = relInfo.RangeFormulaArea;
			// An empty or one-cell area is replaced by the base cell during the call; a multi-cell
			// area is kept, so the wrapper is evaluated over it.
			if (originArea.IsEmpty || originArea.IsSingle)
				relInfo.RangeFormulaArea = CellArea.CreateCellArea(relInfo.BaseRow, (int)relInfo.BaseColumn);
			IRangeDataWrapperFormulaNode ret = param.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | RangeDataWrapperUtil.WRAP_OPTION_ASARRAYFORMULA);
			// Setting the flag to false restores the caller's value, since this path runs only
			// when IsArrayFormula was false; the original area is put back as well.
			relInfo.IsArrayFormula = false;
			relInfo.RangeFormulaArea = originArea;

			return ret;
		}

		public static object[][] ToCustomFunctionParam(IRangeDataWrapperFormulaNode wrapper, FormulaCalcRelInfo relInfo, bool zeroForNull)
		{
			// int.MaxValue for both limits keeps the wrapper's full row and column counts.
			return ToCustomFunctionParam(wrapper, relInfo, zeroForNull, int.MaxValue, int.MaxValue);
		}

		public static object[][] ToCustomFunctionParam(IRangeDataWrapperFormulaNode wrapper, FormulaCalcRelInfo relInfo, bool zeroForNull, int maxRowCount, int maxColumnCount)
		{
			// Converts the wrapper into a jagged array of custom-function arguments, one inner
			// array per row. A limit of 0 or less leaves that dimension at the wrapper's size, a
			// positive limit truncates it: maxColumnCount 2 on a 3x5 wrapper gives rows of length
			// 2.
			object[][] ret;
			if (wrapper.SingleRow)
			{
				// A single row reuses FillCustomFunctionParam and is wrapped as the only row.
				object[] row = new object[maxColumnCount <= 0 ? wrapper.ColumnCount : Math.Min(maxColumnCount, wrapper.ColumnCount)];
				FillCustomFunctionParam(wrapper, row, relInfo, zeroForNull);
				return new object[][] { row };
			}

			ret = new object[maxRowCount <= 0 ? wrapper.RowCount : Math.Min(maxRowCount, wrapper.RowCount)][];

			// A single column yields one-element rows. Gap rows are filled with one shared dvRow
			// instance, so every default row refers to the same array object, while each item gets
			// an array of its own.
			if (wrapper.SingleColumn)
			{
				int nextRow = 0;
				bool dvPrepared = true;
				object[] dvRow = null;
				object dv = null;

				wrapper.ResetIterator();
				while (wrapper.MoveNext())
				{
					int nr = wrapper.DataIndex;
					if (nextRow < nr)
					{
						if (dvPrepared)
						{
							dvPrepared = false;
							dv = wrapper.DefaultValue.ToCustomFunctionParam(relInfo);
							if (zeroForNull && dv == null)
								dv = 0;
							dvRow = new object[] { dv };
						}
						// An item row past the row limit ends the conversion after the remaining
						// rows get the default row.
						if (nr >= ret.Length)
						{
							PalArrayUtil.Fill(ret, nextRow, ret.Length, dvRow);
							return ret;
						}
						PalArrayUtil.Fill(ret, nextRow, nr, dvRow);
						nextRow = nr + 1;
					}
					else
						++nextRow;
					ret[nr] = new object[] { wrapper.Current.ToCustomFunctionParam(relInfo) };

					// Stops once the last row is written, so items past the row limit are not
					// converted.
					if (nextRow == ret.Length)
						break;
				}

				if (nextRow < ret.Length)
				{
					if (dvPrepared)
					{
						dv = wrapper.DefaultValue.ToCustomFunctionParam(relInfo);
						if (zeroForNull && dv == null)
							dv = 0;
						dvRow = new object[] { dv };
					}
					PalArrayUtil.Fill(ret, nextRow, ret.Length, dvRow);
				}
				return ret;
			}


			//column count
			{
				// columnSpecified is true only when a positive maxColumnCount is below the
				// wrapper's width; items past that column are then skipped by moving the iterator
				// to the next row.
				bool columnSpecified;
				int columnCount = wrapper.ColumnCount;
				if (maxColumnCount > 0 && maxColumnCount < columnCount)
				{
					columnSpecified = true;
					columnCount = maxColumnCount;
				}
				else
					columnSpecified = false;

				// nextRow and nextColumn mark the next cell to fill in row-major order and curRow
				// is the row being filled. outerMoving is set after a successful MoveTo so the
				// next pass handles the item MoveTo landed on instead of calling MoveNext and
				// skipping it.
				int nextRow = 0;
				int nextColumn = 0;
				bool dvPrepared = true;
				object dv = null;
				object[] dvRow = null;

				object[] curRow = null;
				wrapper.ResetIterator();
				bool outerMoving = false;
				while (outerMoving || wrapper.MoveNext())
				{
					outerMoving = false;

					int nr = wrapper.RowIndex;
					int nc = wrapper.ColumnIndex;
					// The item lies in a later row: the partly filled row is completed with the
					// default and counted, whole rows up to the item's row share one dvRow array,
					// and a new row array is started for the item.
					if (nextRow < nr)
					{
						if (dvPrepared)
						{
							dvPrepared = false;
							dv = wrapper.DefaultValue.ToCustomFunctionParam(relInfo);
							if (zeroForNull && dv == null)
								dv = 0;
						}


						//complete current row
						if (nextColumn > 0)
						{
							if (dv != null)
								PalArrayUtil.Fill(curRow, nextColumn, columnCount, dv);
							++nextRow;
						}

						//navigate
						if (nextRow < nr)
						{
							if (dvRow == null)
							{
								dvRow = new object[columnCount];
								if (dv != null)
									PalArrayUtil.Fill(dvRow, 0, columnCount, dv);
							}
							// An item row past the row limit means the rest of ret is default
							// rows, so the method returns early.
							if (nr >= ret.Length)
							{
								PalArrayUtil.Fill(ret, nextRow, ret.Length, dvRow);
								return ret;
							}
							PalArrayUtil.Fill(ret, nextRow, nr, dvRow);
							nextRow = nr;
						}

						curRow = new object[columnCount];
						ret[nr] = curRow;

						// With truncated columns, an item past the limit means nothing more in
						// this row is kept: the row is filled with the default, the iterator moves
						// to the start of the next row, and the loop ends if MoveTo returns false.
						if (columnSpecified && nc >= columnCount)
						{
							if (dv != null)
								PalArrayUtil.Fill(curRow, 0, columnCount, dv);
							++nextRow;
							nextColumn = 0;
							if (wrapper.MoveTo(nextRow, 0))
								outerMoving = true;
							else
								break;
							continue;
						}

						// Columns before the item in its new row receive the default: with 4
						// columns, an item at column 2 fills columns 0 and 1 and sets nextColumn
						// to 3.
						if (nc > 0 && dv != null)
							PalArrayUtil.Fill(curRow, 0, nc, dv);
						nextColumn = nc + 1;
					}
					else if (nextColumn < nc)
					{

						// Gap inside the current row: the default is converted on first need, a
						// row array is created when this item opens the row, and columns
						// nextColumn..nc − 1 get the default.
						if (dvPrepared)
						{
							dvPrepared = false;
							dv = wrapper.DefaultValue.ToCustomFunctionParam(relInfo);
							if (zeroForNull && dv == null)
								dv = 0;
						}

						if (nextColumn == 0)
						{
							curRow = new object[columnCount];
							ret[nr] = curRow;
						}

						if (columnSpecified && nc >= columnCount)
						{
							if (dv != null)
								PalArrayUtil.Fill(curRow, nextColumn, columnCount, dv);

							++nextRow;
							nextColumn = 0;
							if (wrapper.MoveTo(nextRow, 0))
								outerMoving = true;
							else
								break;
							continue;
						}

						if (dv != null)
							PalArrayUtil.Fill(curRow, nextColumn, nc, dv);
						nextColumn = nc + 1;
					}
					else if (nc == 0)
					{
						// No gap and the item sits at column 0, so it opens a new row array; in
						// the other branch the item directly follows the previous one and only the
						// column counter moves.
						curRow = new object[columnCount];
						ret[nr] = curRow;
						nextColumn = 1;
					}
					else
						++nextColumn;

					// The item is stored at its own column; with zeroForNull a null conversion
					// becomes 0.
					if (zeroForNull)
					{
						object val = wrapper.Current.ToCustomFunctionParam(relInfo);
						if (val == null)
							curRow[nc] = 0;
						else
							curRow[nc] = val;
					}
					else
						curRow[nc] = wrapper.Current.ToCustomFunctionParam(relInfo);

					// A row is complete once nextColumn reaches columnCount; with truncated
					// columns the iterator moves to the next row's start so items past the limit
					// are never visited.
					if (nextColumn >= columnCount)
					{
						++nextRow;
						nextColumn = 0;
						if (columnSpecified)
						{
							if (wrapper.MoveTo(nextRow, 0))
								outerMoving = true;
							else
								break;
						}
					}
				}

				// After iteration the partly filled row is completed and every remaining row gets
				// the shared default row; a null default still yields full-width rows of nulls
				// because dvRow is allocated at columnCount.
				if (nextRow < ret.Length)
				{
					if (dvPrepared)
					{
						dv = wrapper.DefaultValue.ToCustomFunctionParam(relInfo);
						if (zeroForNull && dv == null)
							dv = 0;
					}


					//complete current row
					if (nextColumn > 0)
					{
						if (dv != null)
							PalArrayUtil.Fill(curRow, nextColumn, columnCount, dv);
						++nextRow;
					}

					//navigate
					if (nextRow < ret.Length)
					{
						if (dvRow == null)
						{
							dvRow = new object[columnCount];
							if (dv != null)
								PalArrayUtil.Fill(dvRow, 0, columnCount, dv);
						}
						PalArrayUtil.Fill(ret, nextRow, ret.Length, dvRow);
					}
				}
			}
			return ret;
		}

		public static IFormulaCalcNode Process(IRangeDataWrapperFormulaNode rangeData, IStatisticsAlgorithm algorithm, FormulaCalcRelInfo relInfo, bool isRef, bool initEnum)
		{
			//special cases
			if (rangeData.Single)
				return algorithm.Process(rangeData.GetValue(0, 0), relInfo, isRef);

			//here's an optimazation: for algorithms that default value doesn't affect the funciton result (like SUM, COUNT...)
			//or the default value is not valid (null node) we needn't to iterate all the data or other things
			IFormulaCalcNode firstValue;
			// Each algorithm.Process result is null, an error, or a FormulaNodeBoolean, since it
			// is cast; the item scans below return on an error or true and return null after the
			// last item.
			if (rangeData.EnumerableEdgeInited)
			{
				//exists no items
				int minIndex = rangeData.MinEnumerableRowIndex;
				// A negative minimum row means there are no enumerable items, so the whole range
				// is the default value, passed once with DataCount as its repetition count.
				if (minIndex < 0)
					return algorithm.Process(rangeData.DefaultValue, relInfo, isRef, rangeData.DataCount);

				//not all are default values
				if (minIndex > 0 || rangeData.MinEnumerableColumnIndex > 0
					 || rangeData.MaxEnumerableRowIndex < rangeData.RowCount - 1 
					 || rangeData.MaxEnumerableColumnIndex < rangeData.ColumnCount - 1)
				{
					// The enumerable block leaves some default cells outside it; with a negligible
					// default only the items are scanned. When the block covers the whole area
					// this shortcut is skipped and the default-value test below applies.
					if (algorithm.IsNegligible(rangeData.DefaultValue, isRef))
					{
						if (initEnum)
							rangeData.ResetIterator();

						// An interrupt returns the null error instance; the check with 3 runs once
						// before the loop and the per-item check uses INTERRUPT_LIMIT.
						AbstractInterruptMonitor interruptMonitor = relInfo.Cache.Workbook.m_InterruptMonitor;
						if(interruptMonitor.CheckInterrupt(3))
							return FormulaNodeError.NullInstance;

						while (rangeData.MoveNext())
						{
							if (interruptMonitor.CheckInterrupt(INTERRUPT_LIMIT))
								return FormulaNodeError.NullInstance;

							IFormulaCalcNode value = algorithm.Process(rangeData.Current, relInfo, isRef);
							if (value != null && (value.IsErrorNode || ((FormulaNodeBoolean)value).BooleanValue))
								return value;
						}
						return null;
					}
				}
			}

			// The default is evaluated only when it needs no recursive calculation; a null default
			// or one needing recursion goes straight to the full scan.
			firstValue = rangeData.DefaultValueWithoutRecursion;
			if (firstValue != null && !firstValue.NeedRecursiveCalculation(relInfo, false))
			{
				AbstractInterruptMonitor interruptMonitor = relInfo.Cache.Workbook.m_InterruptMonitor;
				if(interruptMonitor.CheckInterrupt(3))
					return FormulaNodeError.NullInstance;

				firstValue = firstValue.GetSingleValue(relInfo);
				if( algorithm.IsNegligible(firstValue,isRef))
				{
					if (initEnum)
						rangeData.ResetIterator();

					while (rangeData.MoveNext())
					{
						if (interruptMonitor.CheckInterrupt(INTERRUPT_LIMIT))
							return FormulaNodeError.NullInstance;

						firstValue = algorithm.Process(rangeData.Current, relInfo, isRef);
						if (firstValue != null && (firstValue.IsErrorNode || ((FormulaNodeBoolean)firstValue).BooleanValue))
							return firstValue;
					}
					return null;
				}
			}

			// Falls back to the scan that also reports runs of default cells to the algorithm.
			return Process(rangeData, algorithm, relInfo, isRef, initEnum, true);
		}

		//for some functions like sum/count and so on,they have default process result
		//this case should be detected so that when default value is negligible they will only need to check nodes no-default position to get the result (if have any)
		public static IFormulaCalcNode Process(IRangeDataWrapperFormulaNode rangeData, IStatisticsAlgorithm algorithm, FormulaCalcRelInfo relInfo, bool isRef, bool initEnum, bool checkDefault)
		{
			AbstractInterruptMonitor interruptMonitor = relInfo.Cache.Workbook.m_InterruptMonitor;
			if(interruptMonitor.CheckInterrupt(3))
				return FormulaNodeError.NullInstance;

			// 1D scan: prevIndex is the next flat position not yet accounted for; when continuing
			// an iteration already under way with checkDefault, it starts just after the current
			// item. A gap before an item goes to the algorithm once as the default with its
			// length: prevIndex 2 and an item at 6 send the default with count 4.
			if (rangeData.SingleRow||rangeData.SingleColumn)
			{
				int prevIndex;
				//init
				if (initEnum)
				{
					rangeData.ResetIterator();
					prevIndex = 0;
				}
				else if (checkDefault)
					prevIndex = 1 + rangeData.DataIndex;
				else
					prevIndex = 0;

				while (rangeData.MoveNext())
				{
					if (interruptMonitor.CheckInterrupt(INTERRUPT_LIMIT))
						return FormulaNodeError.NullInstance;

					if (checkDefault)
					{
						int curIndex = rangeData.DataIndex;
						if (curIndex > prevIndex)
						{
							IFormulaCalcNode value_ = algorithm.Process(rangeData.DefaultValue, relInfo, isRef, curIndex - prevIndex);
							if (value_ == null)
							{
								prevIndex = curIndex + 1;//unlike the case in 2D below,only one item be processed here,so the plus value is 1
								continue;
							}
							// An error or true from a default run ends the scan; a false result
							// turns checkDefault off, after which gaps are no longer reported and
							// only items are passed on.
							if (value_.IsErrorNode || ((FormulaNodeBoolean)value_).BooleanValue)
								return value_;

							//short path for one kind of function:SEARCH
							checkDefault = false;
						}
						else
							++prevIndex;
					}

					IFormulaCalcNode value = algorithm.Process(rangeData.Current, relInfo, isRef);
					if (value != null && (value.IsErrorNode || ((FormulaNodeBoolean)value).BooleanValue))
						return value;
				}

				// The tail after the last item is one run: DataCount 10 with prevIndex 7 sends the
				// default with count 3.
				if (checkDefault)
				{
					int dataCount = rangeData.DataCount;
					if (prevIndex < dataCount)
						return algorithm.Process(rangeData.DefaultValue, relInfo, isRef, dataCount - prevIndex);
				}
			}
			else
			{
				// 2D scan: (prevRow, prevCol) is the next cell in row-major order, and a gap spans
				// (curRow − prevRow) × columnCount + curCol − prevCol cells; with 3 columns, prev
				// (0,2) and an item at (2,1) give 2 × 3 + 1 − 2 = 5 cells.
				int columnCount = rangeData.ColumnCount;

				int prevRow, prevCol;
				//init
				if (initEnum)
				{
					rangeData.ResetIterator();
					prevRow = 0;
					prevCol = 0;
				}
				else if (checkDefault)
				{
					// Continuing after the current item: the next cell is the following column,
					// wrapping to column 0 of the next row at the row end.
					prevCol = rangeData.ColumnIndex + 1;
					if (prevCol == columnCount)
					{
						prevCol = 0;
						prevRow = 1 + rangeData.RowIndex;
					}
					else
						prevRow = rangeData.RowIndex;
				}
				else
				{
					prevRow = 0;
					prevCol = 0;
				}

				while (rangeData.MoveNext())
				{
					if (interruptMonitor.CheckInterrupt(INTERRUPT_LIMIT))
						return FormulaNodeError.NullInstance;

					if (checkDefault)
					{
						int curRow = rangeData.RowIndex;
						int curCol = rangeData.ColumnIndex;
						if (curRow != prevRow || curCol != prevCol)
						{
							IFormulaCalcNode value_ = algorithm.Process(rangeData.DefaultValue, relInfo, isRef, (curRow - prevRow) * columnCount + curCol - prevCol);
							if (value_ == null)
							{
								prevCol = curCol+1;
								if (prevCol == columnCount)
								{
									prevRow = curRow + 1;
									prevCol = 0;
								}
								else
									prevRow = curRow;
								continue;
							}
							if (value_.IsErrorNode || ((FormulaNodeBoolean)value_).BooleanValue)
								return value_;

							//short path for one kind of function:SEARCH
							checkDefault = false;
						}
						else
						{
							// No gap: advance one cell, wrapping to the next row at the row end.
							++prevCol;
							if (prevCol == columnCount)
							{
								++prevRow;
								prevCol = 0;
							}
						}
					}
					
					IFormulaCalcNode value = algorithm.Process(rangeData.Current, relInfo, isRef);
					if (value != null && (value.IsErrorNode || ((FormulaNodeBoolean)value).BooleanValue))
						return value;
				}

				// The remaining cells are (rowCount − prevRow) × columnCount − prevCol: 4 rows, 3
				// columns and prev (3,1) give 3 − 1 = 2 cells; prevRow equal to rowCount means
				// every cell is covered.
				if (checkDefault)
				{
					int rowCount = rangeData.RowCount;
					if (prevRow != rowCount)
						return algorithm.Process(rangeData.DefaultValue, relInfo, isRef, (rowCount - prevRow) * columnCount - prevCol);
				}
			}

			return null;
		}

		//faster building method
		internal static IRangeDataWrapperFormulaNode BuildWrapperOfIndices1D(RefMode refMode, FormulaNodeType baseType, int[] indices, IFormulaCalcNode val, IFormulaCalcNode defaultVal, int from, int count, int dataOffset, int totalDataCount, bool vertical)
		{
			// Builds a 1D wrapper holding val at count positions read from indices starting at
			// from, default elsewhere, over totalDataCount positions made local by subtracting
			// dataOffset; no positions gives an all-default wrapper and one position an isolated
			// wrapper.
			if (count == 0)
			{
				if (vertical)
					return new RangeDataWrapperEmpty(defaultVal, refMode, baseType, totalDataCount, 1);

				return new RangeDataWrapperEmpty(defaultVal, refMode, baseType, 1, totalDataCount);
			}
			if (count == 1)
			{
				if (vertical)
					return new RangeDataWrapperIsolated(refMode, baseType, val, defaultVal, totalDataCount, 1, indices[from] - dataOffset, 0, 0, 0, false, false, false);

				return new RangeDataWrapperIsolated(refMode, baseType, val, defaultVal, 1, totalDataCount, indices[from] - dataOffset, 0, 0, 0, false, false, false);
			}

			// When every position holds val, an empty wrapper whose default is val covers the
			// whole vector.
			if (count == totalDataCount)
			{
				if (vertical)
					return new RangeDataWrapperEmpty(val, refMode, baseType, totalDataCount, 1);

				return new RangeDataWrapperEmpty(val, refMode, baseType, 1, totalDataCount);
			}

			//ia1 means the index, ia2 means the end of items from the index
			int[] ia1, ia2;
			int base1, end;
			// Under 10 positions the index list is used directly, trimmed to count entries copied
			// from index 0 when it is longer.
			if (count < 10)
			{
				if (count < indices.Length)
				{
					int[] b = new int[count];
					System.Array.Copy(indices, 0, b, 0, count);
					indices = b;
				}
				return new RangeDataWrapperDataIndices1D(refMode, baseType, defaultVal, val, indices, vertical, dataOffset, totalDataCount, -1, false);
			}

			// Otherwise consecutive indices are grouped into runs: ia1 holds each run's first
			// index and ia2 the index just after it, with room for count / 4 runs. Example: 12
			// indices 2,3,4,8..12,20..23 give 3 slots and runs [2,5), [8,13), [20,24), which just
			// fit.
			ia1 = new int[count >> 2];
			ia2 = new int[ia1.Length];

			//data is divided into some segments
			base1 = indices[from];
			int estimatedCount = 0;
			ia1[0] = base1;
			//consume base1
			++base1;
			++from;
			// end is one past the last index to read, counting the one already consumed as base1.
			end = from + count - 1;
			while (from < end)
			{
				// An index equal to base1 extends the current run; any other value closes the run
				// at base1 and opens a new run at that index, or gives up on runs when no slot is
				// left.
				if (indices[from] == base1)
				{
					++base1;//consume the valid position
				}
				else
				{
					ia2[estimatedCount] = base1;
					++estimatedCount;
					if (estimatedCount < ia1.Length)
					{
						base1 = indices[from];
						ia1[estimatedCount] = base1;
						//consume base1
						++base1;
					}
					else
					{
						//too many segments, the indices are used directly
						if (count < indices.Length)
						{
							int[] b = new int[count];
							System.Array.Copy(indices, 0, b, 0, count);
							indices = b;
						}
						return new RangeDataWrapperDataIndices1D(refMode, baseType, defaultVal, val, indices, vertical, dataOffset, totalDataCount, -1, false);
					}
				}
				++from;
			}
			// Closes the last run and trims both arrays when fewer runs than slots were used.
			ia2[estimatedCount] = base1;
			++estimatedCount;
			if (estimatedCount < ia1.Length)
			{
				int[] ib = new int[estimatedCount];
				System.Array.Copy(ia1, 0, ib, 0, estimatedCount);
				ia1 = ib;

				ib = new int[estimatedCount];
				System.Array.Copy(ia2, 0, ib, 0, estimatedCount);
				ia2 = ib;
			}
			return new RangeDataWrapperFragments1D(refMode, baseType, defaultVal, val, ia1, ia2, dataOffset, totalDataCount, vertical, -1, false);
		}


		//the wrapper will be better organized considering the repeatedness of it ,and then perform faster and less memory consuming
		//parameter vCount: the count of items equal to val, negative if unknown
		internal static IRangeDataWrapperFormulaNode BuildWrapperOfDuality(RefMode refMode, FormulaNodeType baseType, IFormulaCalcNode[] arr,IFormulaCalcNode val, IFormulaCalcNode defaultVal,
			int vCount, int from, int to,int startOfData,int dataSize, bool vertical,int baseIndexForShift,bool shift)
		{
			// Builds a 1D wrapper over arr[from..to) where each slot either is val or not,
			// compared by reference, so equal values in distinct node objects count as different.
			// Positions become local by subtracting startOfData over dataSize positions, and
			// baseIndexForShift and shift are forwarded. A one-slot range gives an isolated
			// wrapper without reading arr.
			int dataCount = to - from;
			if (dataCount == 1)
			{
				if (vertical)
					return new RangeDataWrapperIsolated(refMode, baseType, val, defaultVal, dataSize, 1, from - startOfData, 0, baseIndexForShift, 0, shift, false, false);
				return new RangeDataWrapperIsolated(refMode, baseType, val, defaultVal, 1, dataSize, 0, from - startOfData, 0, baseIndexForShift, false, shift, false);
			}

			// A known count of zero gives an all-default wrapper.
			if (vCount == 0)
			{
				if (vertical)
					return new RangeDataWrapperEmpty(defaultVal, refMode, baseType, dataSize, 1);

				return new RangeDataWrapperEmpty(defaultVal, refMode, baseType, 1, dataSize);
			}

			// A known count of one is searched linearly; when no slot matches, the general path
			// below runs.
			if (vCount == 1)
			{
				//quick find
				for (; from < to; ++from)
				{
					if (arr[from] == val)
					{
						if (vertical)
							return new RangeDataWrapperIsolated(refMode, baseType, val, defaultVal, dataSize, 1, from - startOfData, 0, baseIndexForShift, 0, shift, false, false);
						return new RangeDataWrapperIsolated(refMode, baseType, val, defaultVal, 1, dataSize, 0, from - startOfData, 0, baseIndexForShift, false, shift, false);
					}
				}
				//not found
			}

			// The general path collects runs of matching slots with room for dataCount / 4 runs,
			// never more than vCount: ia holds run starts and ja their exclusive ends, and
			// dataCount is reused as the number of matches seen.
			int[] ia = new int[vCount < 0 ? (dataCount >> 2) : (Math.Min(vCount,dataCount >> 2))];
			int[] ja = new int[ia.Length];
			dataCount = 0;
			int count = 0;
			bool blockStarted = false;

			for(; from < to ; ++from)
			{
				if (arr[from] == val)
				{
					++dataCount;
					if (!blockStarted)
					{
						// When a new run would exceed the slots, the scan stops with from on that
						// matching slot, and the branch after the loop switches to an explicit
						// index list.
						if (count == ia.Length)
							//no more segments allowed
							break;

						blockStarted = true;
						ia[count] = from;
					}
				}
				else if (blockStarted)
				{
					ja[count] = from;
					blockStarted = false;
					++count;
				}
			}

			if (blockStarted)
			{
				//the last segment ends at the end of data
				ja[count] = to;
				++count;
			}
			else if (from < to)
			{
				//segments are exhausted before the end of data, so all indices are collected
				int[] ira = new int[vCount < 0 ? (dataCount + (to - from)) : vCount];
				// ira is sized to vCount when known, else to the matches so far plus every unread
				// slot, and trimmed afterwards; runs found so far are expanded, then the slot at
				// from and later matches follow. Example: arr = {v, x, v} has 0 run slots, so the
				// first match stops the scan and the list becomes {0, 2}.
				count = 0;
				int base1;
				//indices of the segments found
				for (int i = 0; i < ia.Length; i++)
				{
					dataCount = ia[i];
					ira[count++] = dataCount;
					++dataCount;
					base1 = ja[i];
					if (dataCount < base1)
					{
						for (;;)
						{
							ira[count++] = (dataCount++);
							if (dataCount == base1)
								break;
						}
					}
				}
				//the rest data, starting from the current position
				ira[count++] = from;
				++from;
				if (from < to)
				{
					for (;;)
					{
						if (arr[from] == val)
							ira[count++] = from;
						++from;
						if (from == to)
							break;
					}
				}

				//trim the array
				if (count < ira.Length)
				{
					int[] idxTmp = new int[count];
					System.Array.Copy(ira, 0, idxTmp, 0, count);
					ira = idxTmp;
				}

				return new RangeDataWrapperSparse(refMode, baseType, defaultVal, val, ira, startOfData, dataSize, vertical, baseIndexForShift, shift, false);
			}

			//find proper method
			if (dataCount > count << 2)
			{
				//segments consume the least memory
				if (count < ia.Length)
				{
					// Runs are kept when matches average more than four per run (dataCount > 4 ×
					// count): 3 runs holding 15 matches qualify, 3 runs holding 12 do not. The
					// arrays are trimmed to the used runs first.
					int[] b = new int[count];
					System.Array.Copy(ia, 0, b, 0, count);
					ia = b;
					b = new int[count];
					System.Array.Copy(ja, 0, b, 0, count);
					ja = b;
				}
				return new RangeDataWrapperFragments1D(refMode, baseType, defaultVal, val, ia, ja, startOfData, dataSize, vertical, shift ? baseIndexForShift : -1, false);
			}

			// No match at all leaves an all-default wrapper.
			if (dataCount == 0)
			{
				if (vertical)
					return new RangeDataWrapperEmpty(defaultVal, refMode, baseType, dataSize, 1);

				return new RangeDataWrapperEmpty(defaultVal, refMode, baseType, 1, dataSize);
			}

			// A single match gives an isolated wrapper at the only run start.
			if (dataCount == 1)
			{
				if (vertical)
					return new RangeDataWrapperIsolated(refMode, baseType, val, defaultVal, dataSize, 1, ia[0] - startOfData, 0, baseIndexForShift, 0, shift, false, false);
				return new RangeDataWrapperIsolated(refMode, baseType, val, defaultVal, 1, dataSize, 0, ia[0] - startOfData, 0, baseIndexForShift, false, shift, false);
			}

			// Otherwise the short runs are expanded into a sparse list of every matching index.
			int[] idx = new int[dataCount];
			dataCount = 0;
			for (int i = 0; i < count; i++)
			{
				from = ia[i];
				idx[dataCount] = from;
				++dataCount;
				++from;
				to = ja[i];
				if (from < to)
				{
					for (;;)
					{
						idx[dataCount++] = (from++);
						if (from == to)
							break;
					}
				}
			}

			return new RangeDataWrapperSparse(refMode, baseType, defaultVal, val, idx, startOfData, dataSize, vertical, baseIndexForShift, shift, false);
		}

		public static int[] Sort(RangeReference[] ranges, IRangeDataWrapperFormulaNode[] wrappers, FormulaCalcRelInfo relInfo, BoolArray descends, bool ignoreCase, bool asNumber)
		{
			// Returns a permutation of positions ordered by successive keys, or null when the
			// order is unchanged; the first range, else the first wrapper, sets the length. Inputs
			// under 128 positions are turned into wrappers and handed to the wrapper overload.
			int count = ranges != null && ranges[0] != null ? ranges[0].ToCellArea().Count : wrappers[0].DataCount;

			if (count < 128)
			{
				if (ranges != null)
				{
					if (wrappers == null)
						wrappers = new IRangeDataWrapperFormulaNode[ranges.Length];
					for (int i = 0; i < ranges.Length; i++)
					{
						if (wrappers[i] == null)
							wrappers[i] = new FormulaCalcNodeReference(RefMode.Reference, ranges[i]).GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
					}
				}
				return Sort(wrappers, relInfo, descends, ignoreCase, asNumber, null);
			}

			// flag starts at 2, gains 1 when values are not treated as numbers and 8 when case
			// matters, and is passed to the range cache sort as is.
			int flag = 2;
			if (!asNumber)
				flag |= 1;
			if (!ignoreCase)
				flag |= 8;

			// indices starts as the identity permutation and segments holds (start, length) pairs
			// of positions still tied, initially one pair over everything. Each key reorders
			// indices inside every tied segment and collects the groups still tied for the next
			// key.
			int[] indices = new int[count];
			for (int i = 0; i < count; ++i)
				indices[i] = i;

			int[] segments = new int[] { 0, count };
			count = ranges != null ? ranges.Length : wrappers.Length;
			AbstractInterruptMonitor im = relInfo.Cache.Workbook.InterruptMonitor;
			im.CheckInterrupt();
			for (int i = 0; i < count; ++i)
			{
				// An interrupt between keys stops sorting, and the order reached so far is
				// returned.
				if (im.CheckInterrupt(100))
					break;

				IntArrayList newSegs = new IntArrayList(16);

				bool descend = descends != null && descends[i];
				IRangeDataWrapperFormulaNode wrapper;
				RangeReference range = null;
				// dimensionTransformed marks a single-line range source, which is sorted through a
				// derived sub-range rather than a wrapper.
				bool dimensionTransformed = false;

				if (wrappers == null)
				{
					wrapper = null;
					range = ranges[i];
					if (range.IsSingleRow || range.IsSingleColumn)
						dimensionTransformed = true;
				}
				else
				{
					wrapper = wrappers[i];
					if (wrapper == null)
					{
						range = ranges[i];
						if (range.IsSingleRow || range.IsSingleColumn)
							dimensionTransformed = true;
					}
				}

				for (int j = 0; j < segments.Length; j += 2)
				{
					int start = segments[j];
					int vLength = segments[j + 1];

					// A segment whose first and last entries differ by vLength − 1 is handled as
					// the contiguous block starting at indices[start]; any other segment goes
					// through a filter wrapper over its index entries.
					int lastIdx = indices[start + vLength - 1];
					IRangeDataWrapperFormulaNode sortWrapper = null;
					//consumes less memory by applying line sort if area has only single line
					if (dimensionTransformed || wrapper == null)
					{
						RangeReference newRange;
						// For a single-line source and a partial segment, a sub-range from
						// indices[start] to lastIdx along the line is derived.
						if (dimensionTransformed && (start != 0 || vLength != indices.Length))
						{
							if (range.IsSingleColumn)
								newRange = range.DeriveInstance(range.StartRow + indices[start], range.StartColumn, range.StartRow + lastIdx, range.EndColumn);
							else
								newRange = range.DeriveInstance(range.StartRow, range.StartColumn + indices[start], range.EndRow, range.StartColumn + lastIdx);
						}
						else
							newRange = range;
						// Segments over 64 positions use the range cache sort: the whole-range
						// case writes the order straight into indices and returns the tied groups,
						// and being the only segment it ends the segment loop.
						if (vLength > 64)
						{
							if (start == 0 && vLength == indices.Length)
							{
								int[] results = CriteriaRangeCache.GetSortedResult(relInfo, newRange, indices, flag, descend);
								if (results != null)
									newSegs = new IntArrayList(results, results.Length);
								break;
							}
							else if (indices[start] + vLength - 1 == lastIdx)
							{
								if (dimensionTransformed)
								{
									// A contiguous block is sorted into local positions 0..vLength
									// − 1; walking backwards, each local position is mapped to its
									// global index through indices[start + local], and indices is
									// rewritten only when the order changed. Returned tied groups
									// are shifted by start.
									int[] newIndices = new int[vLength];
									int[] results = CriteriaRangeCache.GetSortedResult(relInfo, newRange, newIndices, flag, descend);

									bool ordered = true;
									for (int k = vLength - 1; k > -1; --k)
									{
										if (ordered && newIndices[k] != k)
											ordered = false;
										newIndices[k] = indices[start + newIndices[k]];
									}
									if (!ordered)
										System.Array.Copy(newIndices, 0, indices, start, vLength);
									if (results != null)
									{
										for (int k = 0; k < results.Length; k += 2)
										{
											newSegs.Add(results[k] + start);
											newSegs.Add(results[k + 1]);
										}
									}
									continue;
								}
								sortWrapper = CachedAreaWrapper.GetCachedAreaWrapper(relInfo, newRange, false).To1D(indices[start], vLength, true, RefMode.Value, FormulaNodeType.Reference);
							}
							else
								sortWrapper = new RangeDataWrapperFilter1D(RefMode.Value, FormulaNodeType.Reference, CachedAreaWrapper.GetCachedAreaWrapper(relInfo, newRange, false), indices, start, vLength,dimensionTransformed?-indices[start]:0, false,range.IsSingleColumn);
						}
						else
						{
							// Short segments from a range source use the cached area wrapper, cut
							// with To1D for a contiguous block of a multi-line range or filtered
							// for scattered entries.
							sortWrapper = CachedAreaWrapper.GetCachedAreaWrapper(relInfo, newRange, false);
							if (start == 0 && vLength == indices.Length)
							{ }
							else if (indices[start] + vLength - 1 == lastIdx)
							{
								if (!dimensionTransformed)
									sortWrapper = sortWrapper.To1D(indices[start], vLength, sortWrapper.SingleColumn);
							}
							else
								sortWrapper = new RangeDataWrapperFilter1D(RefMode.Value, FormulaNodeType.Reference, sortWrapper, indices, start, vLength,dimensionTransformed?-indices[start]:0, false, sortWrapper.SingleColumn);
						}
					}
					else
					{
						// A wrapper source is used whole, cut to a contiguous block with To1D, or
						// filtered for scattered entries.
						if (start == 0 && vLength == indices.Length)
							sortWrapper = wrapper;
						else if (indices[start] + vLength - 1 == lastIdx)
							sortWrapper = wrapper.To1D(indices[start], vLength, true);
						else
							sortWrapper = new RangeDataWrapperFilter1D(RefMode.Value, FormulaNodeType.Reference, wrapper, indices, start, vLength, 0,false, true);
					}

					//setting result
					if (vLength > 64)
					{
						// Long segments that reach here are sorted through a criteria cache built
						// over the sort wrapper's full area, with the same local-to-global
						// remapping as the range path.
						if (start == 0 && vLength == indices.Length)
						{
							int[] results = CriteriaRangeCacheBuilder.Build(sortWrapper, relInfo, 0, 0, CellArea.CreateCellArea(0,0,sortWrapper.RowCount - 1,sortWrapper.ColumnCount-1),
								!asNumber, !ignoreCase).Sort(relInfo,0,0,sortWrapper.RowCount,sortWrapper.ColumnCount,indices,descend);
							if (results != null)
								newSegs = new IntArrayList(results, results.Length);
							break;
						}
						
						int[] newIndices = new int[vLength];
						int[] results2 = CriteriaRangeCacheBuilder.Build(sortWrapper, relInfo, 0, 0, CellArea.CreateCellArea(0, 0, sortWrapper.RowCount - 1, sortWrapper.ColumnCount - 1),
								!asNumber, !ignoreCase).Sort(relInfo, 0, 0, sortWrapper.RowCount, sortWrapper.ColumnCount, newIndices, descend);
						sortWrapper.IsIdle = true;

						bool ordered = true;
						for (int k = vLength - 1; k > -1; --k)
						{
							if (ordered && newIndices[k] != k)
								ordered = false;
							newIndices[k] = indices[start + newIndices[k]];
						}
						if (!ordered)
							System.Array.Copy(newIndices, 0, indices, start, vLength);
						if (results2 != null)
						{
							for (int k = 0; k < results2.Length; k += 2)
							{
								newSegs.Add(results2[k] + start);
								newSegs.Add(results2[k + 1]);
							}
						}
						continue;
					}

					// A wrapper with no enumerable items holds only default values, so the segment
					// stays tied as a whole for the next key.
					int rld = sortWrapper.MaxEnumerableDataIndex;

					//all are default values
					if (rld < 0)
					{
						newSegs.Add(start);
						newSegs.Add(vLength);
						continue;
					}
					SortedItem[] arr;
					arr = new SortedItem[vLength];
					for (int k = 0; k < arr.Length; k++)
						arr[k] = new SortedItem(indices[k + start]);
					// Short segments are compared item by item: each gap between enumerable items
					// is added as one run of the default value, converted once, and each item is
					// added at its own position; any AddItemValue returning true sets doSort.
					SortedValueComparer myComparer = new SortedValueComparer(arr, descend, relInfo, ignoreCase, asNumber, null);

					bool doSort = false;
					IFormulaCalcNode defaultValue = null;
					sortWrapper.ResetIterator();
					int cnt = 0;
					while (sortWrapper.MoveNext())
					{
						if (im.CheckInterrupt(100))
							break;

						int cur = sortWrapper.DataIndex;
						if (cnt < cur)
						{
							if (defaultValue == null)
								defaultValue = sortWrapper.DefaultValue.GetSingleValue(relInfo);
							if (myComparer.AddItemValue(defaultValue, cnt, cur - cnt, 0))
								doSort = true;
							cnt = cur + 1;
						}
						else
							++cnt;

						if (myComparer.AddItemValue(sortWrapper.Current.GetSingleValue(relInfo), cur, 1, 0))
							doSort = true;
					}
					if (cnt < arr.Length)
					{
						if (defaultValue == null)
							defaultValue = sortWrapper.DefaultValue.GetSingleValue(relInfo);
						if (myComparer.AddItemValue(defaultValue, cnt, arr.Length - cnt, 0))
							doSort = true;
					}
					sortWrapper.IsIdle = true;

					//all items are identical, the order is kept
					if (!doSort)
					{
						for (int k = 0; k < arr.Length; k++)
							indices[start + k] = arr[k].Index;
						continue;
					}


					// The segment is rewritten in the order of arr, and consecutive entries
					// sharing a SameKey become new tied segments when longer than one: keys A, A,
					// B, C, C at start 10 give segments (10, 2) and (13, 2).
					int start2 = 0;
					indices[start] = arr[0].Index;
					int key = arr[0].SameKey;
					for (int k = 1; k < arr.Length; k++)
					{
						indices[start + k] = arr[k].Index;

						if (arr[k].SameKey != key)
						{
							key = arr[k].SameKey;
							if (k - start2 > 1)
							{
								newSegs.Add(start + start2);
								newSegs.Add(k - start2);
							}
							start2 = k;
						}
					}
					if (arr.Length - start2 > 1)
					{
						newSegs.Add(start + start2);
						newSegs.Add(arr.Length - start2);
					}
				}

				//no segments with identical items are left
				if (newSegs.Count < 1)
					break;
				segments = newSegs.ToArray(false);
			}

			// Returns null when indices is still the identity permutation, so callers can skip
			// reordering.
			for (int i = indices.Length - 1; i > -1; --i)
			{
				if (indices[i] != i)
					return indices;
			}
			return null;
			
		}


		public static int[] Sort(IRangeDataWrapperFormulaNode[] wrappers1D, FormulaCalcRelInfo relInfo, BoolArray descends, bool ignoreCase, bool asNumber, Hashtable[] customLists)
		{
			//only the region between the minimum and maximum non-default indices needs sorting when default values are null
			IRangeDataWrapperFormulaNode w1 = wrappers1D[0];
			// mnrld and mxrld bound the region [mnrld, mxrld) that has to be compared. When
			// defaults are null, positions outside every key's enumerable items keep their place;
			// a non-null default in any consulted key widens the region to the whole range.
			int mnrld = w1.MinEnumerableDataIndex;
			if (mnrld < 0 && wrappers1D.Length < 2)
				//none item should be iterated
				return null;
			int mxrld = w1.MaxEnumerableDataIndex + 1;

			IFormulaCalcNode defaultValue = null;
			int index = 0;
			// True when the first wrapper has default positions inside its range.
			if (mnrld > 0 || mxrld < w1.DataCount)
			{
				//not all data are default values
				defaultValue = w1.DefaultValue.GetSingleValue(relInfo);
				if (!defaultValue.IsNullNode)
				{
					mnrld = 0;
					mxrld = w1.DataCount;
				}
				else if (wrappers1D.Length > 1)
				{
					// Further keys widen the region to the union of their enumerable spans, and
					// index tracks the first key holding any items, which becomes the primary key;
					// the loop stops once the region covers everything.
					int count = 1;
					while (count < wrappers1D.Length)
					{
						w1 = wrappers1D[count];
						IFormulaCalcNode value = w1.DefaultValue.GetSingleValue(relInfo);
						if (!value.IsNullNode)
						{
							//the default value is not null, so all items must be sorted
							mnrld = 0;
							mxrld = w1.DataCount;
							break;
						}

						if (mnrld < 0)
						{
							//the previous wrappers have no items
							mnrld = w1.MinEnumerableDataIndex;
							if (mnrld < 0)
							{
								++count;
								continue;
							}
							index = count;
							mxrld = w1.MaxEnumerableDataIndex + 1;
						}
						else
						{
							if (mnrld > 0)
							{
								int v = w1.MinEnumerableDataIndex;
								if (v > -1 && v < mnrld)
									mnrld = v;
							}

							if (mxrld < w1.DataCount)
							{
								int t = w1.MaxEnumerableDataIndex + 1;
								if (t > mxrld)
									mxrld = t;
							}
						}

						if (mnrld == 0 && mxrld == w1.DataCount)
							//already no item outside the range
							break;
						++count;
					}

					w1 = wrappers1D[index];
				}
			}

			// Every key lacks items and has null defaults, so there is nothing to order.
			if (mnrld < 0)
				return null;

			//Initing
			SortedItem[] arr = new SortedItem[mxrld - mnrld];
			// arr holds one SortedItem per region position, entry i standing for position i +
			// mnrld; the comparer uses the primary key's direction and custom list.
			for (int i = 0; i < arr.Length; ++i)
				arr[i] = new SortedItem(i + mnrld);
			SortedValueComparer myComparer = new SortedValueComparer(arr, descends != null && descends[index], relInfo, ignoreCase, asNumber, customLists == null ? null : customLists[index]);
			bool doSort = false;

			w1.ResetIterator();

			// cnt is the next absolute position not yet added; a gap before an item is added as
			// one default run: mnrld 2, cnt 2 and an item at 5 add the default at relative 0 with
			// length 3.
			int cnt = mnrld;
			while (w1.MoveNext())
			{
				int cur = w1.DataIndex;
				if (cnt < cur)
				{
					if (defaultValue == null)
						defaultValue = w1.DefaultValue.GetSingleValue(relInfo);

					if (myComparer.AddItemValue(defaultValue, cnt - mnrld, cur - cnt, 0))
						doSort = true;
					cnt = cur + 1;
				}
				else
					++cnt;
				if (myComparer.AddItemValue(w1.Current.GetSingleValue(relInfo), cur - mnrld, 1, 0))
					doSort = true;
			}
			// Adds the default for positions after the last item up to mxrld.
			if (cnt - mnrld < arr.Length)
			{
				if (defaultValue == null)
					defaultValue = w1.DefaultValue.GetSingleValue(relInfo);

				if (myComparer.AddItemValue(defaultValue, cnt - mnrld, arr.Length - cnt + mnrld, 0))
					doSort = true;
			}

			if (doSort)
			{
				//items with identical keys are sorted further by the next wrappers
				++index;
				// Each further key only refines groups of arr sharing a SameKey; a key with no
				// items is skipped.
				while (index < wrappers1D.Length)
				{
					w1 = wrappers1D[index];

					//no items
					int wrapperMinLong = w1.MinEnumerableDataIndex;
					if (wrapperMinLong < 0)
					{
						++index;
						continue;
					}

					bool isReset = false;
					// When this key has items outside the current region, the region grows to
					// include them before comparing.
					if (mnrld > 0 || mxrld < w1.DataCount)
					{
						int wrapperMaxLong = w1.MaxEnumerableDataIndex + 1;

						//expand the sorted region
						if (wrapperMinLong < mnrld)
						{
							// Growing to the left: items up to the last non-AllNull one keep their
							// place, then the new item at wrapperMinLong, then gap positions up to
							// mnrld sharing its key, then the rest of the old region, then any
							// positions past mxrld with that key. The new item takes the first
							// trailing all-null item's key, or one set apart from the last item's.
							SortedItem[] arr0 = new SortedItem[Math.Max(wrapperMaxLong, mxrld) - wrapperMinLong];
							//find the last item which is not all null
							int idx = arr.Length - 1;
							if (arr[idx].AllNull)
							{
								--idx;
								for (; idx > -1; --idx)
								{
									if (!arr[idx].AllNull)
										break;
								}
							}
							++idx;
							if (idx > 0)
								System.Array.Copy(arr, 0, arr0, 0, idx);
							SortedItem arrItem;
							if (idx < arr.Length)
								arrItem = new SortedItem(wrapperMinLong, arr[idx].SameKey);
							else
							{
								arrItem = new SortedItem(wrapperMinLong);
								arrItem.UpdateSameKeyBesides(arr[arr.Length - 1].SameKey);
							}
							arr0[idx] = arrItem;

							//fill the gap before the original region
							if (wrapperMinLong + 1 < mnrld)
							{
								int key = arrItem.SameKey;
								for (int i = wrapperMinLong + 1; i < mnrld; ++i)
									arr0[idx + i - wrapperMinLong] = new SortedItem(i, key);
							}

							//the rest of the original region
							if (idx < arr.Length)
								System.Array.Copy(arr, idx, arr0, idx + mnrld - wrapperMinLong, arr.Length - idx);

							//fill the region after the original region
							if (wrapperMaxLong > mxrld)
							{
								int key = arrItem.SameKey;
								int plus = mnrld - wrapperMinLong;
								for (int i = mxrld; i < wrapperMaxLong; ++i)
									arr0[arr.Length + plus + i - mxrld] = new SortedItem(i, key);
								mxrld = wrapperMaxLong;
							}

							arr = arr0;
							mnrld = wrapperMinLong;

							isReset = true;
						}
						else if (wrapperMaxLong > mxrld)
						{
							// Growing to the right only: old items keep their place and positions
							// mxrld..wrapperMaxLong − 1 are appended, sharing the last item's key
							// when it is all-null and otherwise a key set apart from it.
							SortedItem[] arr0 = new SortedItem[wrapperMaxLong - mnrld];
							System.Array.Copy(arr, 0, arr0, 0, arr.Length);
							SortedItem arrItem;
							if (arr[arr.Length - 1].AllNull)
								arrItem = new SortedItem(mxrld, arr[arr.Length - 1].SameKey);
							else
							{
								arrItem = new SortedItem(mxrld);
								arrItem.UpdateSameKeyBesides(arr[arr.Length - 1].SameKey);
							}
							arr0[arr.Length] = arrItem;
							if (mxrld + 1 < wrapperMaxLong)
							{
								int key = arrItem.SameKey;
								for (int i = mxrld + 1; i < wrapperMaxLong; ++i)
									arr0[arr.Length + i - mxrld] = new SortedItem(i, key);
							}
							arr = arr0;
							mxrld = wrapperMaxLong;
							isReset = true;
						}
					}

					// A new comparer is built when arr was replaced, when custom lists are given,
					// or when the direction changes; otherwise the previous one is reused.
					if (isReset)
						myComparer = new SortedValueComparer(arr, descends != null && descends[index], relInfo, ignoreCase, asNumber, customLists == null ? null : customLists[index]);
					else if (customLists != null)
						myComparer = new SortedValueComparer(arr, descends != null && descends[index], relInfo, ignoreCase, asNumber, customLists[index]);
					else if (descends != null && descends[index] != myComparer.DescendOrder)
						myComparer = new SortedValueComparer(arr, descends[index], relInfo, ignoreCase, asNumber, null);
					// Walks arr by runs of equal SameKey. In a run longer than one, its first item
					// is added together with the second and every item is added relative to start,
					// the run's first position; a singleton run gets UpdateSameKeyBesides when its
					// key equals the previous item's, and OnNonNull when it was all-null but this
					// key has a value there.
					doSort = false;
					int start = 0;
					int lastKey = arr[0].SameKey;
					bool needUpdateNextKey = true;
					for (int i = 1; i < arr.Length; i++)
					{
						if (arr[i].SameKey != lastKey)
						{
							if (needUpdateNextKey)
							{
								SortedItem theItem = arr[start];
								if (start > 0)
								{
									int key = theItem.SameKey;
									if (key == arr[start - 1].SameKey)
										theItem.UpdateSameKeyBesides(key);
								}
								if (theItem.AllNull && !w1.GetValueBySequence(theItem.Index).GetSingleValue(relInfo).IsNullNode)
									theItem.OnNonNull();
							}
							else
								needUpdateNextKey = true;

							start = i;
							lastKey = arr[i].SameKey;
						}
						else
						{
							if (needUpdateNextKey)
							{
								myComparer.AddItemValue(w1.GetValueBySequence(arr[start].Index).GetSingleValue(relInfo), start, 1, start);
								needUpdateNextKey = false;
							}
							if (myComparer.AddItemValue(w1.GetValueBySequence(arr[i].Index).GetSingleValue(relInfo), i, 1, start))
								doSort = true;
						}
					}
					if (needUpdateNextKey)
					{
						SortedItem theItem = arr[start];
						if (start > 0)
						{
							int key = theItem.SameKey;
							if (key == arr[start - 1].SameKey)
								theItem.UpdateSameKeyBesides(key);
						}
						if (theItem.AllNull && !w1.GetValueBySequence(theItem.Index).GetSingleValue(relInfo).IsNullNode)
							theItem.OnNonNull();
					}

					// Refinement stops at the first key whose comparisons report no reordering.
					if (!doSort)
						break;
					++index;

				}
			}
			cnt = w1.DataCount;
			//Returns the sorted array
			if (mnrld > 0)
			{
				// With a region starting after 0, sorted non-null items come first, then positions
				// 0..mnrld − 1 in order, then the all-null items, then positions after the region.
				// Example: 6 positions, region [2,5) ordered 4, 2, 3 with 3 all-null gives 4, 2,
				// 0, 1, 3, 5.
				int[] ret = new int[cnt];
				bool hasFixedSequences = false;
				int k = 0;
				for (; k < arr.Length; ++k)
				{
					if (hasFixedSequences)
						ret[k + mnrld] = arr[k].Index;
					else if (!arr[k].AllNull)
						ret[k] = arr[k].Index;
					else
					{
						hasFixedSequences = true;
						//the items before the sorted region are put before the null items
						for (int l = 0; l < mnrld; ++l)
							ret[k + l] = l;
						ret[k + mnrld] = arr[k].Index;
					}
				}
				if (!hasFixedSequences)
				{
					for (int l = 0; l < mnrld; ++l)
						ret[arr.Length + l] = l;
				}
				//the rest data outside the sorted region keep their order
				for (int l = mnrld + arr.Length; l < cnt; ++l)
					ret[l] = l;
				return ret;
			}
			// With a region starting at 0, the first out-of-place item triggers a permutation in
			// which positions before it and after the region keep their own index; null is
			// returned when every item is in place.
			for (int k = 0; k < arr.Length; ++k)
			{
				if (arr[k].Index != k + mnrld)
				{
					int[] ret = new int[cnt];
					if (cnt > arr.Length)
						for (int l = 0; l < cnt; ++l)
							ret[l] = l >= k && l < arr.Length ? arr[l].Index : l;
					else
						for (int l = 0; l < ret.Length; ++l)
							ret[l] = l < k ? l : arr[l].Index;
					return ret;
				}
			}
			return null;
		}

		public static object Process(IRangeDataWrapperFormulaNode wrapper, IArrayOutputBuilder builder)
		{
			// Streams the wrapper into the builder in row-major order: InitProcess with the row
			// count, InitRowProcess before a row's items, ProcessItem per item, ProcessDefault for
			// column gaps [from, to) and ProcessDefaultRow for runs of whole default rows, with
			// FinishProcess supplying the result.
			wrapper.ResetIterator();
			int ri, ci, ck;
			if (wrapper.SingleRow)
			{
				int i = 0;
				builder.InitProcess(1);
				if (!wrapper.MoveNext())
				{
					builder.ProcessDefaultRow(0, wrapper.ColumnCount);//whole column array
					return builder.FinishProcess();
				}

				// A row with items: column gaps before each item and after the last are sent as
				// default ranges; 5 columns with items at 1 and 3 give defaults [0,1), [2,3) and
				// [4,5).
				builder.InitRowProcess(0, wrapper.ColumnCount);
				for (;;)
				{
					if (i < wrapper.ColumnIndex)
					{
						builder.ProcessDefault(i, wrapper.ColumnIndex);
						i = wrapper.ColumnIndex;
					}
					builder.ProcessItem(i, wrapper.Current);
					++i;

					if (!wrapper.MoveNext())
						break;
				}

				if (i < wrapper.ColumnCount)
					builder.ProcessDefault(i, wrapper.ColumnCount);

				return builder.FinishProcess();
			}

			builder.InitProcess(wrapper.RowCount);

			// In a single column each item forms its own one-column row, and runs of rows without
			// items go through ProcessDefaultRow with width 1.
			if (wrapper.SingleColumn)
			{
				int i = 0;
				while (wrapper.MoveNext())
				{
					if (i < wrapper.RowIndex)
					{
						builder.ProcessDefaultRow(i, wrapper.RowIndex, 1);
						i = wrapper.RowIndex;
					}
					builder.InitRowProcess(i, 1);
					builder.ProcessItem(0, wrapper.Current);
					++i;
				}
				if (i < wrapper.RowCount)
					builder.ProcessDefaultRow(i, wrapper.RowCount, 1);

				return builder.FinishProcess();
			}

			// ri and ci are the next row and column to emit, ck the width. Example 3x3 with items
			// at (0,1) and (2,0): row 0 gets default [0,1), the item and default [2,3); row 1 is a
			// default row; row 2 gets the item and default [1,3).
			ri = 0;//next row
			ci = 0;//next col
			ck = wrapper.ColumnCount;
			while (wrapper.MoveNext())
			{
				if (ri < wrapper.RowIndex)
				{
					// A partly emitted row is finished with defaults before moving on, then any
					// whole rows in between are emitted as default rows.
					if (ci > 0)
					{
						builder.ProcessDefault(ci, ck);
						ri++;
						ci = 0;
						if (ri < wrapper.RowIndex)
						{
							//migrate null rows
							builder.ProcessDefaultRow(ri, wrapper.RowIndex, ck);
							ri = wrapper.RowIndex;
						}
					}
					else
					{
						//migrate null rows
						builder.ProcessDefaultRow(ri, wrapper.RowIndex, ck);
						ri = wrapper.RowIndex;
					}
				}
				if (ci == 0)
					builder.InitRowProcess(wrapper.RowIndex, ck);
				if (ci < wrapper.ColumnIndex)
				{
					builder.ProcessDefault(ci, wrapper.ColumnIndex);
					ci = wrapper.ColumnIndex;
				}
				builder.ProcessItem(ci, wrapper.Current);
				++ci;
				// Completing the last row ends the stream at once without asking the iterator for
				// more.
				if (ci == ck)
				{
					ri++;
					if (ri == wrapper.RowCount)
						return builder.FinishProcess();

					ci = 0;
				}
			}

			// Finishes a partly emitted row and any trailing default rows.
			if (ci > 0)
			{
				builder.ProcessDefault(ci, ck);
				++ri;
			}
			if (ri < wrapper.RowCount)
				//migrate null rows
				builder.ProcessDefaultRow(ri, wrapper.RowCount, ck);

			return builder.FinishProcess();
		}
	}
}
