/*
 * Evaluates spreadsheet functions whose arguments are ranges or arrays rather than single values.
 * These include order statistics and ranks, paired-series statistics, matrix algebra, frequency
 * and probability tables, criteria-based sums and counts, cash-flow solvers, and array-shaping
 * functions that filter, sort, pick, flatten, stack or drop rows and columns. Each static method
 * takes the evaluated argument nodes and the relative-position info, turns arguments into range
 * data wrappers or number buffers, and returns a result node or an error node; CalcW1D, CalcDnW
 * and CalcWn return null for function indexes they do not handle. Wrappers taken from arguments
 * are marked IsIdle once their data has been consumed, so most exit paths set that flag before
 * returning. Some entry points keep data in the function node's ValuesCache, so a formula shared
 * by many cells can reuse sorted numbers or prepared criteria.
 */
using Aspose.Cells.AYCollections;
using Aspose.Cells.Collections;
using Aspose.Cells.Fun.Statistics;
using Aspose.Cells.Internal.AY;
using Aspose.Cells.Internal.Porting;
using System;
using System.Collections;

namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// Holds only static methods; the class keeps no state of its own, and anything that outlives
	/// one call sits in the ValuesCache of the function node passed in.
	/// </summary>
	internal class CalcFuncWithMatrix
	{
		/// <summary>
		/// Evaluates functions whose first argument is one set of numbers and whose other arguments
		/// are scalars, such as LARGE, SMALL, TRIMMEAN, PERCENTILE, QUARTILE, PERCENTRANK, MIRR,
		/// Z.TEST and IRR. The numbers are gathered once, or taken from a shared cache, and the
		/// switch then computes the statistic. singleVAT controls how a lone non-range first
		/// argument is converted to a number.
		/// </summary>
		public static IFormulaCalcNode CalcW1D(FormulaCalcNodeFunction func, IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, FormulaValueAcceptedType singleVAT)
		{
			// Numbers of the first argument; only the first num entries are meaningful, because a
			// collecting buffer can be longer than the data it holds.
			double[] array = null;
			// Count of valid entries in array; a value still negative after the cache lookup means
			// the first argument must be read.
			int num = -1;
			// Set only when this call must store freshly read numbers in the shared cache; cleared
			// whenever cached data is reused or caching turns out to be impossible.
			CalculationDataCachePlain calculationDataCachePlain = null;
			// True while the array has not been sorted yet. Numbers taken from the cache were
			// sorted before being reused, so flag turns false then and the function cases skip
			// sorting.
			bool flag = true;
			// CacheForShare is set for a formula shared by several cells, so the numbers gathered
			// for one cell can serve the others.
			if (relInfo.CacheForShare)
			{
				FormulaNodeValuesCache valuesCache = func.ValuesCache;
				if (valuesCache == null)
				{
					valuesCache = new FormulaNodeValuesCache();
					calculationDataCachePlain = new CalculationDataCachePlain();
					valuesCache.CachedData = calculationDataCachePlain;
				}
				else if (valuesCache.CachedData == null)
				{
					calculationDataCachePlain = new CalculationDataCachePlain();
					valuesCache.CachedData = calculationDataCachePlain;
				}
				else
				{
					// Cached data exists: its shareable dimension type decides whether one array
					// serves every cell or there is one array per row or per column of the shared
					// area.
					calculationDataCachePlain = (CalculationDataCachePlain)valuesCache.CachedData;
					if (calculationDataCachePlain.SDT == ShareableDimensionType.All)
					{
						// Shared by all cells: the cached array was trimmed to its count before
						// storing, so its length is the count.
						array = (double[])calculationDataCachePlain.DataObj;
						num = array.Length;
						flag = false;
						calculationDataCachePlain = null;
					}
					else if (calculationDataCachePlain.SDT == ShareableDimensionType.SharedHorizontally)
					{
						// One slot per row of the formula area, indexed by the row offset from the
						// area's start row; a null slot means that row has not been computed yet,
						// so the range is read below and stored there.
						array = ((double[][])calculationDataCachePlain.DataObj)[relInfo.BaseRow - relInfo.RangeFormulaArea.StartRow];
						if (array != null)
						{
							num = array.Length;
							flag = false;
							calculationDataCachePlain = null;
						}
					}
					else if (calculationDataCachePlain.SDT == ShareableDimensionType.SharedVertically)
					{
						// One slot per column of the formula area, indexed by the column offset
						// from its start column; a null slot is filled below in the same way.
						array = ((double[][])calculationDataCachePlain.DataObj)[relInfo.BaseColumn - relInfo.RangeFormulaArea.StartColumn];
						if (array != null)
						{
							num = array.Length;
							flag = false;
							calculationDataCachePlain = null;
						}
					}
					else
					{
						// A type of None left by an earlier call means the argument could not be
						// shared, so this call does not cache.
						calculationDataCachePlain = null;
					}
				}
			}
			else
			{
				calculationDataCachePlain = null;
			}
			// Nothing usable came from the cache: read the first argument now.
			if (num < 0)
			{
				IFormulaCalcNode formulaCalcNode = arrParam[0];
				// A wrapper whose base type is Error stands for an argument that evaluated to an
				// error; that error is the result.
				IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = formulaCalcNode.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | 2);
				if (rangeDataWrapperFormulaNode.BaseType == FormulaNodeType.Error)
				{
					return rangeDataWrapperFormulaNode.GetValue(0, 0);
				}
				// A lone value passed by value (not a reference or array) is converted with
				// singleVAT; when conversion fails, e.g. for a text that is not numeric, the
				// result is #VALUE.
				if (rangeDataWrapperFormulaNode.Single && formulaCalcNode.RetMode == RefMode.Value)
				{
					FormulaCalcNodeDouble formulaCalcNodeDouble = formulaCalcNode.ToDoubleValue(relInfo, singleVAT);
					if (formulaCalcNodeDouble == null)
					{
						return FormulaNodeError.ValueInstance;
					}
					array = new double[1]
					{
						formulaCalcNodeDouble.DoubleValue
					};
					num = 1;
				}
				else
				{
					// The collecting algorithm's first argument is DataCount when rows, columns
					// and count are each at most 128, and 128 otherwise; sorting is left to the
					// function cases, errors are not collected, and the last flag is true when the
					// formula belongs to a conditional format.
					StatisticsAlgorithmNumericArray statisticsAlgorithmNumericArray = new StatisticsAlgorithmNumericArray(((rangeDataWrapperFormulaNode.RowCount <= 128 && rangeDataWrapperFormulaNode.ColumnCount <= 128 && rangeDataWrapperFormulaNode.DataCount <= 128) ? rangeDataWrapperFormulaNode.DataCount : 128), needSort: false, containError: false, relInfo.OwnerType == FormulaOwnerType.FormatCondition);
					// Process walks the wrapper and feeds each value to the algorithm; a returned
					// error node stops evaluation.
					formulaCalcNode = RangeDataWrapperUtil.Process(rangeDataWrapperFormulaNode, statisticsAlgorithmNumericArray, relInfo, containsSingleRecursion: true, idleConsumed: true);
					rangeDataWrapperFormulaNode.IsIdle = true;
					if (formulaCalcNode != null && formulaCalcNode.IsErrorNode)
					{
						// IRR reports any error among its values as #VALUE instead of passing the
						// original error on.
						if (func.Function.Index == FunctionIndex.IRR)
						{
							return FormulaNodeError.ValueInstance;
						}
						return formulaCalcNode;
					}
					// DataBuffer may be longer than DataSize; only the first DataSize entries are
					// used from here on.
					array = statisticsAlgorithmNumericArray.DataBuffer;
					num = statisticsAlgorithmNumericArray.DataSize;
				}
				// Store the freshly read numbers when this call created or found an empty slot in
				// the shared cache.
				if (calculationDataCachePlain != null)
				{
					// The shareable dimension type is determined once, on the first call that
					// reads data, from the first argument including its own arguments.
					if (calculationDataCachePlain.SDT == ShareableDimensionType.None)
					{
						calculationDataCachePlain.SDT = arrParam[0].GetShareableDimensionType(relInfo, includeItsArgs: true);
					}
					// Still None after asking: the data cannot be shared, so nothing is stored.
					if (calculationDataCachePlain.SDT == ShareableDimensionType.None)
					{
						calculationDataCachePlain = null;
					}
					else
					{
						// Trim to exactly num entries before caching, since a later cell that
						// reuses the array takes array.Length as its count.
						if (array.Length != num)
						{
							double[] array2 = new double[num];
							System.Array.Copy(array, 0, array2, 0, num);
							array = array2;
						}
						// For the order-statistic cases the stored array is sorted in place
						// further down while flag is still true, so the cached copy is sorted
						// before another cell reuses it; MIRR, Z.TEST and IRR never sort, so their
						// cached copy keeps argument order.
						if (calculationDataCachePlain.SDT == ShareableDimensionType.All)
						{
							calculationDataCachePlain.DataObj = array;
						}
						else if (calculationDataCachePlain.SDT == ShareableDimensionType.SharedHorizontally)
						{
							double[][] array3;
							if (calculationDataCachePlain.DataObj == null)
							{
								// The row table is created on first use with one slot per row of
								// the formula area (its Height).
								array3 = new double[relInfo.RangeFormulaArea.Height][];
								calculationDataCachePlain.DataObj = array3;
							}
							else
							{
								array3 = (double[][])calculationDataCachePlain.DataObj;
							}
							// Example: an area starting at row 10 and a base row of 12 fill slot
							// 2.
							array3[relInfo.BaseRow - relInfo.RangeFormulaArea.StartRow] = array;
						}
						else
						{
							double[][] array4;
							if (calculationDataCachePlain.DataObj == null)
							{
								// The column table has one slot per column of the formula area
								// (its Width).
								array4 = new double[relInfo.RangeFormulaArea.Width][];
								calculationDataCachePlain.DataObj = array4;
							}
							else
							{
								array4 = (double[][])calculationDataCachePlain.DataObj;
							}
							array4[relInfo.BaseColumn - relInfo.RangeFormulaArea.StartColumn] = array;
						}
					}
				}
			}
			// Scalar arguments after the first, as numbers; stays null when only the first
			// argument was passed.
			double[] array5 = null;
			if (arrParam.Length > 1)
			{
				array5 = new double[arrParam.Length - 1];
				// GetParamValues fills array5 from argument 1 onward and returns a non-null node
				// when one of them cannot be converted, which is then the result.
				IFormulaCalcNode paramValues = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 1, array5, FormulaValueAcceptedType.SBN);
				if (paramValues != null)
				{
					return paramValues;
				}
			}
			switch (func.Function.Index)
			{
			case FunctionIndex.LARGE:
			{
				// LARGE rounds k up: k = 2.3 becomes 3. With sorted data [1, 3, 5, 7] and k = 2
				// the result is array[4 - 2] = 5.
				int num9 = (int)System.Math.Ceiling(array5[0]);
				// A k outside 1..count is #NUM; a cache filled by this call is still sorted first,
				// so later cells can rely on the stored array being sorted.
				if (num9 < 1 || num9 > num)
				{
					if (flag && calculationDataCachePlain != null)
					{
						System.Array.Sort(array, 0, num);
					}
					return FormulaNodeError.NumInstance;
				}
				if (flag)
				{
					System.Array.Sort(array, 0, num);
				}
				return new FormulaCalcNodeDouble(array[num - num9]);
			}
			case FunctionIndex.SMALL:
			{
				// SMALL truncates k instead of rounding up: k = 2.7 becomes 2, and the result is
				// array[k - 1], the second smallest.
				int num13 = (int)array5[0];
				if (num13 < 1 || num13 > num)
				{
					if (flag && calculationDataCachePlain != null)
					{
						System.Array.Sort(array, 0, num);
					}
					return FormulaNodeError.NumInstance;
				}
				if (flag)
				{
					System.Array.Sort(array, 0, num);
				}
				return new FormulaCalcNodeDouble(array[num13 - 1]);
			}
			case FunctionIndex.TRIMMEAN:
			{
				// No numbers is #NUM; nothing needs sorting because the array is empty.
				if (num < 1)
				{
					return FormulaNodeError.NumInstance;
				}
				double num17 = array5[0];
				// The trim fraction must lie in [0, 1); 1 or more would trim every value.
				if (num17 < 0.0 || num17 >= 1.0)
				{
					if (flag && calculationDataCachePlain != null)
					{
						System.Array.Sort(array, 0, num);
					}
					return FormulaNodeError.NumInstance;
				}
				if (flag)
				{
					System.Array.Sort(array, 0, num);
				}
				// Values trimmed from each end: count × fraction is truncated, then halved by
				// integer division. Example: 10 values and fraction 0.25 give (int)2.5 = 2, so 1
				// from each end, and the average is taken between offsets 1 and 9.
				int num18 = (int)((double)num * num17) / 2;
				return new FormulaCalcNodeDouble(SimpleStatisticsCalculator.Average(array, num18, num - num18));
			}
			case FunctionIndex.PERCENTILE:
			case FunctionIndex.PERCENTILE_INC:
			{
				if (num < 1)
				{
					return FormulaNodeError.NumInstance;
				}
				double num19 = array5[0];
				// k must lie in [0, 1] for the inclusive percentile.
				if (num19 < 0.0 || num19 > 1.0)
				{
					if (flag && calculationDataCachePlain != null)
					{
						System.Array.Sort(array, 0, num);
					}
					return FormulaNodeError.NumInstance;
				}
				if (flag)
				{
					System.Array.Sort(array, 0, num);
				}
				// The zero-based fractional position (n - 1) × k goes to CalcStat.PERCENTILE; e.g.
				// 5 values and k = 0.3 give position 1.2, between the second and third smallest.
				return new FormulaCalcNodeDouble(CalcStat.PERCENTILE(array, (double)(num - 1) * num19));
			}
			case FunctionIndex.PERCENTILE_EXC:
			{
				if (num < 1)
				{
					return FormulaNodeError.NumInstance;
				}
				// Exclusive position k × (n + 1) - 1, zero-based. Example: 4 values and k = 0.1
				// give -0.5, below 0, so the result is #NUM; any position above n - 1 is rejected
				// too.
				double xr = array5[0] * (double)(num + 1) - 1.0;
				if (xr < 0.0 || xr > (double)(num - 1))
				{
					if (flag && calculationDataCachePlain != null)
					{
						System.Array.Sort(array, 0, num);
					}
					return FormulaNodeError.NumInstance;
				}
				if (flag)
				{
					System.Array.Sort(array, 0, num);
				}
				return new FormulaCalcNodeDouble(CalcStat.PERCENTILE(array, xr));
			}
			case FunctionIndex.QUARTILE:
			case FunctionIndex.QUARTILE_INC:
			{
				if (num < 1)
				{
					return FormulaNodeError.NumInstance;
				}
				// The quart argument is truncated: 0 and 4 give the minimum and maximum, 1 to 3
				// map to positions (n - 1) × 0.25, 0.5 and 0.75, and anything else is #NUM.
				switch ((int)array5[0])
				{
				case 0:
					// Minimum. When this call just filled a cache the array must end sorted
					// anyway, so it is sorted and its first entry taken; otherwise a linear scan
					// avoids sorting, and on cached data, already sorted, the scan still finds the
					// minimum.
					if (flag && calculationDataCachePlain != null)
					{
						System.Array.Sort(array, 0, num);
						return new FormulaCalcNodeDouble(array[0]);
					}
					{
						double num21 = array[0];
						for (int num22 = 1; num22 < num; num22++)
						{
							if (array[num22] < num21)
							{
								num21 = array[num22];
							}
						}
						return new FormulaCalcNodeDouble(num21);
					}
				case 1:
					if (flag)
					{
						System.Array.Sort(array, 0, num);
					}
					// Example: 9 values give position 2, the third smallest.
					return new FormulaCalcNodeDouble(CalcStat.PERCENTILE(array, (double)(num - 1) * 0.25));
				case 2:
					if (flag)
					{
						System.Array.Sort(array, 0, num);
					}
					return new FormulaCalcNodeDouble(CalcStat.PERCENTILE(array, (double)(num - 1) * 0.5));
				case 3:
					if (flag)
					{
						System.Array.Sort(array, 0, num);
					}
					return new FormulaCalcNodeDouble(CalcStat.PERCENTILE(array, (double)(num - 1) * 0.75));
				case 4:
					if (flag)
					{
						// Maximum: unsorted data is sorted and its last entry returned; already
						// sorted cached data is scanned linearly for the largest value.
						System.Array.Sort(array, 0, num);
						return new FormulaCalcNodeDouble(array[num - 1]);
					}
					{
						double num24 = array[0];
						for (int num25 = 1; num25 < num; num25++)
						{
							if (array[num25] > num24)
							{
								num24 = array[num25];
							}
						}
						return new FormulaCalcNodeDouble(num24);
					}
				default:
					if (flag && calculationDataCachePlain != null)
					{
						System.Array.Sort(array, 0, num);
					}
					return FormulaNodeError.NumInstance;
				}
			}
			case FunctionIndex.QUARTILE_EXC:
			{
				if (num < 1)
				{
					return FormulaNodeError.NumInstance;
				}
				// Truncated quart; only 1, 2 and 3 are valid for the exclusive quartile.
				switch ((int)array5[0])
				{
				case 1:
					// The first and third exclusive quartiles need at least 3 values; with n = 3
					// the position (3 + 1) × 0.25 - 1 is exactly 0.
					if (num < 3)
					{
						if (flag && calculationDataCachePlain != null)
						{
							System.Array.Sort(array, 0, num);
						}
						return FormulaNodeError.NumInstance;
					}
					if (flag)
					{
						System.Array.Sort(array, 0, num);
					}
					return new FormulaCalcNodeDouble(CalcStat.PERCENTILE(array, (double)(num + 1) * 0.25 - 1.0));
				case 2:
					if (flag)
					{
						System.Array.Sort(array, 0, num);
					}
					// The median position (n + 1) × 0.5 - 1 is in range for every n of at least 1,
					// so no size check is needed; n = 1 gives 0.
					return new FormulaCalcNodeDouble(CalcStat.PERCENTILE(array, (double)(num + 1) * 0.5 - 1.0));
				case 3:
					if (num < 3)
					{
						if (flag && calculationDataCachePlain != null)
						{
							System.Array.Sort(array, 0, num);
						}
						return FormulaNodeError.NumInstance;
					}
					if (flag)
					{
						System.Array.Sort(array, 0, num);
					}
					return new FormulaCalcNodeDouble(CalcStat.PERCENTILE(array, (double)(num + 1) * 0.75 - 1.0));
				default:
					if (flag && calculationDataCachePlain != null)
					{
						System.Array.Sort(array, 0, num);
					}
					return FormulaNodeError.NumInstance;
				}
			}
			case FunctionIndex.PERCENTRANK:
			case FunctionIndex.PERCENTRANK_INC:
			case FunctionIndex.PERCENTRANK_EXC:
			{
				// With no numbers the rank functions answer #N/A rather than #NUM.
				if (num < 1)
				{
					return FormulaNodeError.NAInstance;
				}
				// With one value the rank is 1 when x equals it and #N/A otherwise; the
				// significance argument is not examined.
				if (num == 1)
				{
					if (array5[0] == array[0])
					{
						return FormulaCalcNodeDouble.VALUENODE_ONE;
					}
					return FormulaNodeError.NAInstance;
				}
				// Significant digits default to 3. A 0 that comes from an omitted third argument
				// (a null node) also means 3; any other value below 1 is #NUM.
				int num16 = 3;
				if (array5.Length > 1)
				{
					num16 = (int)array5[1];
					if (num16 < 1)
					{
						if (num16 == 0 && arrParam[2].IsNullNode)
						{
							num16 = 3;
						}
						else
						{
							if (flag && calculationDataCachePlain != null)
							{
								System.Array.Sort(array, 0, num);
							}
							return FormulaNodeError.NumInstance;
						}
					}
				}
				if (flag)
				{
					System.Array.Sort(array, 0, num);
				}
				// An x outside [smallest, largest] of the sorted data has no rank: #N/A.
				if (array5[0] < array[0] || array5[0] > array[num - 1])
				{
					return FormulaNodeError.NAInstance;
				}
				double num23;
				if (func.Function.Index == FunctionIndex.PERCENTRANK_EXC)
				{
					num23 = CalcStat.PERCENTRANKEXC(array, num, array5[0]);
				}
				else
				{
					num23 = CalcStat.PERCENTRANKINC(array, num, array5[0]);
				}
				// A zero rank is answered with the shared zero node before any further step.
				if (NumberHelper.IsZero(num23))
				{
					return FormulaCalcNodeDouble.VALUENODE_ZERO;
				}
				// The rank is normalized through PalDouble.ToExcelValue before being compared with
				// exactly 1.
				num23 = PalDouble.ToExcelValue(num23);
				if (num23 == 1.0)
				{
					return FormulaCalcNodeDouble.VALUENODE_ONE;
				}
				// More than 15 digits: the rank is returned without truncation.
				if (num16 > 15)
				{
					return new FormulaCalcNodeDouble(num23);
				}
				// Truncates rather than rounds to num16 decimals: 0.66667 with 3 digits becomes
				// (long)666.67 = 666, then 0.666. The long cast truncates toward zero.
				double num26 = System.Math.Pow(10.0, num16);
				return new FormulaCalcNodeDouble((long)(num23 * num26) / num26);
			}
			case FunctionIndex.MIRR:
				// MIRR with no numbers answers #DIV/0!; the two rates are arguments 1 and 2 in the
				// order given.
				if (num < 1)
				{
					return FormulaNodeError.DivInstance;
				}
				return CalcFinance.MIRR(array, 0, num, array5[0], array5[1]);
			case FunctionIndex.ZTEST:
			case FunctionIndex.Z_TEST:
			{
				// Z.TEST needs at least two numbers; fewer give #DIV/0!.
				if (num < 2)
				{
					return FormulaNodeError.DivInstance;
				}
				double zTest;
				// A supplied sigma of exactly 0 is #DIV/0!; without a sigma the overload without
				// it is called.
				if (array5.Length > 1)
				{
					if (array5[1] == 0.0)
					{
						return FormulaNodeError.DivInstance;
					}
					zTest = CalcStat.Ztest(array, 0, num, array5[0], array5[1]);
				}
				else
				{
					zTest = CalcStat.Ztest(array, 0, num, array5[0]);
				}
				// An infinite statistic is reported as #DIV/0!.
				if (double.IsInfinity(zTest))
				{
					return FormulaNodeError.DivInstance;
				}
				return new FormulaCalcNodeDouble(zTest);
			}
			case FunctionIndex.IRR:
			{
				// No numbers while the argument is a single value that is not computed as an
				// array: #VALUE.
				if (num == 0 && arrParam[0].IsSingle(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value)) && arrParam[0].GetCalculatedRetMode(relInfo) != RefMode.Array)
				{
					return FormulaNodeError.ValueInstance;
				}
				int num8;
				// Finds num8, the first nonzero flow, then moves num back over trailing zeros so
				// it ends one past the last nonzero flow. Example: [0, 0, -100, 50, 60, 0] gives
				// num8 = 2 and num = 5. When every flow is zero the loop ends with num8 = num.
				for (num8 = 0; num8 < num; num8++)
				{
					if (array[num8] != 0.0)
					{
						num--;
						while (num > num8 && array[num] == 0.0)
						{
							num--;
						}
						num++;
						break;
					}
				}
				// Fewer than two flows between the first and last nonzero ones leave nothing to
				// solve: #NUM.
				if (num8 >= num - 1)
				{
					return FormulaNodeError.NumInstance;
				}
				// The guess is 0.1 when only the values were passed, since array5 is null then.
				return NrIrr.Calculate(array, num8, num, (array5 == null) ? 0.1 : array5[0]);
			}
			default:
				return null;
			}
		}

		/// <summary>
		/// Evaluates RANK, RANK.AVG and RANK.EQ. The first nDouble arguments from index 0 are read
		/// as numbers, with the value to rank first; argument 1 is the list and argument 2, if
		/// present, the order. The list is sorted ascending, the value found by binary search, and
		/// ties are resolved by walking equal neighbours. Returns null for other function indexes.
		/// </summary>
		public static IFormulaCalcNode CalcDnW(FunctionIndex func, IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, int nDouble, FormulaValueOptions vopts)
		{
			double[] array = new double[nDouble];
			IFormulaCalcNode paramValues = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, array, FormulaValueAcceptedType.SBN);
			if (paramValues != null)
			{
				return paramValues;
			}
			double[] array2 = null;
			int num = 0;
			if (arrParam[1] != null)
			{
				IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = arrParam[1].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | 2);
				if (rangeDataWrapperFormulaNode.BaseType == FormulaNodeType.Error)
				{
					return rangeDataWrapperFormulaNode.GetValue(0, 0);
				}
				// Sized for every data cell; vopts decides which cells become numbers, so the
				// returned count can be smaller.
				array2 = new double[rangeDataWrapperFormulaNode.DataCount];
				rangeDataWrapperFormulaNode.ResetIterator();
				paramValues = rangeDataWrapperFormulaNode.ToDoubleArray(array2, relInfo, vopts);
				rangeDataWrapperFormulaNode.IsIdle = true;
				if (paramValues.IsErrorNode)
				{
					return paramValues;
				}
				num = (int)((FormulaCalcNodeDouble)paramValues).DoubleValue;
			}
			switch (func)
			{
			case FunctionIndex.RANK:
			case FunctionIndex.RANK_AVG:
			case FunctionIndex.RANK_EQ:
			{
				// Order flag: true ranks ascending (smallest is 1), false, the default, ranks
				// descending.
				bool flag = false;
				if (arrParam.Length > 2)
				{
					bool[] array3 = new bool[1];
					paramValues = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 2, array3);
					if (paramValues != null)
					{
						return paramValues;
					}
					flag = array3[0];
				}
				if (num < 1)
				{
					return FormulaNodeError.NAInstance;
				}
				// Only the first num entries are sorted and searched.
				System.Array.Sort(array2, 0, num);
				int num13 = System.Array.BinarySearch(array2, 0, num, array[0]);
				// The value must occur exactly in the list; otherwise #N/A.
				if (num13 < 0)
				{
					return FormulaNodeError.NAInstance;
				}
				// RANK.AVG counts the run of equal values around the found index and returns the
				// mean of the ranks that run covers.
				if (func == FunctionIndex.RANK_AVG)
				{
					int num14 = 1;
					double num15 = array[0];
					if (flag)
					{
						// Ascending: count equal values to the right, then walk left to the run's
						// first entry, leaving num13 at that first index.
						if (num13 < num - 1 && array2[num13 + 1] == num15)
						{
							num14++;
							int num16 = num13 + 2;
							while (num16 < num && array2[num16] == num15)
							{
								num14++;
								num16++;
							}
						}
						if (num13 > 0 && array2[num13 - 1] == num15)
						{
							num14++;
							num13 -= 2;
							while (num13 > -1 && array2[num13] == num15)
							{
								num14++;
								num13--;
							}
							num13++;
						}
						if (num14 > 1)
						{
							// Mean of ranks first + 1 through first + count. Example: sorted [1,
							// 2, 2, 3] and value 2 give first = 1 and count = 2, so (2 + 3) / 2 =
							// 2.5.
							return new FormulaCalcNodeDouble((double)(num13 + 1 + num13 + num14) / 2.0);
						}
						return new FormulaCalcNodeDouble(num13 + 1);
					}
					// Descending: count equal values to the left, then walk right to the run's
					// last entry, leaving num13 at that last index.
					if (num13 > 0 && array2[num13 - 1] == num15)
					{
						num14++;
						int num17 = num13 - 2;
						while (num17 > -1 && array2[num17] == num15)
						{
							num14++;
							num17--;
						}
					}
					if (num13 < num - 1 && array2[num13 + 1] == num15)
					{
						num14++;
						num13 += 2;
						while (num13 < num && array2[num13] == num15)
						{
							num14++;
							num13++;
						}
						num13--;
					}
					if (num14 > 1)
					{
						// Descending ranks run from num - last to num - (last - count + 1).
						// Example: [1, 2, 2, 3] and value 2 give last = 2 and count = 2, so (2 +
						// 3) / 2 = 2.5.
						return new FormulaCalcNodeDouble((double)(num - num13 + (num - (num13 - num14 + 1))) / 2.0);
					}
					return new FormulaCalcNodeDouble(num - num13);
				}
				// RANK and RANK.EQ give tied values the best rank: ascending uses the first index
				// of the run, descending the last.
				if (flag)
				{
					if (num13 > 0 && array2[num13 - 1] == array[0])
					{
						num13 -= 2;
						double num18 = array[0];
						while (num13 > -1 && array2[num13] == num18)
						{
							num13--;
						}
						// The loop stops one before the run, so the run starts at num13 + 1 and
						// its rank is num13 + 2. Example: [1, 2, 2, 3] with value 2 found at index
						// 2 gives rank 2.
						return new FormulaCalcNodeDouble(num13 + 2);
					}
					return new FormulaCalcNodeDouble(num13 + 1);
				}
				if (num13 < num - 1 && array2[num13 + 1] == array[0])
				{
					num13 += 2;
					double num19 = array[0];
					while (num13 < num && array2[num13] == num19)
					{
						num13++;
					}
					// The loop stops one past the run's end, so the rank is num - (num13 - 1).
					// Example: [1, 2, 2, 3] with value 2 found at index 1 ends with num13 = 3,
					// giving 4 - 3 + 1 = 2.
					return new FormulaCalcNodeDouble(num - num13 + 1);
				}
				// No tie to the right: the descending rank is num - index, e.g. value 3 at index 3
				// of 4 gives 1.
				return new FormulaCalcNodeDouble(num - num13);
			}
			default:
				return null;
			}
		}

		/// <summary>
		/// Evaluates functions taking up to nRange range arguments from offset on: the paired
		/// statistics, the chi-square test and LINEST/LOGEST. Wrappers are gathered first, paired
		/// functions check that both ranges hold equally many cells, and an algorithm object
		/// computes the result. After the switch every gathered wrapper is marked idle; function
		/// indexes not listed leave the result null.
		/// </summary>
		public static IFormulaCalcNode CalcWn(FunctionIndex func, IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, int offset, int nRange)
		{
			// At most nRange wrappers are kept, however many arguments were passed.
			IRangeDataWrapperFormulaNode[] array = new IRangeDataWrapperFormulaNode[System.Math.Min(arrParam.Length - offset, nRange)];
			// A non-null result means an argument could not be wrapped and is returned as the
			// answer.
			IFormulaCalcNode paramValues = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, offset, array, null, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | 1);
			if (paramValues != null)
			{
				// LINEST and LOGEST answer #VALUE instead of the error itself when either of their
				// first two arguments is a single error cell given as a reference.
				if ((func == FunctionIndex.LOGEST || func == FunctionIndex.LINEST) && array[0] != null && ((array[0].Single && array[0].BaseType == FormulaNodeType.Error && array[0].RefMode == RefMode.Reference) || (array.Length > 1 && array[1] != null && array[1].Single && array[1].BaseType == FormulaNodeType.Error && array[1].RefMode == RefMode.Reference)))
				{
					return FormulaNodeError.ValueInstance;
				}
				return paramValues;
			}
			switch (func)
			{
			case FunctionIndex.CORREL:
			case FunctionIndex.COVAR:
			case FunctionIndex.STEYX:
			case FunctionIndex.COVARIANCE_P:
			case FunctionIndex.COVARIANCE_S:
			{
				IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode2 = array[0];
				int dataCount = rangeDataWrapperFormulaNode2.DataCount;
				// Values are paired cell by cell, so both ranges must hold the same count of
				// cells; otherwise #N/A.
				if (dataCount != array[1].DataCount)
				{
					return FormulaNodeError.NAInstance;
				}
				// Both wrappers and the pair algorithm, which is told the function index and the
				// cell count, go to CalcMatrix.Process1DNumber.
				paramValues = CalcMatrix.Process1DNumber(relInfo, rangeDataWrapperFormulaNode2, array[1], new ParallelAlgorithmCORREL(func, dataCount));
				break;
			}
			case FunctionIndex.FORECAST:
			case FunctionIndex.INTERCEPT:
			case FunctionIndex.SLOPE:
			case FunctionIndex.FORECAST_LINEAR:
				if (array[0].DataCount != array[1].DataCount)
				{
					return FormulaNodeError.NAInstance;
				}
				// The forecast algorithm also receives relInfo and the first argument node itself.
				paramValues = CalcMatrix.Process1DNumber(relInfo, array[0], array[1], new ParallelAlgorithmFORECAST(func, relInfo, arrParam[0]));
				break;
			case FunctionIndex.CHITEST:
			case FunctionIndex.CHISQ_TEST:
				// The chi-square test passes both ranges on without a count check here.
				paramValues = CalcMatrix.Chitest(array[0], array[1], relInfo);
				break;
			case FunctionIndex.PEARSON:
				if (array[0].DataCount != array[1].DataCount)
				{
					return FormulaNodeError.NAInstance;
				}
				paramValues = CalcMatrix.Process1DNumber(relInfo, array[0], array[1], new ParallelAlgorithmPEARSON());
				break;
			case FunctionIndex.SUMXMY2:
				if (array[0].DataCount != array[1].DataCount)
				{
					return FormulaNodeError.NAInstance;
				}
				paramValues = CalcMatrix.Process1DNumber(relInfo, array[0], array[1], new ParallelAlgorithmSUMXMY2());
				break;
			case FunctionIndex.SUMX2MY2:
				if (array[0].DataCount != array[1].DataCount)
				{
					return FormulaNodeError.NAInstance;
				}
				paramValues = CalcMatrix.Process1DNumber(relInfo, array[0], array[1], new ParallelAlgorithmSUMX2MY2());
				break;
			case FunctionIndex.SUMX2PY2:
				if (array[0].DataCount != array[1].DataCount)
				{
					return FormulaNodeError.NAInstance;
				}
				paramValues = CalcMatrix.Process1DNumber(relInfo, array[0], array[1], new ParallelAlgorithmSUMX2PY2());
				break;
			case FunctionIndex.RSQ:
			{
				if (array[0].DataCount != array[1].DataCount)
				{
					return FormulaNodeError.NAInstance;
				}
				// RSQ reuses the Pearson algorithm and squares its coefficient, e.g. 0.8 becomes
				// 0.64; an error result passes through unchanged.
				paramValues = CalcMatrix.Process1DNumber(relInfo, array[0], array[1], new ParallelAlgorithmPEARSON());
				if (paramValues.IsNumericNode)
				{
					double doubleValue2 = ((FormulaCalcNodeDouble)paramValues).DoubleValue;
					paramValues = new FormulaCalcNodeDouble(doubleValue2 * doubleValue2);
				}
				break;
			}
			case FunctionIndex.LINEST:
			case FunctionIndex.LOGEST:
			{
				// Defaults: the constant term is included and no extra statistics are returned.
				bool includeConstant = true;
				bool includeStat = false;
				if (arrParam.Length > 2)
				{
					bool[] array2 = new bool[arrParam.Length - 2];
					IFormulaCalcNode paramValues2 = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 2, array2);
					if (paramValues2 != null)
					{
						return paramValues2;
					}
					// An omitted third argument (a null node) keeps the default of including the
					// constant.
					if (!arrParam[2].IsNullNode)
					{
						includeConstant = array2[0];
					}
					if (array2.Length > 1)
					{
						includeStat = array2[1];
					}
				}
				// Known x values are optional; null is passed when only y values were given.
				paramValues = CalcMatrix.Linest(array[0], array.Length > 1 ? array[1] : null, relInfo, includeConstant, includeStat, func == FunctionIndex.LOGEST);
				break;
			}
			}
			// Entries can be null for omitted optional arguments, so each is checked before being
			// released.
			for (int num = 0; num < array.Length; num++)
			{
				if (array[num] != null)
				{
					array[num].IsIdle = true;
				}
			}
			return paramValues;
		}

		/// <summary>
		/// Evaluates TREND (isGrowth false) and GROWTH (isGrowth true): up to three range arguments
		/// (known y, known x, new x) and an optional constant flag go to CalcMatrix.Trend. Known y
		/// values are required; isArrayRootWrapper is passed through unchanged.
		/// </summary>
		public static IFormulaCalcNode CalcTrendGrowth(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, bool isGrowth, bool isArrayRootWrapper)
		{
			IRangeDataWrapperFormulaNode[] array = new IRangeDataWrapperFormulaNode[System.Math.Min(arrParam.Length, 3)];
			IFormulaCalcNode paramValues = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, array, null, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | 1);
			if (paramValues != null)
			{
				return paramValues;
			}
			// Known y values are missing: release whatever else was gathered and answer #VALUE.
			if (array[0] == null)
			{
				for (int i = 0; i < array.Length; i++)
				{
					if (array[i] != null)
					{
						array[i].IsIdle = true;
					}
				}
				return FormulaNodeError.ValueInstance;
			}
			bool allowExtrapolation = true;
			if (arrParam.Length > 3)
			{
				paramValues = arrParam[3];
				IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode2;
				// In an array formula a non-simple fourth argument is wrapped and only its first
				// element is used.
				if (relInfo.IsArrayFormula && !paramValues.SimpleValue)
				{
					rangeDataWrapperFormulaNode2 = paramValues.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
					paramValues = rangeDataWrapperFormulaNode2.GetValue(0, 0);
					rangeDataWrapperFormulaNode2.IsIdle = true;
				}
				else
				{
					paramValues = paramValues.GetSingleValue(relInfo);
				}
				switch (paramValues.NodeType)
				{
				case FormulaNodeType.Error:
				{
					for (int k = 0; k < array.Length; k++)
					{
						if (array[k] != null)
						{
							array[k].IsIdle = true;
						}
					}
					return paramValues;
				}
				case FormulaNodeType.Boolean:
					allowExtrapolation = ((FormulaNodeBoolean)paramValues).BooleanValue;
					break;
				// Any number, including 0, leaves the constant enabled; only a Boolean can switch
				// it off.
				case FormulaNodeType.Double:
					allowExtrapolation = true;
					break;
				// A constant argument that is neither an error, a Boolean nor a number is #REF.
				default:
				{
					for (int j = 0; j < array.Length; j++)
					{
						if (array[j] != null)
						{
							array[j].IsIdle = true;
						}
					}
					return FormulaNodeError.RefInstance;
				}
				}
			}
			paramValues = CalcMatrix.Trend(array[0], array.Length > 1 ? array[1] : null, array.Length > 2 ? array[2] : null, relInfo, allowExtrapolation, isGrowth, isArrayRootWrapper);
			for (int l = 0; l < array.Length; l++)
			{
				if (array[l] != null)
				{
					array[l].IsIdle = true;
				}
			}
			return paramValues;
		}

		/// <summary>
		/// Evaluates MDETERM (mdeterm true) or MINVERSE: the argument is read into a dense
		/// row-by-column array of numbers and CalcMatrix computes the determinant or the inverse.
		/// </summary>
		public static IFormulaCalcNode CalcDoubleMatrix(bool mdeterm, IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
		{
			IFormulaCalcNode formulaCalcNode = arrParam[0];
			// An omitted matrix is #VALUE; an error argument is returned as it is.
			if (formulaCalcNode.IsNullNode)
			{
				return FormulaNodeError.ValueInstance;
			}
			if (formulaCalcNode.IsErrorNode)
			{
				return formulaCalcNode;
			}
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = formulaCalcNode.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
			if (rangeDataWrapperFormulaNode.BaseType == FormulaNodeType.Error)
			{
				return rangeDataWrapperFormulaNode.GetValue(0, 0);
			}
			// The determinant needs a square matrix; the inverse leaves shape handling to
			// CalcMatrix.MInverse.
			if (mdeterm && rangeDataWrapperFormulaNode.RowCount != rangeDataWrapperFormulaNode.ColumnCount)
			{
				rangeDataWrapperFormulaNode.IsIdle = true;
				return FormulaNodeError.ValueInstance;
			}
			double[][] array = new double[rangeDataWrapperFormulaNode.RowCount][];
			int columnCount = rangeDataWrapperFormulaNode.ColumnCount;
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = new double[columnCount];
			}
			rangeDataWrapperFormulaNode.ResetIterator();
			FormulaValueOptions formulaValueOptions = new FormulaValueOptions();
			formulaValueOptions.AcceptedType = FormulaValueAcceptedType.NUMERIC;
			formulaValueOptions.ErrorOnReject = FormulaNodeError.ValueInstance;
			formulaValueOptions.SetErrorOnError(setErrorOnError: true, null);
			formulaCalcNode = rangeDataWrapperFormulaNode.ToDoubleArray(array, relInfo, formulaValueOptions);
			rangeDataWrapperFormulaNode.IsIdle = true;
			if (formulaCalcNode != null)
			{
				return formulaCalcNode;
			}
			if (mdeterm)
			{
				return new FormulaCalcNodeDouble(CalcMatrix.MDETERM(array));
			}
			// A null inverse is answered with an array of the input's size filled with #NUM, so
			// every output cell shows the error.
			double[][] dArray = CalcMatrix.MInverse(array);
			if (dArray == null)
			{
				return new FormulaCalcNodeArrayEmpty(FormulaNodeError.NumInstance, array[0].Length, array.Length, RefMode.Value, FormulaNodeType.Function, isFullColumn: false);
			}
			return new FormulaCalcNodeArray2D(new FormulaArray2DDouble(dArray), RefMode.Value, FormulaNodeType.Function);
		}

		/// <summary>
		/// Multiplies two matrices; the first one's column count must equal the second one's row
		/// count. The shapes choose the path: 1x1 by 1x1 is a scalar, row by column a dot product,
		/// a scalar by a vector goes to MMULT1D, row by matrix and matrix by column repeat dot
		/// products, column by row is an outer product, and the general case uses a triple loop
		/// over dense copies.
		/// </summary>
		public static IFormulaCalcNode CalcMMULT(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
		{
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = arrParam[0].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
			if (rangeDataWrapperFormulaNode.BaseType == FormulaNodeType.Error)
			{
				return rangeDataWrapperFormulaNode.GetValue(0, 0);
			}
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode2 = arrParam[1].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
			if (rangeDataWrapperFormulaNode2.BaseType == FormulaNodeType.Error)
			{
				return rangeDataWrapperFormulaNode2.GetValue(0, 0);
			}
			// Inner sizes differ: #VALUE. Example: 2x3 by 3x4 passes and gives 2x4, while 2x3 by
			// 2x3 fails.
			if (rangeDataWrapperFormulaNode.ColumnCount != rangeDataWrapperFormulaNode2.RowCount)
			{
				rangeDataWrapperFormulaNode.IsIdle = true;
				rangeDataWrapperFormulaNode2.IsIdle = true;
				return FormulaNodeError.ValueInstance;
			}
			if (rangeDataWrapperFormulaNode.SingleRow)
			{
				if (rangeDataWrapperFormulaNode2.SingleColumn)
				{
					IFormulaCalcNode formulaCalcNode;
					if (rangeDataWrapperFormulaNode.SingleColumn)
					{
						rangeDataWrapperFormulaNode.IsIdle = true;
						rangeDataWrapperFormulaNode2.IsIdle = true;
						// Both operands are 1x1: the two values are multiplied directly; an error
						// value is returned, any other non-number is #VALUE.
						IFormulaCalcNode singleValue = rangeDataWrapperFormulaNode.GetValue(0, 0).GetSingleValue(relInfo);
						if (singleValue.IsErrorNode)
						{
							return singleValue;
						}
						if (!singleValue.IsNumericNode)
						{
							return FormulaNodeError.ValueInstance;
						}
						IFormulaCalcNode singleValue2 = rangeDataWrapperFormulaNode2.GetValue(0, 0).GetSingleValue(relInfo);
						if (singleValue2.IsErrorNode)
						{
							return singleValue2;
						}
						if (!singleValue2.IsNumericNode)
						{
							return FormulaNodeError.ValueInstance;
						}
						return new FormulaCalcNodeDouble(((FormulaCalcNodeDouble)singleValue).DoubleValue * ((FormulaCalcNodeDouble)singleValue2).DoubleValue);
					}
					rangeDataWrapperFormulaNode.ResetIterator();
					rangeDataWrapperFormulaNode2.ResetIterator();
					// 1xN by Nx1 gives one number: the MMULT algorithm accumulates the pairwise
					// products.
					formulaCalcNode = CalcMatrix.Process1DNumber(relInfo, rangeDataWrapperFormulaNode, rangeDataWrapperFormulaNode2, new ParallelAlgorithmMMULT());
					rangeDataWrapperFormulaNode.IsIdle = true;
					rangeDataWrapperFormulaNode2.IsIdle = true;
					return formulaCalcNode;
				}
				if (rangeDataWrapperFormulaNode.SingleColumn)
				{
					// A 1x1 first operand by a 1xN row: every element is scaled by the scalar.
					return MMULT1D(rangeDataWrapperFormulaNode, rangeDataWrapperFormulaNode2, relInfo);
				}
				// 1xN by NxM: one dot product per column of the second matrix, giving a 1xM row.
				double[] array = new double[rangeDataWrapperFormulaNode2.ColumnCount];
				ParallelAlgorithmMMULT alg = new ParallelAlgorithmMMULT();
				for (int i = 0; i < array.Length; i++)
				{
					rangeDataWrapperFormulaNode.ResetIterator();
					IRangeDataWrapperFormulaNode singleColumn = rangeDataWrapperFormulaNode2.GetSingleColumn(i);
					singleColumn.ResetIterator();
					// The same algorithm object serves every column, so it is reset and the first
					// wrapper's iterator rewound on each pass.
					alg.Reset();
					IFormulaCalcNode formulaCalcNode2 = CalcMatrix.Process1DNumber(relInfo, rangeDataWrapperFormulaNode, singleColumn, alg);
					singleColumn.IsIdle = true;
					if (formulaCalcNode2.IsErrorNode)
					{
						rangeDataWrapperFormulaNode.IsIdle = true;
						rangeDataWrapperFormulaNode2.IsIdle = true;
						return formulaCalcNode2;
					}
					array[i] = ((FormulaCalcNodeDouble)formulaCalcNode2).DoubleValue;
				}
				rangeDataWrapperFormulaNode.IsIdle = true;
				rangeDataWrapperFormulaNode2.IsIdle = true;
				return new FormulaCalcNodeArray1D(new FormulaArray1DDouble(array), singleColumn: false, RefMode.Value, FormulaNodeType.Function);
			}
			if (rangeDataWrapperFormulaNode.SingleColumn)
			{
				if (rangeDataWrapperFormulaNode2.SingleColumn)
				{
					// Nx1 by 1x1: the column is scaled by the scalar.
					return MMULT1D(rangeDataWrapperFormulaNode, rangeDataWrapperFormulaNode2, relInfo);
				}
				// Nx1 by 1xM: outer product, cell [j][k] = a[j] × b[k]; both vectors are read
				// densely as numbers, a non-number failing as #VALUE.
				double[] array2 = new double[rangeDataWrapperFormulaNode.RowCount];
				rangeDataWrapperFormulaNode.ResetIterator();
				FormulaValueOptions formulaValueOptions = new FormulaValueOptions();
				formulaValueOptions.AcceptedType = FormulaValueAcceptedType.NUMERIC;
				formulaValueOptions.ErrorOnReject = FormulaNodeError.ValueInstance;
				formulaValueOptions.SetErrorOnError(setErrorOnError: true, null);
				IFormulaCalcNode formulaCalcNode3 = rangeDataWrapperFormulaNode.ToDoubleArray(array2, relInfo, formulaValueOptions);
				rangeDataWrapperFormulaNode.IsIdle = true;
				if (formulaCalcNode3.IsErrorNode)
				{
					rangeDataWrapperFormulaNode2.IsIdle = true;
					return formulaCalcNode3;
				}
				double[] array3 = new double[rangeDataWrapperFormulaNode2.ColumnCount];
				rangeDataWrapperFormulaNode2.ResetIterator();
				formulaCalcNode3 = rangeDataWrapperFormulaNode2.ToDoubleArray(array3, relInfo, formulaValueOptions);
				rangeDataWrapperFormulaNode2.IsIdle = true;
				if (formulaCalcNode3.IsErrorNode)
				{
					return formulaCalcNode3;
				}
				double[][] array4 = new double[array2.Length][];
				for (int j = 0; j < array4.Length; j++)
				{
					double[] array5 = new double[array3.Length];
					array4[j] = array5;
					double num = array2[j];
					for (int k = 0; k < array5.Length; k++)
					{
						array5[k] = num * array3[k];
					}
				}
				return new FormulaCalcNodeArray2D(new FormulaArray2DDouble(array4), RefMode.Value, FormulaNodeType.Function);
			}
			// NxK by Kx1: one dot product per row of the first matrix, giving an Nx1 column.
			if (rangeDataWrapperFormulaNode2.SingleColumn)
			{
				double[] array6 = new double[rangeDataWrapperFormulaNode.RowCount];
				ParallelAlgorithmMMULT alg2 = new ParallelAlgorithmMMULT();
				for (int l = 0; l < array6.Length; l++)
				{
					rangeDataWrapperFormulaNode2.ResetIterator();
					IRangeDataWrapperFormulaNode singleRow = rangeDataWrapperFormulaNode.GetSingleRow(l);
					singleRow.ResetIterator();
					alg2.Reset();
					IFormulaCalcNode formulaCalcNode4 = CalcMatrix.Process1DNumber(relInfo, singleRow, rangeDataWrapperFormulaNode2, alg2);
					singleRow.IsIdle = true;
					if (formulaCalcNode4.IsErrorNode)
					{
						rangeDataWrapperFormulaNode.IsIdle = true;
						rangeDataWrapperFormulaNode2.IsIdle = true;
						return formulaCalcNode4;
					}
					array6[l] = ((FormulaCalcNodeDouble)formulaCalcNode4).DoubleValue;
				}
				rangeDataWrapperFormulaNode.IsIdle = true;
				rangeDataWrapperFormulaNode2.IsIdle = true;
				return new FormulaCalcNodeArray1D(new FormulaArray1DDouble(array6), singleColumn: true, RefMode.Value, FormulaNodeType.Function);
			}
			// General case: both operands are copied into dense arrays, any non-number failing as
			// #VALUE.
			double[][] array7 = new double[rangeDataWrapperFormulaNode.RowCount][];
			int columnCount = rangeDataWrapperFormulaNode.ColumnCount;
			for (int m = 0; m < array7.Length; m++)
			{
				array7[m] = new double[columnCount];
			}
			rangeDataWrapperFormulaNode.ResetIterator();
			FormulaValueOptions formulaValueOptions2 = new FormulaValueOptions();
			formulaValueOptions2.AcceptedType = FormulaValueAcceptedType.NUMERIC;
			formulaValueOptions2.ErrorOnReject = FormulaNodeError.ValueInstance;
			formulaValueOptions2.SetErrorOnError(setErrorOnError: true, null);
			IFormulaCalcNode formulaCalcNode5 = rangeDataWrapperFormulaNode.ToDoubleArray(array7, relInfo, formulaValueOptions2);
			rangeDataWrapperFormulaNode.IsIdle = true;
			if (formulaCalcNode5 != null)
			{
				rangeDataWrapperFormulaNode2.IsIdle = true;
				return formulaCalcNode5;
			}
			double[][] array8 = new double[rangeDataWrapperFormulaNode2.RowCount][];
			// columnCount now holds the second matrix's width, which is also the width of the
			// product.
			columnCount = rangeDataWrapperFormulaNode2.ColumnCount;
			for (int n = 0; n < array8.Length; n++)
			{
				array8[n] = new double[columnCount];
			}
			rangeDataWrapperFormulaNode2.ResetIterator();
			formulaCalcNode5 = rangeDataWrapperFormulaNode2.ToDoubleArray(array8, relInfo, formulaValueOptions2);
			rangeDataWrapperFormulaNode2.IsIdle = true;
			if (formulaCalcNode5 != null)
			{
				return formulaCalcNode5;
			}
			double[][] array9 = new double[array7.Length][];
			for (int num2 = 0; num2 < array9.Length; num2++)
			{
				double[] array10 = new double[columnCount];
				array9[num2] = array10;
				double[] array11 = array7[num2];
				for (int num3 = 0; num3 < array10.Length; num3++)
				{
					double num4 = 0.0;
					for (int num5 = 0; num5 < array11.Length; num5++)
					{
						// Sum over the inner index: result[i][j] = Σ a[i][k] × b[k][j]. Example:
						// [1, 2] by the column [3, 4] gives 1×3 + 2×4 = 11.
						num4 += array11[num5] * array8[num5][num3];
					}
					array10[num3] = num4;
				}
			}
			return new FormulaCalcNodeArray2D(new FormulaArray2DDouble(array9), RefMode.Value, FormulaNodeType.Function);
		}

		/// <summary>
		/// Scales a vector by a 1x1 operand: whichever wrapper is Single supplies the scalar and
		/// the other is the vector. The vector is read in sparse iteration order; positions the
		/// iterator skips are filled with the wrapper's default value, converted once on first
		/// need. An error or a non-number among the values met stops with an error result.
		/// </summary>
		private static IFormulaCalcNode MMULT1D(IRangeDataWrapperFormulaNode wrapper1, IRangeDataWrapperFormulaNode wrapper2, FormulaCalcRelInfo relInfo)
		{
			double[] array;
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode;
			double num;
			// wrapper1 is the scalar on the left, so wrapper2 is the vector.
			if (wrapper1.Single)
			{
				wrapper1.IsIdle = true;
				IFormulaCalcNode singleValue = wrapper1.GetValue(0, 0).GetSingleValue(relInfo);
				if (singleValue.IsErrorNode)
				{
					wrapper2.IsIdle = true;
					return singleValue;
				}
				if (!singleValue.IsNumericNode)
				{
					wrapper2.IsIdle = true;
					return FormulaNodeError.ValueInstance;
				}
				num = ((FormulaCalcNodeDouble)singleValue).DoubleValue;
				rangeDataWrapperFormulaNode = wrapper2;
				array = new double[rangeDataWrapperFormulaNode.DataCount];
			}
			else
			{
				wrapper2.IsIdle = true;
				IFormulaCalcNode singleValue2 = wrapper2.GetValue(0, 0).GetSingleValue(relInfo);
				if (singleValue2.IsErrorNode)
				{
					wrapper1.IsIdle = true;
					return singleValue2;
				}
				if (!singleValue2.IsNumericNode)
				{
					wrapper1.IsIdle = true;
					return FormulaNodeError.ValueInstance;
				}
				num = ((FormulaCalcNodeDouble)singleValue2).DoubleValue;
				rangeDataWrapperFormulaNode = wrapper1;
				array = new double[rangeDataWrapperFormulaNode.DataCount];
			}
			int num2 = 0;
			rangeDataWrapperFormulaNode.ResetIterator();
			// flag stays true until the default value has been converted; num3 then holds it,
			// already multiplied by the scalar in the general branch.
			bool flag = true;
			double num3 = 0.0;
			// A scalar of exactly 1 copies values without multiplying.
			if (num == 1.0)
			{
				while (rangeDataWrapperFormulaNode.MoveNext())
				{
					// The iterator skipped cells: positions from num2 up to the current DataIndex
					// receive the default value.
					if (rangeDataWrapperFormulaNode.DataIndex != num2)
					{
						if (flag)
						{
							IFormulaCalcNode singleValue3 = rangeDataWrapperFormulaNode.DefaultValue.GetSingleValue(relInfo);
							if (singleValue3.IsErrorNode)
							{
								rangeDataWrapperFormulaNode.IsIdle = true;
								return singleValue3;
							}
							if (!singleValue3.IsNumericNode)
							{
								rangeDataWrapperFormulaNode.IsIdle = true;
								return FormulaNodeError.ValueInstance;
							}
							flag = false;
							num3 = ((FormulaCalcNodeDouble)singleValue3).DoubleValue;
						}
						PalArrayUtil.Fill(array, num2, rangeDataWrapperFormulaNode.DataIndex, num3);
						num2 = rangeDataWrapperFormulaNode.DataIndex;
					}
					IFormulaCalcNode singleValue4 = rangeDataWrapperFormulaNode.Current.GetSingleValue(relInfo);
					if (singleValue4.IsErrorNode)
					{
						rangeDataWrapperFormulaNode.IsIdle = true;
						return singleValue4;
					}
					if (!singleValue4.IsNumericNode)
					{
						rangeDataWrapperFormulaNode.IsIdle = true;
						return FormulaNodeError.ValueInstance;
					}
					array[num2++] = ((FormulaCalcNodeDouble)singleValue4).DoubleValue;
				}
				// Cells after the last one visited take the default value as well.
				if (num2 < array.Length)
				{
					if (flag)
					{
						IFormulaCalcNode singleValue5 = rangeDataWrapperFormulaNode.DefaultValue.GetSingleValue(relInfo);
						if (singleValue5.IsErrorNode)
						{
							rangeDataWrapperFormulaNode.IsIdle = true;
							return singleValue5;
						}
						if (!singleValue5.IsNumericNode)
						{
							rangeDataWrapperFormulaNode.IsIdle = true;
							return FormulaNodeError.ValueInstance;
						}
						flag = false;
						num3 = ((FormulaCalcNodeDouble)singleValue5).DoubleValue;
					}
					PalArrayUtil.Fill(array, num2, array.Length, num3);
				}
			}
			else
			{
				while (rangeDataWrapperFormulaNode.MoveNext())
				{
					if (rangeDataWrapperFormulaNode.DataIndex != num2)
					{
						if (flag)
						{
							IFormulaCalcNode singleValue6 = rangeDataWrapperFormulaNode.DefaultValue.GetSingleValue(relInfo);
							if (singleValue6.IsErrorNode)
							{
								rangeDataWrapperFormulaNode.IsIdle = true;
								return singleValue6;
							}
							if (!singleValue6.IsNumericNode)
							{
								rangeDataWrapperFormulaNode.IsIdle = true;
								return FormulaNodeError.ValueInstance;
							}
							flag = false;
							num3 = ((FormulaCalcNodeDouble)singleValue6).DoubleValue * num;
						}
						PalArrayUtil.Fill(array, num2, rangeDataWrapperFormulaNode.DataIndex, num3);
						num2 = rangeDataWrapperFormulaNode.DataIndex;
					}
					IFormulaCalcNode singleValue7 = rangeDataWrapperFormulaNode.Current.GetSingleValue(relInfo);
					if (singleValue7.IsErrorNode)
					{
						rangeDataWrapperFormulaNode.IsIdle = true;
						return singleValue7;
					}
					if (!singleValue7.IsNumericNode)
					{
						rangeDataWrapperFormulaNode.IsIdle = true;
						return FormulaNodeError.ValueInstance;
					}
					array[num2++] = ((FormulaCalcNodeDouble)singleValue7).DoubleValue * num;
				}
				if (num2 < array.Length)
				{
					if (flag)
					{
						IFormulaCalcNode singleValue8 = rangeDataWrapperFormulaNode.DefaultValue.GetSingleValue(relInfo);
						if (singleValue8.IsErrorNode)
						{
							rangeDataWrapperFormulaNode.IsIdle = true;
							return singleValue8;
						}
						if (!singleValue8.IsNumericNode)
						{
							rangeDataWrapperFormulaNode.IsIdle = true;
							return FormulaNodeError.ValueInstance;
						}
						num3 = ((FormulaCalcNodeDouble)singleValue8).DoubleValue * num;
					}
					PalArrayUtil.Fill(array, num2, array.Length, num3);
				}
			}
			rangeDataWrapperFormulaNode.IsIdle = true;
			// The result's singleColumn flag is wrapper2.Single, which is true exactly when the
			// scalar was the right operand and the vector came from wrapper1.
			return new FormulaCalcNodeArray1D(new FormulaArray1DDouble(array), wrapper2.Single, RefMode.Value, FormulaNodeType.Function);
		}

		/// <summary>
		/// Counts how many numbers of the data argument fall into each bin of the bins argument,
		/// returning a column with one count per bin plus a final count for values above the
		/// largest bin. Bins are read as numbers, sorted with a position map when out of order, and
		/// each data number is placed by binary search.
		/// </summary>
		public static IFormulaCalcNode CalcFREQUENCY(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
		{
			IFormulaCalcNode formulaCalcNode = arrParam[0];
			if (formulaCalcNode.IsNullNode)
			{
				return FormulaNodeError.ValueInstance;
			}
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = formulaCalcNode.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
			if (rangeDataWrapperFormulaNode.BaseType == FormulaNodeType.Error)
			{
				return rangeDataWrapperFormulaNode.GetValue(0, 0);
			}
			formulaCalcNode = arrParam[1];
			if (formulaCalcNode.IsNullNode)
			{
				return FormulaNodeError.ValueInstance;
			}
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode2 = formulaCalcNode.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
			if (rangeDataWrapperFormulaNode2.BaseType == FormulaNodeType.Error)
			{
				rangeDataWrapperFormulaNode.IsIdle = true;
				return rangeDataWrapperFormulaNode2.GetValue(0, 0);
			}
			// The bins wrapper is passed through ToDefaultNull before being read.
			rangeDataWrapperFormulaNode2 = RangeDataWrapperDefaultNull.ToDefaultNull(rangeDataWrapperFormulaNode2, relInfo);
			double[] array = new double[rangeDataWrapperFormulaNode2.MaxEnumerableDataIndex + 1];
			rangeDataWrapperFormulaNode2.ResetIterator();
			FormulaValueOptions formulaValueOptions = new FormulaValueOptions();
			formulaValueOptions.AcceptedType = FormulaValueAcceptedType.NUMERIC;
			formulaValueOptions.ShrinkArray = true;
			formulaCalcNode = rangeDataWrapperFormulaNode2.ToDoubleArray(array, relInfo, formulaValueOptions);
			rangeDataWrapperFormulaNode2.IsIdle = true;
			rangeDataWrapperFormulaNode2 = null;
			rangeDataWrapperFormulaNode = RangeDataWrapperDefaultNull.ToDefaultNull(rangeDataWrapperFormulaNode, relInfo);
			// Reading the bins failed: an error among the data values is returned in preference,
			// otherwise the bins error.
			if (formulaCalcNode.IsErrorNode)
			{
				rangeDataWrapperFormulaNode.ResetIterator();
				while (rangeDataWrapperFormulaNode.MoveNext())
				{
					IFormulaCalcNode singleValue = rangeDataWrapperFormulaNode.Current.GetSingleValue(relInfo);
					if (singleValue.IsErrorNode)
					{
						rangeDataWrapperFormulaNode.IsIdle = true;
						return singleValue;
					}
				}
				rangeDataWrapperFormulaNode.IsIdle = true;
				return formulaCalcNode;
			}
			int num = (int)((FormulaCalcNodeDouble)formulaCalcNode).DoubleValue;
			int[] array2 = null;
			// Scans from the end for any descending pair, so only unsorted bins pay for the merge
			// sort. Example: bins [30, 10, 20] have 30 > 10 and are sorted to [10, 20, 30], with
			// array2 filled alongside.
			if (num > 0)
			{
				for (int num2 = num - 2; num2 > -1; num2--)
				{
					if (array[num2] > array[num2 + 1])
					{
						array2 = new int[num];
						CollectionUtil.MergeSort(array, 0, num, array2, 0);
						break;
					}
				}
			}
			// One counter per bin plus one for values above every bin.
			int[] array3 = new int[num + 1];
			rangeDataWrapperFormulaNode.ResetIterator();
			while (rangeDataWrapperFormulaNode.MoveNext())
			{
				IFormulaCalcNode singleValue2 = rangeDataWrapperFormulaNode.Current.GetSingleValue(relInfo);
				// Only numbers and errors matter: other value types are skipped, and the first
				// error met is the result.
				switch (singleValue2.NodeType)
				{
				case FormulaNodeType.Error:
					return singleValue2;
				case FormulaNodeType.Double:
					// No usable bins: every number lands in the single overflow slot.
					if (num < 1)
					{
						array3[0]++;
					}
					else
					{
						// An exact match counts in that bin. A miss gives the complement of the
						// insertion point, so -num3 - 1 is the first bin above the value. Example:
						// bins [10, 20] put 15 in slot 1, 25 in slot 2 and 10 in slot 0.
						int num3 = System.Array.BinarySearch(array, 0, num, ((FormulaCalcNodeDouble)singleValue2).DoubleValue);
						if (num3 < 0)
						{
							array3[-num3 - 1]++;
						}
						else
						{
							array3[num3]++;
						}
					}
					break;
				}
			}
			rangeDataWrapperFormulaNode.IsIdle = true;
			rangeDataWrapperFormulaNode = null;
			// Bins were sorted: each count is moved to the position that the merge sort's index
			// array gives for that sorted bin, while the overflow count stays last.
			if (array2 != null)
			{
				int[] array4 = new int[array3.Length];
				array4[num] = array3[num];
				for (int num4 = num - 1; num4 > -1; num4--)
				{
					array4[array2[num4]] = array3[num4];
				}
				array3 = array4;
			}
			// Counts are returned as a column array.
			return new FormulaCalcNodeArray1D(new FormulaArray1DInt(array3), singleColumn: true, RefMode.Value, FormulaNodeType.Function);
		}

		/// <summary>
		/// Evaluates PROB: argument 0 holds the x values, argument 1 their probabilities, arguments
		/// 2 and 3 the lower and optional upper limit. The two ranges are joined into a combined 1D
		/// wrapper whose CombinedAlgorithmPROB shares a two-slot cache with
		/// StatisticsAlgorithmPROB, which accumulates the result.
		/// </summary>
		internal static IFormulaCalcNode CalcPROB(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
		{
			IRangeDataWrapperFormulaNode[] array = new IRangeDataWrapperFormulaNode[2];
			// FormulaNodeError.NAInstance is handed to GetParamValues together with the wrappers;
			// on failure any wrapper already made is released.
			IFormulaCalcNode paramValues = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, array, FormulaNodeError.NAInstance, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
			if (paramValues != null)
			{
				if (array[0] != null)
				{
					array[0].IsIdle = true;
				}
				if (array[1] != null)
				{
					array[1].IsIdle = true;
				}
				return paramValues;
			}
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = array[0];
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode2 = array[1];
			int dataCount = rangeDataWrapperFormulaNode.DataCount;
			// Every x needs a probability: unequal cell counts are #N/A.
			if (dataCount != rangeDataWrapperFormulaNode2.DataCount)
			{
				rangeDataWrapperFormulaNode.IsIdle = true;
				rangeDataWrapperFormulaNode2.IsIdle = true;
				return FormulaNodeError.NAInstance;
			}
			double[] array2 = new double[arrParam.Length - 2];
			paramValues = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 2, array2, FormulaValueAcceptedType.SBN);
			// The limits failed to convert: an error inside the x range, then one inside the
			// probability range, is reported before the limits' own error.
			if (paramValues != null)
			{
				dataCount = rangeDataWrapperFormulaNode.ToFirstError(relInfo, isIdle: true);
				if (dataCount > -1)
				{
					paramValues = rangeDataWrapperFormulaNode.GetValueBySequence(dataCount);
				}
				else
				{
					dataCount = rangeDataWrapperFormulaNode2.ToFirstError(relInfo, isIdle: true);
					if (dataCount > -1)
					{
						paramValues = rangeDataWrapperFormulaNode2.GetValueBySequence(dataCount);
					}
				}
				rangeDataWrapperFormulaNode.IsIdle = true;
				rangeDataWrapperFormulaNode2.IsIdle = true;
				return paramValues;
			}
			IFormulaCalcNode[] cache = new IFormulaCalcNode[2];
			CombinedAlgorithmPROB parallelCombinedAlg = new CombinedAlgorithmPROB(cache);
			IRangeDataWrapperFormulaNode combined1DWrapper = RangeDataWrapperUtil.GetCombined1DWrapper(RefMode.Value, FormulaNodeType.Function, rangeDataWrapperFormulaNode, rangeDataWrapperFormulaNode2, relInfo, parallelCombinedAlg);
			// With two limits the two-limit constructor is used; with one, the single-limit one.
			StatisticsAlgorithmPROB statisticsAlgorithmPROB = (array2.Length > 1) ? new StatisticsAlgorithmPROB(array2[0], array2[1], cache) : new StatisticsAlgorithmPROB(array2[0], cache);
			combined1DWrapper.ResetIterator();
			// skipError lets the walk continue past error cells; a non-null error result still
			// ends evaluation.
			paramValues = RangeDataWrapperUtil.Process(combined1DWrapper, statisticsAlgorithmPROB, relInfo, containsSingleRecursion: false, idleConsumed: true, skipError: true);
			if (paramValues != null && paramValues.IsErrorNode)
			{
				return paramValues;
			}
			return statisticsAlgorithmPROB.Result;
		}

		/// <summary>
		/// Compounds a principal through a schedule of rates: principal × Π(1 + rate). Example:
		/// 1000 with rates 0.1 and 0.2 gives 1000 × 1.1 × 1.2 = 1320.
		/// </summary>
		public static IFormulaCalcNode CalcFVSCHEDULE(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
		{
			// Either argument omitted: #N/A.
			if (arrParam[0].IsNullNode || arrParam[1].IsNullNode)
			{
				return FormulaNodeError.NAInstance;
			}
			double[] array = new double[1];
			IFormulaCalcNode paramValues = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, array, FormulaValueAcceptedType.SBN);
			if (paramValues != null)
			{
				return paramValues;
			}
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = arrParam[1].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
			if (rangeDataWrapperFormulaNode.BaseType == FormulaNodeType.Error)
			{
				return rangeDataWrapperFormulaNode.GetValue(0, 0);
			}
			double num = array[0];
			rangeDataWrapperFormulaNode = RangeDataWrapperDefaultNull.ToDefaultNull(rangeDataWrapperFormulaNode, relInfo);
			rangeDataWrapperFormulaNode.ResetIterator();
			while (rangeDataWrapperFormulaNode.MoveNext())
			{
				// Conversion accepts null cells; any value that cannot become a number gives
				// #VALUE.
				FormulaCalcNodeDouble formulaCalcNodeDouble = rangeDataWrapperFormulaNode.Current.ToDoubleValue(relInfo, FormulaValueAcceptedType.NULL);
				if (formulaCalcNodeDouble == null)
				{
					return FormulaNodeError.ValueInstance;
				}
				num *= 1.0 + formulaCalcNodeDouble.DoubleValue;
			}
			rangeDataWrapperFormulaNode.IsIdle = true;
			return new FormulaCalcNodeDouble(num);
		}

		/// <summary>
		/// Builds a Criteria through the factory from one criteria argument. Numbers, Booleans and
		/// errors become typed criteria with code 11, a blank becomes the number 0, and an empty
		/// string a string criteria. Other text is checked for a leading comparison operator, which
		/// chooses the code passed on, and the remaining text is converted by ToCriteriaOperand.
		/// </summary>
		internal static Criteria ParseCriteria(IFormulaCalcNode criteriaKey, FormulaCalcRelInfo relInfo, ICriteriaFactory factory)
		{
			criteriaKey = criteriaKey.GetSingleValue(relInfo);
			switch (criteriaKey.NodeType)
			{
			case FormulaNodeType.Double:
				return factory.GetNumberCriteria(11, ((FormulaCalcNodeDouble)criteriaKey).DoubleValue, relInfo);
			case FormulaNodeType.String:
				if (((FormulaCalcNodeString)criteriaKey).IsEmpty)
				{
					return factory.GetStringCriteria(11, FormulaCalcNodeString.VALUENODE_EMPTY, relInfo);
				}
				break;
			case FormulaNodeType.Boolean:
				return factory.GetBooleanCriteria(11, ((FormulaNodeBoolean)criteriaKey).BooleanValue, relInfo);
			case FormulaNodeType.Error:
				return factory.GetErrorCriteria(11, (FormulaNodeError)criteriaKey, relInfo);
			// A blank criteria argument is treated like the number 0.
			case FormulaNodeType.Null:
				return factory.GetNumberCriteria(11, 0.0, relInfo);
			}
			// A string reaching here is non-empty, because the empty string returned above.
			string text = criteriaKey.NodeValue.ToString();
			byte arg;
			switch (text[0])
			{
			// ">=" gives code 12 and drops two characters, a lone ">" gives 13 and drops one; e.g.
			// ">=5" yields code 12 with operand "5".
			case '>':
				if (text.Length > 1 && text[1] == '=')
				{
					arg = 12;
					text = text.Substring(2);
				}
				else
				{
					arg = 13;
					text = text.Substring(1);
				}
				break;
			// "<=" gives 10, "<>" gives 14 and "<" gives 9. "<>" with nothing after it asks for a
			// null criteria, and a lone "<" gives a string criteria against the empty string with
			// code 9.
			case '<':
				if (text.Length > 1)
				{
					switch (text[1])
					{
					case '=':
						arg = 10;
						text = text.Substring(2);
						break;
					case '>':
						arg = 14;
						if (text.Length == 2)
						{
							return factory.GetNullCriteria(arg, relInfo);
						}
						text = text.Substring(2);
						break;
					default:
						arg = 9;
						text = text.Substring(1);
						break;
					}
				}
				else
				{
					return factory.GetStringCriteria(9, FormulaCalcNodeString.VALUENODE_EMPTY, relInfo);
				}
				break;
			// "=" alone gives a null criteria with code 11; "=abc" compares with "abc".
			case '=':
				arg = 11;
				if (text.Length == 1)
				{
					return factory.GetNullCriteria(arg, relInfo);
				}
				text = text.Substring(1);
				break;
			// No operator: the whole text is the operand, with code 11.
			default:
				arg = 11;
				break;
			}
			return factory.GetCriteria(arg, FormulaNodeValueUtil.ToCriteriaOperand(text, relInfo), relInfo);
		}

		/// <summary>
		/// Evaluates the single-criterion sum and average: argument 0 is the criteria range,
		/// argument 1 the criteria, argument 2 the optional range whose numbers are summed. Without
		/// a distinct sum range the criteria range is summed itself; otherwise a criteria wrapper
		/// is combined with the sum range, or both sparse wrappers are walked together.
		/// GetStatisticsResultForIf turns sum and count into the result.
		/// </summary>
		public static IFormulaCalcNode CalcStatisticsIF(FunctionIndex func, IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
		{
			// The criteria range must resolve to a reference; any other node is returned as the
			// result.
			IFormulaCalcNode formulaCalcNode = FormulaNodeValueUtil.RequireReference(arrParam[0], relInfo);
			if (formulaCalcNode.NodeType != FormulaNodeType.Reference)
			{
				return formulaCalcNode;
			}
			FormulaCalcNodeReference formulaCalcNodeReference = (FormulaCalcNodeReference)formulaCalcNode;
			Criteria criteria = ParseCriteria(arrParam[1], relInfo, new CriteriaFactoryIfs());
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = null;
			// flag becomes true when a separate sum range must be read; it is cleared again when
			// the sum range starts at the same cell on the same sheet, and then only the criteria
			// range is read.
			bool flag = false;
			if (arrParam.Length > 2)
			{
				RangeReference rangeReference = formulaCalcNodeReference.RangeReference;
				formulaCalcNode = FormulaNodeValueUtil.RequireReference(arrParam[2], relInfo);
				if (formulaCalcNode.NodeType != FormulaNodeType.Reference)
				{
					return formulaCalcNode;
				}
				flag = true;
				RangeReference rangeReference2 = ((FormulaCalcNodeReference)formulaCalcNode).RangeReference;
				if (rangeReference.StartRow == rangeReference2.StartRow && rangeReference.StartColumn == rangeReference2.StartColumn)
				{
					// Start cells match but the external sheet entries differ: they still name the
					// same sheet when one side has none and the other points to the current sheet
					// of this workbook, or both point to the same supbook and sheet span.
					if (rangeReference.ExternalSheet != rangeReference2.ExternalSheet)
					{
						ExternalSheet externalSheet = null;
						if (rangeReference.ExternalSheet == null)
						{
							externalSheet = rangeReference2.ExternalSheet;
						}
						else if (rangeReference2.ExternalSheet == null)
						{
							externalSheet = rangeReference.ExternalSheet;
						}
						if (externalSheet != null)
						{
							if (relInfo.Cache.IsInternalSupbook(externalSheet.SupbookIndex) && externalSheet.FirstSheet == externalSheet.LastSheet && externalSheet.FirstSheet == relInfo.SheetIndex)
							{
								flag = false;
							}
						}
						else
						{
							externalSheet = rangeReference.ExternalSheet;
							ExternalSheet externalSheet2 = rangeReference2.ExternalSheet;
							if (externalSheet.SupbookIndex == externalSheet2.SupbookIndex && externalSheet.FirstSheet == externalSheet2.FirstSheet && externalSheet.LastSheet == externalSheet2.LastSheet)
							{
								flag = false;
							}
						}
					}
					else
					{
						flag = false;
					}
				}
				if (flag)
				{
					// The sum range is reshaped to the criteria range's height and width from its
					// own top-left cell, clamped to the sheet's last row and column; SUMIFS and
					// AVERAGEIFS reject a size mismatch with #VALUE instead. Example: criteria
					// A1:A10 with sum range B1:B3 reads B1:B10.
					int width = rangeReference.Width;
					int height = rangeReference.Height;
					if (rangeReference2.Height != height || rangeReference2.Width != width)
					{
						switch (func)
						{
						case FunctionIndex.SUMIFS:
						case FunctionIndex.AVERAGEIFS:
							return FormulaNodeError.ValueInstance;
						}
						formulaCalcNode = new FormulaCalcNodeReference(((FormulaCalcNodeReference)formulaCalcNode).RetMode, rangeReference2.BuildInstance(rangeReference2.StartRow, rangeReference2.StartColumn, System.Math.Min(rangeReference2.StartRow + height - 1, relInfo.Cache.MaxRowIndex), System.Math.Min(rangeReference2.StartColumn + width - 1, relInfo.Cache.MaxColumnIndex)));
					}
					rangeDataWrapperFormulaNode = formulaCalcNode.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
				}
			}
			double num = 0.0;
			int num2 = 0;
			// Single-range path: cells of the criteria range that are numbers and match are summed
			// and counted.
			if (!flag)
			{
				rangeDataWrapperFormulaNode = formulaCalcNodeReference.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
				rangeDataWrapperFormulaNode = RangeDataWrapperDefaultNull.ToDefaultNull(rangeDataWrapperFormulaNode, relInfo);
				// A numeric criteria key uses MatchValue; other keys use Match, except that a
				// non-numeric key with code 11 accumulates nothing here, leaving sum and count at
				// 0.
				if (criteria.KeyType == FormulaNodeType.Double)
				{
					rangeDataWrapperFormulaNode.ResetIterator();
					while (rangeDataWrapperFormulaNode.MoveNext())
					{
						IFormulaCalcNode singleValue = rangeDataWrapperFormulaNode.Current.GetSingleValue(relInfo);
						if (singleValue.IsNumericNode && criteria.MatchValue(singleValue))
						{
							num2++;
							num += ((FormulaCalcNodeDouble)singleValue).DoubleValue;
						}
					}
				}
				else if (criteria.TokenId != 11)
				{
					rangeDataWrapperFormulaNode.ResetIterator();
					while (rangeDataWrapperFormulaNode.MoveNext())
					{
						IFormulaCalcNode singleValue2 = rangeDataWrapperFormulaNode.Current.GetSingleValue(relInfo);
						if (singleValue2.IsNumericNode && criteria.Match(singleValue2))
						{
							num2++;
							num += ((FormulaCalcNodeDouble)singleValue2).DoubleValue;
						}
					}
				}
				rangeDataWrapperFormulaNode.IsIdle = true;
				return GetStatisticsResultForIf(func, num, num2);
			}
			// Two-range path: an empty sum range gives sum 0 and count 0.
			rangeDataWrapperFormulaNode = RangeDataWrapperDefaultNull.ToDefaultNull(rangeDataWrapperFormulaNode, relInfo);
			rangeDataWrapperFormulaNode.ResetIterator();
			if (!rangeDataWrapperFormulaNode.MoveNext())
			{
				rangeDataWrapperFormulaNode.IsIdle = true;
				return GetStatisticsResultForIf(func, 0.0, 0);
			}
			// The criteria wrapper request passes 0 for a code-11 criteria whose key is not a
			// string and 1 otherwise; a null return sends evaluation to the manual walk below.
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode2 = formulaCalcNodeReference.GetCriteriaDataWrapper(relInfo, criteria, (criteria.TokenId == 11 && criteria.KeyType != FormulaNodeType.String) ? 0 : 1);
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode3;
			IFormulaCalcNode formulaCalcNode2;
			if (rangeDataWrapperFormulaNode2 != null)
			{
				// Match results and sum cells are combined cell by cell and fed to a sum or an
				// average algorithm, chosen by function.
				rangeDataWrapperFormulaNode3 = new RangeDataWrapperCombinedTwoSameDim(RefMode.Reference, FormulaNodeType.Reference, rangeDataWrapperFormulaNode2, rangeDataWrapperFormulaNode, new CombinedAlgorithmSUMIF(relInfo), relInfo);
				IStatisticsAlgorithm statisticsAlgorithm = (func == FunctionIndex.SUMIF || func == FunctionIndex.SUMIFS) ? ((IStatisticsAlgorithm)new StatisticsAlgorithmSum(containError: false)) : new StatisticsAlgorithmAverage(false, false);
				formulaCalcNode2 = RangeDataWrapperUtil.Process(rangeDataWrapperFormulaNode3, statisticsAlgorithm, relInfo, containsSingleRecursion: true, idleConsumed: true);
				rangeDataWrapperFormulaNode3.IsIdle = true;
				if (formulaCalcNode2 != null && formulaCalcNode2.IsErrorNode)
				{
					return formulaCalcNode2;
				}
				return statisticsAlgorithm.Result;
			}
			rangeDataWrapperFormulaNode2 = formulaCalcNodeReference.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
			rangeDataWrapperFormulaNode2 = RangeDataWrapperDefaultNull.ToDefaultNull(rangeDataWrapperFormulaNode2, relInfo);
			rangeDataWrapperFormulaNode2.ResetIterator();
			// Whether an empty cell matches decides what happens to sum cells whose criteria cell
			// the sparse iteration does not visit.
			bool flag2 = criteria.Match(FormulaCalcNodeNull.Instance);
			if (rangeDataWrapperFormulaNode2.MoveNext())
			{
				// num3/num4 track the criteria cursor's row and column, num5/num6 the sum
				// cursor's; the walk compares them directly as positions of one grid.
				int num3 = rangeDataWrapperFormulaNode2.RowIndex;
				int num4 = rangeDataWrapperFormulaNode2.ColumnIndex;
				int num5 = rangeDataWrapperFormulaNode.RowIndex;
				int num6 = rangeDataWrapperFormulaNode.ColumnIndex;
				while (true)
				{
					// Both cursors are on the same row.
					if (num3 == num5)
					{
						// Same cell: the criteria is tested; a matching number is added and a
						// matching error cell of the sum range is returned.
						if (num4 == num6)
						{
							if (criteria.Match(rangeDataWrapperFormulaNode2.Current.GetSingleValue(relInfo)))
							{
								formulaCalcNode2 = rangeDataWrapperFormulaNode.Current.GetSingleValue(relInfo);
								if (formulaCalcNode2.IsNumericNode)
								{
									num2++;
									num += ((FormulaCalcNodeDouble)formulaCalcNode2).DoubleValue;
								}
								else if (formulaCalcNode2.IsErrorNode)
								{
									rangeDataWrapperFormulaNode2.IsIdle = true;
									rangeDataWrapperFormulaNode.IsIdle = true;
									return formulaCalcNode2;
								}
							}
							if (!rangeDataWrapperFormulaNode.MoveNext())
							{
								rangeDataWrapperFormulaNode2.IsIdle = true;
								rangeDataWrapperFormulaNode.IsIdle = true;
								return GetStatisticsResultForIf(func, num, num2);
							}
							// Criteria cells ran out while the sum cursor already holds a fresh,
							// unchecked cell; the tail after the loop handles it.
							if (!rangeDataWrapperFormulaNode2.MoveNext())
							{
								break;
							}
							num3 = rangeDataWrapperFormulaNode2.RowIndex;
							num4 = rangeDataWrapperFormulaNode2.ColumnIndex;
							num5 = rangeDataWrapperFormulaNode.RowIndex;
							num6 = rangeDataWrapperFormulaNode.ColumnIndex;
						}
						else if (num4 < num6)
						{
							// Criteria cursor behind: MoveTo jumps it to the sum cursor's
							// position; failure means no criteria cells remain.
							if (!rangeDataWrapperFormulaNode2.MoveTo(num5, num6))
							{
								break;
							}
							num3 = rangeDataWrapperFormulaNode2.RowIndex;
							num4 = rangeDataWrapperFormulaNode2.ColumnIndex;
						}
						else
						{
							// Sum cursor behind, so its criteria cell is missing. If empty cells
							// match, the sum value counts and the sum cursor steps on; otherwise
							// the sum cursor jumps to the criteria cursor's position.
							if (flag2)
							{
								formulaCalcNode2 = rangeDataWrapperFormulaNode.Current.GetSingleValue(relInfo);
								if (formulaCalcNode2.IsNumericNode)
								{
									num2++;
									num += ((FormulaCalcNodeDouble)formulaCalcNode2).DoubleValue;
								}
							}
							if (!(flag2 ? rangeDataWrapperFormulaNode.MoveNext() : rangeDataWrapperFormulaNode.MoveTo(num3, num4)))
							{
								rangeDataWrapperFormulaNode2.IsIdle = true;
								rangeDataWrapperFormulaNode.IsIdle = true;
								return GetStatisticsResultForIf(func, num, num2);
							}
							num5 = rangeDataWrapperFormulaNode.RowIndex;
							num6 = rangeDataWrapperFormulaNode.ColumnIndex;
						}
					}
					else if (num3 < num5)
					{
						// Criteria cursor on an earlier row: jump it forward in the same way.
						if (!rangeDataWrapperFormulaNode2.MoveTo(num5, num6))
						{
							break;
						}
						num3 = rangeDataWrapperFormulaNode2.RowIndex;
						num4 = rangeDataWrapperFormulaNode2.ColumnIndex;
					}
					else if (flag2)
					{
						// Criteria cursor on a later row: the sum cell is handled like one whose
						// criteria cell is missing.
						formulaCalcNode2 = rangeDataWrapperFormulaNode.Current.GetSingleValue(relInfo);
						if (formulaCalcNode2.IsNumericNode)
						{
							num2++;
							num += ((FormulaCalcNodeDouble)formulaCalcNode2).DoubleValue;
						}
						if (!rangeDataWrapperFormulaNode.MoveNext())
						{
							rangeDataWrapperFormulaNode2.IsIdle = true;
							rangeDataWrapperFormulaNode.IsIdle = true;
							return GetStatisticsResultForIf(func, num, num2);
						}
						num5 = rangeDataWrapperFormulaNode.RowIndex;
						num6 = rangeDataWrapperFormulaNode.ColumnIndex;
					}
					else
					{
						if (!rangeDataWrapperFormulaNode.MoveTo(num3, num4))
						{
							rangeDataWrapperFormulaNode2.IsIdle = true;
							rangeDataWrapperFormulaNode.IsIdle = true;
							return GetStatisticsResultForIf(func, num, num2);
						}
						num5 = rangeDataWrapperFormulaNode.RowIndex;
						num6 = rangeDataWrapperFormulaNode.ColumnIndex;
					}
				}
			}
			// Criteria cells ran out: when empty cells match, the current sum cell and every later
			// one are added; otherwise nothing more can match.
			rangeDataWrapperFormulaNode2.IsIdle = true;
			if (flag2)
			{
				while (true)
				{
					formulaCalcNode2 = rangeDataWrapperFormulaNode.Current.GetSingleValue(relInfo);
					if (formulaCalcNode2.IsNumericNode)
					{
						num2++;
						num += ((FormulaCalcNodeDouble)formulaCalcNode2).DoubleValue;
					}
					if (!rangeDataWrapperFormulaNode.MoveNext())
					{
						break;
					}
				}
				rangeDataWrapperFormulaNode.IsIdle = true;
				return GetStatisticsResultForIf(func, num, num2);
			}
			rangeDataWrapperFormulaNode.IsIdle = true;
			return GetStatisticsResultForIf(func, num, num2);
		}

		/// <summary>
		/// Returns the sum for SUMIF and SUMIFS, the mean for AVERAGEIF and AVERAGEIFS with #DIV/0!
		/// when nothing matched (e.g. sum 12 and count 3 give 4), and 0 for any other index.
		/// </summary>
		private static IFormulaCalcNode GetStatisticsResultForIf(FunctionIndex func, double sum, int count)
		{
			FunctionIndex index;
			switch (index = func)
			{
			case FunctionIndex.SUMIF:
			case FunctionIndex.SUMIFS:
				return new FormulaCalcNodeDouble(sum);
			}
			if (index == FunctionIndex.AVERAGEIF || index == FunctionIndex.AVERAGEIFS)
			{
				if (count == 0)
				{
					return FormulaNodeError.DivInstance;
				}
				return new FormulaCalcNodeDouble(sum / (double)count);
			}
			return new FormulaCalcNodeDouble(0.0);
		}

		/// <summary>
		/// Counts cells of range that meet criteria. Range and criteria go into a
		/// CalculationDataCacheForCriterias, kept in the function node's ValuesCache when the
		/// formula is shared; the cache builds a wrapper of per-cell results, which
		/// StatisticsAlgorithmCOUNTIF, given the true node, counts.
		/// </summary>
		public static IFormulaCalcNode CalcCOUNTIF(FormulaCalcNodeFunction funcNode, IFormulaCalcNode range, IFormulaCalcNode criteria, FormulaCalcRelInfo relInfo)
		{
			// The shared wrapper cache type is saved, reset while criteria are added, and restored
			// afterwards, so the caller finds its setting unchanged after the call.
			ShareableDimensionType sharedWrapperCacheType = relInfo.SharedWrapperCacheType;
			CalculationDataCacheForCriterias calculationDataCacheForCriterias = null;
			if (relInfo.CacheForShare)
			{
				FormulaNodeValuesCache valuesCache = funcNode.ValuesCache;
				relInfo.ResetShareableDimensionType();
				if (valuesCache == null)
				{
					valuesCache = new FormulaNodeValuesCache();
					calculationDataCacheForCriterias = new CalculationDataCacheForCriterias(1);
					valuesCache.CachedData = calculationDataCacheForCriterias;
				}
				else if (valuesCache.CachedData == null)
				{
					calculationDataCacheForCriterias = new CalculationDataCacheForCriterias(1);
					valuesCache.CachedData = calculationDataCacheForCriterias;
				}
				else
				{
					calculationDataCacheForCriterias = (CalculationDataCacheForCriterias)valuesCache.CachedData;
				}
			}
			else
			{
				// Not shared: a fresh cache used by this call alone.
				calculationDataCacheForCriterias = new CalculationDataCacheForCriterias(1);
			}
			IFormulaCalcNode formulaCalcNode = calculationDataCacheForCriterias.AddCriteria(range, criteria, relInfo);
			if (relInfo.CacheForShare)
			{
				relInfo.RecoverShareableDimensionType(sharedWrapperCacheType);
			}
			// A non-null AddCriteria result ends evaluation and is returned.
			if (formulaCalcNode != null)
			{
				return formulaCalcNode;
			}
			StatisticsAlgorithmCOUNTIF statisticsAlgorithmCOUNTIF = new StatisticsAlgorithmCOUNTIF(FormulaNodeBoolean.TrueInstance);
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = calculationDataCacheForCriterias.BuildCriteria(relInfo);
			formulaCalcNode = RangeDataWrapperUtil.Process(rangeDataWrapperFormulaNode, statisticsAlgorithmCOUNTIF, relInfo, containsSingleRecursion: true, idleConsumed: true);
			rangeDataWrapperFormulaNode.IsIdle = true;
			if (formulaCalcNode != null && formulaCalcNode.IsErrorNode)
			{
				return formulaCalcNode;
			}
			return statisticsAlgorithmCOUNTIF.Result;
		}

		/// <summary>
		/// Same flow as CalcCOUNTIF for arguments given as range/criteria pairs; the cache is sized
		/// for Length / 2 pairs, e.g. 4 arguments make 2 criteria.
		/// </summary>
		public static IFormulaCalcNode CalcCOUNTIFS(FormulaCalcNodeFunction func, IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
		{
			ShareableDimensionType sharedWrapperCacheType = relInfo.SharedWrapperCacheType;
			CalculationDataCacheForCriterias calculationDataCacheForCriterias = null;
			if (relInfo.CacheForShare)
			{
				FormulaNodeValuesCache valuesCache = func.ValuesCache;
				relInfo.ResetShareableDimensionType();
				if (valuesCache == null)
				{
					valuesCache = new FormulaNodeValuesCache();
					calculationDataCacheForCriterias = new CalculationDataCacheForCriterias(arrParam.Length / 2);
					valuesCache.CachedData = calculationDataCacheForCriterias;
				}
				else if (valuesCache.CachedData == null)
				{
					calculationDataCacheForCriterias = new CalculationDataCacheForCriterias(arrParam.Length / 2);
					valuesCache.CachedData = calculationDataCacheForCriterias;
				}
				else
				{
					calculationDataCacheForCriterias = (CalculationDataCacheForCriterias)valuesCache.CachedData;
				}
			}
			else
			{
				calculationDataCacheForCriterias = new CalculationDataCacheForCriterias(arrParam.Length / 2);
			}
			// Pairs are (0, 1), (2, 3) and so on; the first failing pair's result is returned.
			for (int i = 0; i < arrParam.Length; i += 2)
			{
				IFormulaCalcNode formulaCalcNode = calculationDataCacheForCriterias.AddCriteria(arrParam[i], arrParam[i + 1], relInfo);
				if (formulaCalcNode != null)
				{
					// The saved shared type is restored on this early exit too.
					if (relInfo.CacheForShare)
					{
						relInfo.RecoverShareableDimensionType(sharedWrapperCacheType);
					}
					return formulaCalcNode;
				}
			}
			if (relInfo.CacheForShare)
			{
				relInfo.RecoverShareableDimensionType(sharedWrapperCacheType);
			}
			StatisticsAlgorithmCOUNTIF statisticsAlgorithmCOUNTIF = new StatisticsAlgorithmCOUNTIF(FormulaNodeBoolean.TrueInstance);
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = calculationDataCacheForCriterias.BuildCriteria(relInfo);
			IFormulaCalcNode formulaCalcNode2 = RangeDataWrapperUtil.Process(rangeDataWrapperFormulaNode, statisticsAlgorithmCOUNTIF, relInfo, containsSingleRecursion: true, idleConsumed: true);
			rangeDataWrapperFormulaNode.IsIdle = true;
			if (formulaCalcNode2 != null && formulaCalcNode2.IsErrorNode)
			{
				return formulaCalcNode2;
			}
			return statisticsAlgorithmCOUNTIF.Result;
		}

		/// <summary>
		/// Evaluates multi-criteria statistics with argument 0 as the value range and pairs of
		/// criteria range and criteria from argument 1 on; alg decides what is accumulated.
		/// Criteria go into a cache sized to the value range, once per cache, then a combined
		/// wrapper pairs the per-cell results with the value cells and alg processes them.
		/// </summary>
		public static IFormulaCalcNode CalcStatisticsIFS(FormulaCalcNodeFunction func, IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, IStatisticsAlgorithm alg)
		{
			IFormulaCalcNode formulaCalcNode = FormulaNodeValueUtil.RequireReference(arrParam[0], relInfo);
			if (formulaCalcNode.NodeType != FormulaNodeType.Reference)
			{
				return formulaCalcNode;
			}
			ShareableDimensionType sharedWrapperCacheType = relInfo.SharedWrapperCacheType;
			CalculationDataCacheForCriterias calculationDataCacheForCriterias = null;
			if (relInfo.CacheForShare)
			{
				FormulaNodeValuesCache valuesCache = func.ValuesCache;
				relInfo.ResetShareableDimensionType();
				if (valuesCache == null)
				{
					valuesCache = new FormulaNodeValuesCache();
					RangeReference rangeReference = ((FormulaCalcNodeReference)formulaCalcNode).RangeReference;
					calculationDataCacheForCriterias = new CalculationDataCacheForCriterias(arrParam.Length / 2, rangeReference.Height, rangeReference.Width);
					valuesCache.CachedData = calculationDataCacheForCriterias;
				}
				else if (valuesCache.CachedData == null)
				{
					RangeReference rangeReference2 = ((FormulaCalcNodeReference)formulaCalcNode).RangeReference;
					calculationDataCacheForCriterias = new CalculationDataCacheForCriterias(arrParam.Length / 2, rangeReference2.Height, rangeReference2.Width);
					valuesCache.CachedData = calculationDataCacheForCriterias;
				}
				else
				{
					calculationDataCacheForCriterias = (CalculationDataCacheForCriterias)valuesCache.CachedData;
				}
			}
			else
			{
				RangeReference rangeReference3 = ((FormulaCalcNodeReference)formulaCalcNode).RangeReference;
				calculationDataCacheForCriterias = new CalculationDataCacheForCriterias(arrParam.Length / 2, rangeReference3.Height, rangeReference3.Width);
			}
			// A shared cache whose criteria were already added by an earlier cell skips adding
			// them again.
			if (!calculationDataCacheForCriterias.CriteriasInited)
			{
				// Pairs are (1, 2), (3, 4) and so on; Length / 2 counts them, e.g. 5 arguments
				// give 2 pairs.
				for (int i = 1; i < arrParam.Length; i += 2)
				{
					IFormulaCalcNode formulaCalcNode2 = calculationDataCacheForCriterias.AddCriteria(arrParam[i], arrParam[i + 1], relInfo);
					if (formulaCalcNode2 != null)
					{
						if (relInfo.CacheForShare)
						{
							relInfo.RecoverShareableDimensionType(sharedWrapperCacheType);
						}
						return formulaCalcNode2;
					}
				}
			}
			if (relInfo.CacheForShare)
			{
				relInfo.RecoverShareableDimensionType(sharedWrapperCacheType);
			}
			// The value range is wrapped anew on each call, even when the criteria come from the
			// cache.
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = new RangeDataWrapperCombinedTwoSameDim(RefMode.Reference, FormulaNodeType.Reference, calculationDataCacheForCriterias.BuildCriteria(relInfo), formulaCalcNode.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value)), new CombinedAlgorithmSUMIF(relInfo), relInfo);
			formulaCalcNode = RangeDataWrapperUtil.Process(rangeDataWrapperFormulaNode, alg, relInfo, containsSingleRecursion: true, idleConsumed: true);
			rangeDataWrapperFormulaNode.IsIdle = true;
			if (formulaCalcNode != null && formulaCalcNode.IsErrorNode)
			{
				return formulaCalcNode;
			}
			return alg.Result;
		}

		/// <summary>
		/// Counts blank cells of a reference as all cells minus non-blank ones; a cell is non-blank
		/// unless it is null or holds an empty string. Example: a 3x2 range with 4 non-blank cells
		/// gives 2.
		/// </summary>
		public static IFormulaCalcNode CalcCOUNTBLANK(IFormulaCalcNode param, FormulaCalcRelInfo relInfo)
		{
			param = FormulaNodeValueUtil.RequireReference(param, relInfo);
			if (param.NodeType != FormulaNodeType.Reference)
			{
				return param;
			}
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = RangeDataWrapperDefaultNull.ToDefaultNull(param.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value)), relInfo);
			rangeDataWrapperFormulaNode.ResetIterator();
			int num = 0;
			while (rangeDataWrapperFormulaNode.MoveNext())
			{
				IFormulaCalcNode singleValue = rangeDataWrapperFormulaNode.Current.GetSingleValue(relInfo);
				if (singleValue.NodeType != FormulaNodeType.Null && (singleValue.NodeType != FormulaNodeType.String || !((FormulaCalcNodeString)singleValue).IsEmpty))
				{
					num++;
				}
			}
			rangeDataWrapperFormulaNode.IsIdle = true;
			return new FormulaCalcNodeDouble(rangeDataWrapperFormulaNode.RowCount * rangeDataWrapperFormulaNode.ColumnCount - num);
		}

		/// <summary>
		/// Computes Σ coefficient_i × x^(n + i·m) over the coefficients of argument 3 in iteration
		/// order, with x, n and m from arguments 0 to 2. Example: x = 2, n = 1, m = 1 and
		/// coefficients [1, 1] give 2 + 4 = 6.
		/// </summary>
		public static IFormulaCalcNode CalcSERIESSUM(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
		{
			double[] array = new double[3];
			IFormulaCalcNode paramValues = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, array, FormulaValueAcceptedType.SBN);
			if (paramValues != null)
			{
				return paramValues;
			}
			// Omitted coefficients: #N/A.
			if (arrParam[3].IsNullNode)
			{
				return FormulaNodeError.NAInstance;
			}
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = arrParam[3].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
			if (rangeDataWrapperFormulaNode.BaseType == FormulaNodeType.Error)
			{
				return rangeDataWrapperFormulaNode.GetValue(0, 0);
			}
			rangeDataWrapperFormulaNode = RangeDataWrapperDefaultNull.ToDefaultNull(rangeDataWrapperFormulaNode, relInfo);
			double num = array[0];
			double num2 = array[1];
			double num3 = array[2];
			double num4 = 0.0;
			double num5 = 1.0;
			int num6 = 0;
			rangeDataWrapperFormulaNode.ResetIterator();
			while (rangeDataWrapperFormulaNode.MoveNext())
			{
				FormulaCalcNodeDouble formulaCalcNodeDouble = rangeDataWrapperFormulaNode.Current.ToDoubleValue(relInfo, FormulaValueAcceptedType.NULL);
				if (formulaCalcNodeDouble == null)
				{
					rangeDataWrapperFormulaNode.IsIdle = true;
					return FormulaNodeError.ValueInstance;
				}
				// num6 is the zero-based coefficient index i.
				num5 = System.Math.Pow(num, num2 + (double)num6 * num3);
				num4 += formulaCalcNodeDouble.DoubleValue * num5;
				num6++;
			}
			rangeDataWrapperFormulaNode.IsIdle = true;
			return new FormulaCalcNodeDouble(num4);
		}

		/// <summary>
		/// Evaluates the t-test: arguments 0 and 1 become number arrays and arguments 2 and 3,
		/// truncated to integers, give tails and type before CalcStat.Ttest is called.
		/// </summary>
		public static IFormulaCalcNode CalcTTEST(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
		{
			if (arrParam[0].IsNullNode || arrParam[1].IsNullNode)
			{
				return FormulaNodeError.NAInstance;
			}
			double[][] array = new double[2][];
			FormulaValueOptions formulaValueOptions = new FormulaValueOptions();
			formulaValueOptions.AcceptedType = FormulaValueAcceptedType.NUMERIC;
			formulaValueOptions.SetErrorOnError(setErrorOnError: true, null);
			IFormulaCalcNode paramValues = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, array, formulaValueOptions, 0.0);
			if (paramValues != null)
			{
				return paramValues;
			}
			double[] array2 = new double[2];
			paramValues = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 2, array2, FormulaValueAcceptedType.SBN);
			if (paramValues != null)
			{
				return paramValues;
			}
			// Tails must be 1 or 2; anything else is #NUM.
			switch ((int)array2[0])
			{
			default:
				return FormulaNodeError.NumInstance;
			case 1:
			case 2:
				break;
			}
			// Type must be 1, 2 or 3; type 1, the paired test, needs both arrays of equal length,
			// otherwise #N/A.
			switch ((int)array2[1])
			{
			default:
				return FormulaNodeError.NumInstance;
			case 1:
				if (array[0].Length != array[1].Length)
				{
					return FormulaNodeError.NAInstance;
				}
				break;
			case 2:
			case 3:
				break;
			}
			return CalcStat.Ttest(array[0], array[1], (int)array2[0], (int)array2[1]);
		}

		/// <summary>
		/// Evaluates XNPV: rate from argument 0, values from argument 1, dates from argument 2.
		/// Each value is discounted by (1 + rate) raised to (date - first date) / 365; both ranges
		/// are walked together and neither may have gaps.
		/// </summary>
		public static IFormulaCalcNode CalcXNPV(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
		{
			if (arrParam[0].IsNullNode)
			{
				return FormulaNodeError.NAInstance;
			}
			double[] array = new double[1];
			IFormulaCalcNode paramValues = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, array, FormulaValueAcceptedType.SBN);
			if (paramValues != null)
			{
				return paramValues;
			}
			double num = array[0];
			// The rate must be positive; zero or negative is #NUM.
			if (num <= 0.0)
			{
				return FormulaNodeError.NumInstance;
			}
			IFormulaCalcNode formulaCalcNode = arrParam[1];
			if (formulaCalcNode.IsNullNode)
			{
				return FormulaNodeError.NAInstance;
			}
			if (formulaCalcNode.IsErrorNode)
			{
				return formulaCalcNode;
			}
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = formulaCalcNode.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
			if (rangeDataWrapperFormulaNode.BaseType == FormulaNodeType.Error)
			{
				return rangeDataWrapperFormulaNode.GetValue(0, 0);
			}
			formulaCalcNode = arrParam[2];
			if (formulaCalcNode.IsNullNode)
			{
				rangeDataWrapperFormulaNode.IsIdle = true;
				return FormulaNodeError.NAInstance;
			}
			if (formulaCalcNode.IsErrorNode)
			{
				rangeDataWrapperFormulaNode.IsIdle = true;
				return formulaCalcNode;
			}
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode2 = formulaCalcNode.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
			if (rangeDataWrapperFormulaNode2.BaseType == FormulaNodeType.Error)
			{
				rangeDataWrapperFormulaNode.IsIdle = true;
				return rangeDataWrapperFormulaNode2.GetValue(0, 0);
			}
			int num2 = rangeDataWrapperFormulaNode.RowCount * rangeDataWrapperFormulaNode.ColumnCount;
			// Both ranges need the same number of cells; their shapes may differ, e.g. a row of 5
			// and a column of 5.
			if (rangeDataWrapperFormulaNode2.RowCount * rangeDataWrapperFormulaNode2.ColumnCount != num2)
			{
				rangeDataWrapperFormulaNode.IsIdle = true;
				rangeDataWrapperFormulaNode2.IsIdle = true;
				return FormulaNodeError.NumInstance;
			}
			// num becomes the discount base 1 + rate.
			num += 1.0;
			int num3 = 0;
			rangeDataWrapperFormulaNode = RangeDataWrapperDefaultNull.ToDefaultNull(rangeDataWrapperFormulaNode, relInfo);
			rangeDataWrapperFormulaNode2 = RangeDataWrapperDefaultNull.ToDefaultNull(rangeDataWrapperFormulaNode2, relInfo);
			rangeDataWrapperFormulaNode.ResetIterator();
			rangeDataWrapperFormulaNode2.ResetIterator();
			int num4 = 0;
			double num5 = 0.0;
			while (rangeDataWrapperFormulaNode2.MoveNext())
			{
				if (!rangeDataWrapperFormulaNode.MoveNext())
				{
					rangeDataWrapperFormulaNode.IsIdle = true;
					rangeDataWrapperFormulaNode2.IsIdle = true;
					return FormulaNodeError.NumInstance;
				}
				int dataIndex = rangeDataWrapperFormulaNode2.DataIndex;
				// A date cell skipped by the sparse iteration, i.e. DataIndex ahead of the
				// counter, is #NUM; the same rule holds for values below.
				if (dataIndex != num3)
				{
					rangeDataWrapperFormulaNode.IsIdle = true;
					rangeDataWrapperFormulaNode2.IsIdle = true;
					return FormulaNodeError.NumInstance;
				}
				dataIndex = rangeDataWrapperFormulaNode.DataIndex;
				if (dataIndex != num3)
				{
					rangeDataWrapperFormulaNode.IsIdle = true;
					rangeDataWrapperFormulaNode2.IsIdle = true;
					return FormulaNodeError.NumInstance;
				}
				num3++;
				IFormulaCalcNode singleValue = rangeDataWrapperFormulaNode2.Current.GetSingleValue(relInfo);
				// A date that is not a number is #VALUE, or its own error.
				if (singleValue.NodeType != FormulaNodeType.Double)
				{
					rangeDataWrapperFormulaNode.IsIdle = true;
					rangeDataWrapperFormulaNode2.IsIdle = true;
					if (!singleValue.IsErrorNode)
					{
						return FormulaNodeError.ValueInstance;
					}
					return singleValue;
				}
				int num6 = (int)((FormulaCalcNodeDouble)singleValue).DoubleValue;
				// Dates are truncated to whole days and none may precede the first date; num4
				// starts at 0, so the first date is only checked against 0.
				if (num6 < num4)
				{
					rangeDataWrapperFormulaNode.IsIdle = true;
					rangeDataWrapperFormulaNode2.IsIdle = true;
					return FormulaNodeError.NumInstance;
				}
				// dataIndex now holds the values cursor's index, which is 0 only on the first
				// pair, where the first date is remembered.
				if (dataIndex < 1)
				{
					num4 = num6;
				}
				singleValue = rangeDataWrapperFormulaNode.Current.GetSingleValue(relInfo);
				// A value that is not a number is #NUM rather than #VALUE.
				if (singleValue.NodeType != FormulaNodeType.Double)
				{
					rangeDataWrapperFormulaNode.IsIdle = true;
					rangeDataWrapperFormulaNode2.IsIdle = true;
					return FormulaNodeError.NumInstance;
				}
				double doubleValue = ((FormulaCalcNodeDouble)singleValue).DoubleValue;
				// Example: rate 0.1 and a value of 110 dated 365 days after the first give 110 /
				// 1.1 = 100.
				num5 += doubleValue / System.Math.Pow(num, (double)(num6 - num4) / 365.0);
			}
			rangeDataWrapperFormulaNode.IsIdle = true;
			rangeDataWrapperFormulaNode2.IsIdle = true;
			// Fewer pairs than cells means some trailing cells were not enumerated: #NUM.
			if (num3 != num2)
			{
				return FormulaNodeError.NumInstance;
			}
			return new FormulaCalcNodeDouble(num5);
		}

		/// <summary>
		/// Swaps rows and columns: an omitted argument gives null, a single value or an error is
		/// returned as it is, a row becomes a column and a column a row through To1D, and a 2D
		/// wrapper is transposed.
		/// </summary>
		public static IFormulaCalcNode CalcTRANSPOSE(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
		{
			if (arrParam[0].IsNullNode)
			{
				return FormulaCalcNodeNull.Instance;
			}
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = arrParam[0].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
			if (rangeDataWrapperFormulaNode.Single || rangeDataWrapperFormulaNode.BaseType == FormulaNodeType.Error)
			{
				return rangeDataWrapperFormulaNode.GetValue(0, 0);
			}
			if (rangeDataWrapperFormulaNode.SingleRow)
			{
				rangeDataWrapperFormulaNode = rangeDataWrapperFormulaNode.To1D(0, rangeDataWrapperFormulaNode.ColumnCount, singleColumn: true, RefMode.Value, FormulaNodeType.Function);
			}
			else if (rangeDataWrapperFormulaNode.SingleColumn)
			{
				rangeDataWrapperFormulaNode = rangeDataWrapperFormulaNode.To1D(0, rangeDataWrapperFormulaNode.RowCount, singleColumn: false, RefMode.Value, FormulaNodeType.Function);
			}
			else
			{
				rangeDataWrapperFormulaNode = rangeDataWrapperFormulaNode.Transpose();
				rangeDataWrapperFormulaNode.RefMode = RefMode.Value;
			}
			return new FormulaCalcNodeArrayWrapper(rangeDataWrapperFormulaNode);
		}

		/// <summary>
		/// Evaluates XIRR: values and dates must have the same shape and more than one cell. Dates
		/// are validated and truncated to whole days, flows after the first whose value is zero are
		/// removed together with their dates, and NrXirr.Calculate solves for the rate from the
		/// guess.
		/// </summary>
		public static IFormulaCalcNode CalcXIRR(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
		{
			if (arrParam[0].IsNullNode || arrParam[1].IsNullNode)
			{
				return FormulaNodeError.NAInstance;
			}
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = arrParam[0].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
			if (rangeDataWrapperFormulaNode.BaseType == FormulaNodeType.Error)
			{
				return rangeDataWrapperFormulaNode.GetValue(0, 0);
			}
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode2 = arrParam[1].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
			if (rangeDataWrapperFormulaNode2.BaseType == FormulaNodeType.Error)
			{
				return rangeDataWrapperFormulaNode2.GetValue(0, 0);
			}
			// Shape mismatch gives #NUM; a single cell gives #N/A.
			if (rangeDataWrapperFormulaNode.RowCount != rangeDataWrapperFormulaNode2.RowCount || rangeDataWrapperFormulaNode.ColumnCount != rangeDataWrapperFormulaNode2.ColumnCount)
			{
				return FormulaNodeError.NumInstance;
			}
			if (rangeDataWrapperFormulaNode.Single)
			{
				return FormulaNodeError.NAInstance;
			}
			double[] array = new double[rangeDataWrapperFormulaNode.DataCount];
			rangeDataWrapperFormulaNode.ResetIterator();
			FormulaValueOptions formulaValueOptions = new FormulaValueOptions();
			// Rejected values become #VALUE and cell errors are reported.
			formulaValueOptions.AcceptedType = FormulaValueAcceptedType.SN;
			formulaValueOptions.ErrorOnReject = FormulaNodeError.ValueInstance;
			formulaValueOptions.SetErrorOnError(setErrorOnError: true, null);
			IFormulaCalcNode paramValues = rangeDataWrapperFormulaNode.ToDoubleArray(array, relInfo, formulaValueOptions);
			rangeDataWrapperFormulaNode.IsIdle = true;
			rangeDataWrapperFormulaNode = null;
			if (paramValues.IsErrorNode)
			{
				return paramValues;
			}
			double[] array2 = new double[array.Length];
			rangeDataWrapperFormulaNode2.ResetIterator();
			paramValues = rangeDataWrapperFormulaNode2.ToDoubleArray(array2, relInfo, formulaValueOptions);
			rangeDataWrapperFormulaNode2.IsIdle = true;
			rangeDataWrapperFormulaNode2 = null;
			if (paramValues.IsErrorNode)
			{
				return paramValues;
			}
			int[] array3 = new int[array2.Length];
			// Every date, the first included, must pass relInfo.ValidDateTime, otherwise #NUM.
			if (!relInfo.ValidDateTime(array2[0]))
			{
				return FormulaNodeError.NumInstance;
			}
			array3[0] = (int)array2[0];
			IntArrayList intArrayList = new IntArrayList(System.Math.Min(4, array2.Length - 2));
			for (int i = 1; i < array2.Length; i++)
			{
				if (!relInfo.ValidDateTime(array2[i]))
				{
					return FormulaNodeError.NumInstance;
				}
				// Magnitudes below 2.2250738585072014E-308, the smallest normal double, count as
				// zero flows; the first flow is never removed because the loop starts at 1.
				if (array[i] < 2.2250738585072014E-308 && array[i] > -2.2250738585072014E-308)
				{
					intArrayList.Add(i);
				}
				array3[i] = (int)array2[i];
			}
			array2 = null;
			// Guess defaults to 0.1; a third argument that cannot be converted is returned as its
			// error.
			double num = 0.1;
			if (arrParam.Length > 2)
			{
				array2 = new double[1];
				paramValues = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 2, array2, FormulaValueAcceptedType.SBN);
				if (paramValues != null)
				{
					return paramValues;
				}
				num = array2[0];
				array2 = null;
			}
			if (intArrayList.Count > 0)
			{
				// Compaction walks the removed indexes from last to first; num2 holds the previous
				// removed index or the length, so each copy moves the segment between two removals
				// left by the count of removals before it. Example: length 5 with zeros at 2 and 4
				// keeps indexes 0, 1 and 3.
				double[] array4 = new double[array.Length - intArrayList.Count];
				int[] array5 = new int[array4.Length];
				int num2 = array.Length;
				for (int num3 = intArrayList.Count - 1; num3 > -1; num3--)
				{
					int num4 = intArrayList[num3];
					if ((num2 -= num4 + 1) > 0)
					{
						System.Array.Copy(array, num4 + 1, array4, num4 - num3, num2);
						System.Array.Copy(array3, num4 + 1, array5, num4 - num3, num2);
					}
					num2 = num4;
				}
				System.Array.Copy(array, 0, array4, 0, num2);
				System.Array.Copy(array3, 0, array5, 0, num2);
				array = array4;
				array3 = array5;
			}
			intArrayList = null;
			return NrXirr.Calculate(array, array3, num);
		}

		/// <summary>
		/// Returns the distinct items of argument 0, where flag (argument 1) compares columns
		/// instead of rows and flag2 (argument 2) keeps only items occurring once. 1D data compared
		/// cell by cell goes through StatisticsAlgorithmUnique; 2D data is handled by
		/// CalcUNIQUE2DByRow, transposing before and after for columns. Shapes with only one item
		/// are returned unchanged.
		/// </summary>
		public static IFormulaCalcNode CalcUNIQUE(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
		{
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = arrParam[0].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
			if (rangeDataWrapperFormulaNode.BaseType == FormulaNodeType.Error)
			{
				rangeDataWrapperFormulaNode.IsIdle = true;
				return rangeDataWrapperFormulaNode.GetValue(0, 0);
			}
			bool flag = false;
			bool flag2 = false;
			if (arrParam.Length > 1)
			{
				bool[] array = new bool[arrParam.Length - 1];
				IFormulaCalcNode paramValues = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 1, array);
				if (paramValues != null)
				{
					rangeDataWrapperFormulaNode.IsIdle = true;
					return paramValues;
				}
				flag = array[0];
				if (array.Length > 1)
				{
					flag2 = array[1];
				}
			}
			// A lone cell returns its value; a single column compared by columns is one item and
			// is returned whole.
			if (rangeDataWrapperFormulaNode.SingleColumn)
			{
				if (rangeDataWrapperFormulaNode.SingleRow)
				{
					rangeDataWrapperFormulaNode.IsIdle = true;
					return rangeDataWrapperFormulaNode.GetValue(0, 0);
				}
				if (flag)
				{
					return new FormulaCalcNodeArrayWrapper(rangeDataWrapperFormulaNode);
				}
			}
			else if (rangeDataWrapperFormulaNode.SingleRow)
			{
				// A single row compared by rows is one item and is returned whole.
				if (!flag)
				{
					return new FormulaCalcNodeArrayWrapper(rangeDataWrapperFormulaNode);
				}
			}
			else
			{
				if (flag)
				{
					IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode2 = rangeDataWrapperFormulaNode.Transpose();
					IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode3 = CalcUNIQUE2DByRow(rangeDataWrapperFormulaNode2, flag2, relInfo);
					// CalcUNIQUE2DByRow returns its input when nothing was removed; only a new
					// wrapper needs transposing back.
					if (rangeDataWrapperFormulaNode3 != rangeDataWrapperFormulaNode2)
					{
						rangeDataWrapperFormulaNode = rangeDataWrapperFormulaNode3.Transpose();
					}
				}
				else
				{
					rangeDataWrapperFormulaNode = CalcUNIQUE2DByRow(rangeDataWrapperFormulaNode, flag2, relInfo);
				}
				return new FormulaCalcNodeArrayWrapper(rangeDataWrapperFormulaNode);
			}
			// Reached by a column compared by rows or a row compared by columns, where every cell
			// is one item.
			StatisticsAlgorithmUnique statisticsAlgorithmUnique = flag2 ? new StatisticsAlgorithmUniqueOnly() : new StatisticsAlgorithmUnique();
			statisticsAlgorithmUnique.Reset(rangeDataWrapperFormulaNode.RowCount, rangeDataWrapperFormulaNode.ColumnCount);
			RangeDataWrapperUtil.Process(rangeDataWrapperFormulaNode, statisticsAlgorithmUnique, relInfo, containsSingleRecursion: true, idleConsumed: true);
			return statisticsAlgorithmUnique.GetResult(!flag);
		}

		/// <summary>
		/// Collects the distinct rows of vWrapper in first-seen order, or with exactOnce only rows
		/// that occur once. Rows are assembled from the sparse iteration into array2, prefilled
		/// with the default value, and compared with kept rows from newest to oldest using
		/// EqualsValue; rows the iterator skips entirely hold only the default and are represented
		/// by one kept row. Returns the input when no row was removed, a #VALUE single when
		/// exactOnce leaves nothing, a 1D row for one result, else a 2D array.
		/// </summary>
		private static IRangeDataWrapperFormulaNode CalcUNIQUE2DByRow(IRangeDataWrapperFormulaNode vWrapper, bool exactOnce, FormulaCalcRelInfo relInfo)
		{
			// Kept rows; starts with min(rows, 32) slots and doubles when full.
			IFormulaCalcNode[][] array = new IFormulaCalcNode[System.Math.Min(vWrapper.RowCount, 32)][];
			// One flag per kept row, set once that row is seen again; only used with exactOnce.
			BoolArrayList boolArrayList = exactOnce ? new BoolArrayList(array.Length) : null;
			// num counts kept rows.
			int num = 0;
			IFormulaCalcNode[] array2 = new IFormulaCalcNode[vWrapper.ColumnCount];
			// num2 is the row being assembled (-1 before the first), num3 the index of the kept
			// all-default row that stands for skipped rows (-1 until one is needed).
			int num2 = -1;
			int num3 = -1;
			// flag ends true when the row just compared differed from every kept row.
			bool flag = false;
			IFormulaCalcNode singleValue = vWrapper.DefaultValue.GetSingleValue(relInfo);
			PalArrayUtil.Fill(array2, 0, array2.Length, singleValue);
			vWrapper.ResetIterator();
			AbstractInterruptMonitor interruptMonitor = relInfo.Cache.Workbook.InterruptMonitor;
			interruptMonitor.CheckInterrupt();
			while (vWrapper.MoveNext())
			{
				// CheckInterrupt is polled with 100 inside the loop; a true result stops the scan
				// and the rows gathered so far are used.
				if (interruptMonitor.CheckInterrupt(100))
				{
					break;
				}
				// The iterator moved to a later row, so the row in array2 is complete and is
				// compared before the next one starts.
				if (vWrapper.RowIndex > num2)
				{
					if (num2 > -1)
					{
						if (num > 0)
						{
							flag = false;
							int i = num - 1;
							while (true)
							{
								IFormulaCalcNode[] array3 = array[i];
								for (int num4 = array3.Length - 1; num4 > -1; num4--)
								{
									if (!array3[num4].EqualsValue(array2[num4]))
									{
										flag = true;
										break;
									}
								}
								if (flag)
								{
									if (i == 0)
									{
										break;
									}
									flag = false;
									i--;
									continue;
								}
								if (exactOnce)
								{
									boolArrayList[i] = true;
								}
								break;
							}
							// A new distinct row is stored and a fresh buffer allocated, since the
							// stored one now belongs to the list; after a duplicate the buffer is
							// reused.
							if (flag)
							{
								if (num == array.Length)
								{
									IFormulaCalcNode[][] bArray = new IFormulaCalcNode[num << 1][];
									System.Array.Copy(array, 0, bArray, 0, num);
									array = bArray;
								}
								array[num++] = array2;
								if (exactOnce)
								{
									boolArrayList.Add(value: false);
								}
								array2 = new IFormulaCalcNode[array2.Length];
							}
						}
						else
						{
							array[0] = array2;
							if (exactOnce)
							{
								boolArrayList.Add(value: false);
							}
							num = 1;
							array2 = new IFormulaCalcNode[array2.Length];
						}
						// The buffer is reset to the default value for the next row.
						PalArrayUtil.Fill(array2, 0, array2.Length, singleValue);
					}
					int rowIndex = vWrapper.RowIndex;
					num2++;
					// Rows between the finished row and the new one were skipped by the iterator
					// and hold only default values. The first such gap adds one all-default kept
					// row; later gaps mark it as repeated. Example: data only in rows 0 and 3
					// leaves rows 1 and 2 all-default, kept as one row.
					if (num2 < rowIndex)
					{
						num2 = rowIndex;
						if (num3 < 0)
						{
							if (num == array.Length)
							{
								IFormulaCalcNode[][] bArray2 = new IFormulaCalcNode[num << 1][];
								System.Array.Copy(array, 0, bArray2, 0, num);
								array = bArray2;
							}
							array[num++] = array2;
							if (exactOnce)
							{
								boolArrayList.Add(value: false);
							}
							num3 = num - 1;
							array2 = new IFormulaCalcNode[array2.Length];
							PalArrayUtil.Fill(array2, 0, array2.Length, singleValue);
						}
						else if (exactOnce)
						{
							boolArrayList[num3] = true;
						}
					}
				}
				// Place the cell into its column of the row being assembled.
				array2[vWrapper.ColumnIndex] = vWrapper.Current.GetSingleValue(relInfo);
			}
			int rowCount;
			// The last assembled row is compared in the same way as the others.
			if (num > 0)
			{
				flag = false;
				int j = num - 1;
				while (true)
				{
					IFormulaCalcNode[] array4 = array[j];
					for (int num5 = array4.Length - 1; num5 > -1; num5--)
					{
						if (!array4[num5].EqualsValue(array2[num5]))
						{
							flag = true;
							break;
						}
					}
					if (flag)
					{
						if (j == 0)
						{
							break;
						}
						flag = false;
						j--;
						continue;
					}
					if (exactOnce)
					{
						boolArrayList[j] = true;
					}
					break;
				}
				rowCount = vWrapper.RowCount;
				num2++;
				if (flag)
				{
					if (num == array.Length)
					{
						// When rows after the last one remain, room is made for two more entries:
						// the last row and the trailing all-default row.
						IFormulaCalcNode[][] bArray3 = new IFormulaCalcNode[num + ((num2 < rowCount) ? 2 : 1)][];
						System.Array.Copy(array, 0, bArray3, 0, num);
						array = bArray3;
					}
					array[num++] = array2;
					if (exactOnce)
					{
						boolArrayList.Add(value: false);
					}
				}
			}
			else
			{
				rowCount = vWrapper.RowCount;
				num2++;
			}
			// Rows after the last enumerated one hold only the default value and are treated like
			// a gap.
			if (num2 < rowCount)
			{
				if (num3 < 0)
				{
					if (num == array.Length)
					{
						IFormulaCalcNode[][] bArray4 = new IFormulaCalcNode[num + 1][];
						System.Array.Copy(array, 0, bArray4, 0, num);
						array = bArray4;
					}
					// The old buffer was stored as the last kept row, so a new one is needed;
					// otherwise it can be reused.
					if (flag)
					{
						array2 = new IFormulaCalcNode[array2.Length];
					}
					PalArrayUtil.Fill(array2, 0, array2.Length, singleValue);
					array[num++] = array2;
					if (exactOnce)
					{
						boolArrayList.Add(value: false);
					}
				}
				else if (exactOnce)
				{
					boolArrayList[num3] = true;
				}
			}
			// exactOnce with some repeated rows: if every kept row repeats the result is #VALUE,
			// otherwise only rows never repeated are kept.
			if (exactOnce && boolArrayList.ContainsTrue())
			{
				if (!boolArrayList.ContainsFalse())
				{
					return new RangeDataWrapperSingle(FormulaNodeError.ValueInstance, RefMode.Value, FormulaNodeType.Function);
				}
				IFormulaCalcNode[][] array5 = new IFormulaCalcNode[num][];
				int num6 = 0;
				for (int k = 0; k < num; k++)
				{
					if (!boolArrayList[k])
					{
						array5[num6++] = array[k];
					}
				}
				array = array5;
				num = num6;
			}
			else if (num == vWrapper.RowCount)
			{
				// Returning the same wrapper tells the caller by reference that nothing was
				// removed.
				return vWrapper;
			}
			// A single result row becomes a 1D row as wide as the input.
			if (num == 1)
			{
				return new RangeDataWrapperArray1D(RefMode.Value, FormulaNodeType.Function, new FormulaArray1DCalcNode(array[0]), singleColumn: false, 0, array2.Length, singleValue, 0, rangeEnumerateAll: false);
			}
			// Spare slots are trimmed before the 2D result is built.
			if (num < array.Length)
			{
				IFormulaCalcNode[][] array6 = new IFormulaCalcNode[num][];
				System.Array.Copy(array, 0, array6, 0, num);
				array = array6;
			}
			return new RangeDataWrapperArray2D(new FormulaArray2DCalcNode(array));
		}

		/// <summary>
		/// Filters argument 0 by argument 1, a row or column of include values matching the data's
		/// width or height; each true entry selects a column or row. Argument 2, when given, is
		/// returned when nothing is selected; without it the answer is #CALC!.
		/// </summary>
		public static IFormulaCalcNode CalcFILTER(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
		{
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = arrParam[0].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | 1);
			if (rangeDataWrapperFormulaNode.BaseType == FormulaNodeType.Error)
			{
				rangeDataWrapperFormulaNode.IsIdle = true;
				return rangeDataWrapperFormulaNode.GetValue(0, 0);
			}
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode2 = arrParam[1].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | 1);
			if (rangeDataWrapperFormulaNode2.BaseType == FormulaNodeType.Error)
			{
				rangeDataWrapperFormulaNode.IsIdle = true;
				rangeDataWrapperFormulaNode2.IsIdle = true;
				return rangeDataWrapperFormulaNode2.GetValue(0, 0);
			}
			if (rangeDataWrapperFormulaNode2.SingleRow)
			{
				// A 1x1 include only works with 1D data: true returns the data, false the third
				// argument or #VALUE.
				if (rangeDataWrapperFormulaNode2.SingleColumn)
				{
					rangeDataWrapperFormulaNode2.IsIdle = true;
					rangeDataWrapperFormulaNode.IsIdle = true;
					if (!rangeDataWrapperFormulaNode.SingleRow && !rangeDataWrapperFormulaNode.SingleColumn)
					{
						return FormulaNodeError.ValueInstance;
					}
					FormulaNodeBoolean formulaNodeBoolean = rangeDataWrapperFormulaNode2.GetValue(0, 0).ToBooleanValue(relInfo);
					if (formulaNodeBoolean == null)
					{
						return FormulaNodeError.ValueInstance;
					}
					if (formulaNodeBoolean.BooleanValue)
					{
						return FormulaCalcNodeArrayWrapper.ToCalcNode(rangeDataWrapperFormulaNode);
					}
					return (arrParam.Length > 2) ? arrParam[2] : FormulaNodeError.ValueInstance;
				}
				// A row of include values selects columns and must be as wide as the data.
				if (rangeDataWrapperFormulaNode2.ColumnCount != rangeDataWrapperFormulaNode.ColumnCount)
				{
					rangeDataWrapperFormulaNode.IsIdle = true;
					rangeDataWrapperFormulaNode2.IsIdle = true;
					return FormulaNodeError.ValueInstance;
				}
			}
			else if (!rangeDataWrapperFormulaNode2.SingleColumn || rangeDataWrapperFormulaNode2.RowCount != rangeDataWrapperFormulaNode.RowCount)
			{
				// Otherwise include must be a column as tall as the data; a 2D include is #VALUE.
				rangeDataWrapperFormulaNode.IsIdle = true;
				rangeDataWrapperFormulaNode2.IsIdle = true;
				return FormulaNodeError.ValueInstance;
			}
			IntArrayList intArrayList = new IntArrayList(System.Math.Min(16, rangeDataWrapperFormulaNode2.DataCount));
			rangeDataWrapperFormulaNode2.ResetIterator();
			// flag2 stays true until the iterator first skips an index; then the default value is
			// converted once and flag records whether it is true, in which case every skipped
			// index counts as selected. num is the next expected index.
			bool flag = false;
			bool flag2 = true;
			int num = 0;
			AbstractInterruptMonitor interruptMonitor = relInfo.Cache.Workbook.InterruptMonitor;
			interruptMonitor.CheckInterrupt();
			while (rangeDataWrapperFormulaNode2.MoveNext())
			{
				if (interruptMonitor.CheckInterrupt(100))
				{
					break;
				}
				// Before the first gap: on finding one, the skipped indexes are added when the
				// default converts to true.
				if (flag2)
				{
					int dataIndex = rangeDataWrapperFormulaNode2.DataIndex;
					if (dataIndex > num)
					{
						flag2 = false;
						IFormulaCalcNode iFormulaCalcNode = rangeDataWrapperFormulaNode2.DefaultValue.ToBooleanValue(relInfo);
						if (iFormulaCalcNode != null && ((FormulaNodeBoolean)iFormulaCalcNode).BooleanValue)
						{
							flag = true;
							while (num < dataIndex)
							{
								intArrayList.Add(num);
								num++;
							}
						}
					}
					num++;
				}
				else if (flag)
				{
					// After a gap with a true default: indexes skipped since the last visited cell
					// are added.
					int dataIndex2 = rangeDataWrapperFormulaNode2.DataIndex;
					if (dataIndex2 > num)
					{
						while (num < dataIndex2)
						{
							intArrayList.Add(num);
							num++;
						}
					}
					num++;
				}
				// The visited cell's own value decides whether its index is added; values that do
				// not convert to a Boolean select nothing.
				IFormulaCalcNode iFormulaCalcNode2 = rangeDataWrapperFormulaNode2.Current.ToBooleanValue(relInfo);
				if (iFormulaCalcNode2 != null && ((FormulaNodeBoolean)iFormulaCalcNode2).BooleanValue)
				{
					intArrayList.Add(rangeDataWrapperFormulaNode2.DataIndex);
				}
			}
			// Indexes after the last visited cell get the same default treatment; they are added
			// from the last position down.
			if (flag2)
			{
				if (num < rangeDataWrapperFormulaNode2.DataCount)
				{
					IFormulaCalcNode iFormulaCalcNode3 = rangeDataWrapperFormulaNode2.DefaultValue.ToBooleanValue(relInfo);
					if (iFormulaCalcNode3 != null && ((FormulaNodeBoolean)iFormulaCalcNode3).BooleanValue)
					{
						int num2 = rangeDataWrapperFormulaNode2.DataCount - 1;
						while (num2 >= num)
						{
							intArrayList.Add(num2);
							num2--;
						}
					}
				}
			}
			else if (flag && num < rangeDataWrapperFormulaNode2.DataCount)
			{
				int num3 = rangeDataWrapperFormulaNode2.DataCount - 1;
				while (num3 >= num)
				{
					intArrayList.Add(num3);
					num3--;
				}
			}
			rangeDataWrapperFormulaNode2.IsIdle = true;
			// Nothing selected: the third argument, or #CALC! without one.
			if (intArrayList.Count < 1)
			{
				rangeDataWrapperFormulaNode.IsIdle = true;
				return (arrParam.Length > 2) ? arrParam[2] : FormulaNodeError.CalcInstance;
			}
			// The selected count equals the data's cell count: the data is returned unchanged.
			if (intArrayList.Count == rangeDataWrapperFormulaNode.DataCount)
			{
				return FormulaCalcNodeArrayWrapper.ToCalcNode(rangeDataWrapperFormulaNode);
			}
			// One selection: a single cell when the data is 1D along the selection, otherwise that
			// single column or row.
			if (intArrayList.Count == 1)
			{
				if (rangeDataWrapperFormulaNode2.SingleRow)
				{
					if (rangeDataWrapperFormulaNode.SingleRow)
					{
						return rangeDataWrapperFormulaNode.GetValue(0, intArrayList[0]);
					}
					return new FormulaCalcNodeArrayWrapper(rangeDataWrapperFormulaNode.GetSingleColumn(intArrayList[0]));
				}
				if (rangeDataWrapperFormulaNode.SingleColumn)
				{
					return rangeDataWrapperFormulaNode.GetValue(intArrayList[0], 0);
				}
				return new FormulaCalcNodeArrayWrapper(rangeDataWrapperFormulaNode.GetSingleRow(intArrayList[0]));
			}
			// Several selections: the data is reduced to the selected columns for a row include,
			// or rows for a column include.
			int[] array = intArrayList.ToArray(writable: false);
			if (rangeDataWrapperFormulaNode2.SingleRow)
			{
				return new FormulaCalcNodeArrayWrapper(rangeDataWrapperFormulaNode.FilterColumns(array, allowSameIndex: false, RefMode.Value, FormulaNodeType.Function));
			}
			return new FormulaCalcNodeArrayWrapper(rangeDataWrapperFormulaNode.FilterRows(array, allowSameIndex: false, RefMode.Value, FormulaNodeType.Function));
		}

		/// <summary>
		/// Sorts argument 0 with optional sort index, sort order and by-column arguments. A
		/// reference argument stays a reference so sort keys can be derived row or column
		/// references; otherwise it becomes a wrapper whose rows or columns are the keys.
		/// RangeDataWrapperUtil.Sort returns the new order as indexes, which then reorder rows, or
		/// columns when flag is true.
		/// </summary>
		public static IFormulaCalcNode CalcSORT(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
		{
			IFormulaCalcNode formulaCalcNode = FormulaNodeValueUtil.RequireReferenceForRangeDataWrapper(arrParam[0], relInfo);
			if (formulaCalcNode.IsErrorNode)
			{
				return formulaCalcNode;
			}
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode;
			// A reference is wrapped only after sorting, to apply the order.
			if (formulaCalcNode.IsReferenceNode)
			{
				rangeDataWrapperFormulaNode = null;
			}
			else
			{
				rangeDataWrapperFormulaNode = arrParam[0].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | 1);
				if (rangeDataWrapperFormulaNode.BaseType == FormulaNodeType.Error)
				{
					rangeDataWrapperFormulaNode.IsIdle = true;
					return rangeDataWrapperFormulaNode.GetValue(0, 0);
				}
			}
			IRangeDataWrapperFormulaNode[] rangeDataWrapperFormulaNodeArray = null;
			RangeReference[] array = null;
			BoolArray descArray = null;
			// flag is the fourth argument: true sorts columns, using rows as keys.
			bool flag = false;
			if (arrParam.Length > 1)
			{
				IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode2;
				// An omitted sort index means 1.
				if (arrParam[1].IsNullNode)
				{
					rangeDataWrapperFormulaNode2 = new RangeDataWrapperSingle(FormulaCalcNodeDouble.VALUENODE_ONE, RefMode.Value, FormulaNodeType.Double);
				}
				else
				{
					rangeDataWrapperFormulaNode2 = arrParam[1].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | 1);
					if (rangeDataWrapperFormulaNode2.BaseType == FormulaNodeType.Error)
					{
						if (rangeDataWrapperFormulaNode != null)
						{
							rangeDataWrapperFormulaNode.IsIdle = true;
						}
						rangeDataWrapperFormulaNode2.IsIdle = true;
						return rangeDataWrapperFormulaNode2.GetValue(0, 0);
					}
					// The sort index must be a row or a column of indexes; 2D is #VALUE.
					if (!rangeDataWrapperFormulaNode2.SingleRow && !rangeDataWrapperFormulaNode2.SingleColumn)
					{
						if (rangeDataWrapperFormulaNode != null)
						{
							rangeDataWrapperFormulaNode.IsIdle = true;
						}
						rangeDataWrapperFormulaNode2.IsIdle = true;
						return FormulaNodeError.ValueInstance;
					}
				}
				if (arrParam.Length > 2)
				{
					IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode3 = arrParam[2].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
					if (rangeDataWrapperFormulaNode3.BaseType == FormulaNodeType.Error)
					{
						if (rangeDataWrapperFormulaNode != null)
						{
							rangeDataWrapperFormulaNode.IsIdle = true;
						}
						rangeDataWrapperFormulaNode2.IsIdle = true;
						rangeDataWrapperFormulaNode3.IsIdle = true;
						return rangeDataWrapperFormulaNode3.GetValue(0, 0);
					}
					// A single sort order of -1 makes every key descending, 1 keeps all ascending,
					// and any other value is #VALUE.
					if (rangeDataWrapperFormulaNode3.Single)
					{
						IFormulaCalcNode singleValue = rangeDataWrapperFormulaNode3.GetValue(0, 0).GetSingleValue(relInfo);
						if (singleValue.IsErrorNode)
						{
							if (rangeDataWrapperFormulaNode != null)
							{
								rangeDataWrapperFormulaNode.IsIdle = true;
							}
							rangeDataWrapperFormulaNode2.IsIdle = true;
							rangeDataWrapperFormulaNode3.IsIdle = true;
							return singleValue;
						}
						singleValue = singleValue.ToDoubleValue(relInfo, FormulaValueAcceptedType.SB);
						if (singleValue == null)
						{
							if (rangeDataWrapperFormulaNode != null)
							{
								rangeDataWrapperFormulaNode.IsIdle = true;
							}
							rangeDataWrapperFormulaNode2.IsIdle = true;
							rangeDataWrapperFormulaNode3.IsIdle = true;
							return FormulaNodeError.ValueInstance;
						}
						int intValue = ((FormulaCalcNodeDouble)singleValue).IntValue;
						if (intValue == -1)
						{
							descArray = BoolArray.CreateBoolArray(rangeDataWrapperFormulaNode2.DataCount);
							descArray.Fill(0, descArray.Length, value: true);
						}
						else if (intValue != 1)
						{
							if (rangeDataWrapperFormulaNode != null)
							{
								rangeDataWrapperFormulaNode.IsIdle = true;
							}
							rangeDataWrapperFormulaNode2.IsIdle = true;
							rangeDataWrapperFormulaNode3.IsIdle = true;
							return FormulaNodeError.ValueInstance;
						}
					}
					else
					{
						// An order array must have the same shape as the index argument and hold
						// only -1 and 1; descArray marks the -1 positions.
						if (rangeDataWrapperFormulaNode3.RowCount != rangeDataWrapperFormulaNode2.RowCount || rangeDataWrapperFormulaNode3.ColumnCount != rangeDataWrapperFormulaNode2.ColumnCount)
						{
							if (rangeDataWrapperFormulaNode != null)
							{
								rangeDataWrapperFormulaNode.IsIdle = true;
							}
							rangeDataWrapperFormulaNode2.IsIdle = true;
							rangeDataWrapperFormulaNode3.IsIdle = true;
							return FormulaNodeError.ValueInstance;
						}
						FormulaValueOptions formulaValueOptions = new FormulaValueOptions();
						formulaValueOptions.AcceptedType = FormulaValueAcceptedType.SB;
						formulaValueOptions.SetErrorOnError(setErrorOnError: true, FormulaNodeError.ValueInstance);
						formulaValueOptions.ErrorOnReject = FormulaNodeError.ValueInstance;
						double[] array2 = new double[rangeDataWrapperFormulaNode3.DataCount];
						rangeDataWrapperFormulaNode3.ResetIterator();
						if (rangeDataWrapperFormulaNode3.ToDoubleArray(array2, relInfo, formulaValueOptions).IsErrorNode)
						{
							if (rangeDataWrapperFormulaNode != null)
							{
								rangeDataWrapperFormulaNode.IsIdle = true;
							}
							rangeDataWrapperFormulaNode2.IsIdle = true;
							rangeDataWrapperFormulaNode3.IsIdle = true;
							return FormulaNodeError.ValueInstance;
						}
						descArray = BoolArray.CreateBoolArray(rangeDataWrapperFormulaNode2.DataCount);
						for (int i = 0; i < array2.Length; i++)
						{
							int num = (int)array2[i];
							if (num == -1)
							{
								descArray[i] = true;
							}
							else if (num != 1)
							{
								if (rangeDataWrapperFormulaNode != null)
								{
									rangeDataWrapperFormulaNode.IsIdle = true;
								}
								rangeDataWrapperFormulaNode2.IsIdle = true;
								rangeDataWrapperFormulaNode3.IsIdle = true;
								return FormulaNodeError.ValueInstance;
							}
						}
					}
					rangeDataWrapperFormulaNode3.IsIdle = true;
					if (arrParam.Length > 3)
					{
						IFormulaCalcNode singleValue2 = arrParam[3].GetSingleValue(relInfo);
						if (singleValue2.IsErrorNode)
						{
							if (rangeDataWrapperFormulaNode != null)
							{
								rangeDataWrapperFormulaNode.IsIdle = true;
							}
							rangeDataWrapperFormulaNode2.IsIdle = true;
							return singleValue2;
						}
						singleValue2 = singleValue2.ToBooleanValue(relInfo);
						if (singleValue2 == null)
						{
							if (rangeDataWrapperFormulaNode != null)
							{
								rangeDataWrapperFormulaNode.IsIdle = true;
							}
							rangeDataWrapperFormulaNode2.IsIdle = true;
							return FormulaNodeError.ValueInstance;
						}
						flag = ((FormulaNodeBoolean)singleValue2).BooleanValue;
					}
				}
				// A single key index must lie in 1..width, or 1..height when sorting columns.
				if (rangeDataWrapperFormulaNode2.Single)
				{
					FormulaCalcNodeDouble formulaCalcNodeDouble = rangeDataWrapperFormulaNode2.GetValue(0, 0).ToDoubleValue(relInfo, FormulaValueAcceptedType.SB);
					rangeDataWrapperFormulaNode2.IsIdle = true;
					if (formulaCalcNodeDouble == null || formulaCalcNodeDouble.IntValue < 1 || formulaCalcNodeDouble.IntValue > (formulaCalcNode.IsReferenceNode ? (flag ? ((FormulaCalcNodeReference)formulaCalcNode).RangeReference.Height : ((FormulaCalcNodeReference)formulaCalcNode).RangeReference.Width) : (flag ? rangeDataWrapperFormulaNode.RowCount : rangeDataWrapperFormulaNode.ColumnCount)))
					{
						if (rangeDataWrapperFormulaNode != null)
						{
							rangeDataWrapperFormulaNode.IsIdle = true;
						}
						return FormulaNodeError.ValueInstance;
					}
					if (formulaCalcNode.IsReferenceNode)
					{
						RangeReference rangeReference = ((FormulaCalcNodeReference)formulaCalcNode).RangeReference;
						if (flag)
						{
							// Reordering the columns of one column, or the rows of one row,
							// changes nothing, so the argument is returned as it is.
							if (rangeReference.IsSingleColumn)
							{
								return formulaCalcNode;
							}
							// The key is the row (flag true) or column picked by the index, e.g.
							// index 2 on a range starting at row 5 gives row 6.
							int num2 = rangeReference.StartRow + formulaCalcNodeDouble.IntValue - 1;
							array = new RangeReference[1]
							{
								rangeReference.DeriveInstance(num2, rangeReference.StartColumn, num2, rangeReference.EndColumn)
							};
						}
						else
						{
							if (rangeReference.IsSingleRow)
							{
								return formulaCalcNode;
							}
							int num3 = rangeReference.StartColumn + formulaCalcNodeDouble.IntValue - 1;
							array = new RangeReference[1]
							{
								rangeReference.DeriveInstance(rangeReference.StartRow, num3, rangeReference.EndRow, num3)
							};
						}
					}
					else
					{
						if (flag)
						{
							if (rangeDataWrapperFormulaNode.SingleColumn)
							{
								return FormulaCalcNodeArrayWrapper.ToCalcNode(rangeDataWrapperFormulaNode);
							}
						}
						else if (rangeDataWrapperFormulaNode.SingleRow)
						{
							return FormulaCalcNodeArrayWrapper.ToCalcNode(rangeDataWrapperFormulaNode);
						}
						IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode4 = (flag ? rangeDataWrapperFormulaNode.GetSingleRow(formulaCalcNodeDouble.IntValue - 1) : rangeDataWrapperFormulaNode.GetSingleColumn(formulaCalcNodeDouble.IntValue - 1));
						rangeDataWrapperFormulaNodeArray = new IRangeDataWrapperFormulaNode[1]
						{
							rangeDataWrapperFormulaNode4
						};
					}
				}
				else
				{
					int num4 = formulaCalcNode.IsReferenceNode ? (flag ? ((FormulaCalcNodeReference)formulaCalcNode).RangeReference.Height : ((FormulaCalcNodeReference)formulaCalcNode).RangeReference.Width) : (flag ? rangeDataWrapperFormulaNode.RowCount : rangeDataWrapperFormulaNode.ColumnCount);
					// More key indexes than rows or columns available: #VALUE.
					if (rangeDataWrapperFormulaNode2.DataCount > num4)
					{
						if (rangeDataWrapperFormulaNode != null)
						{
							rangeDataWrapperFormulaNode.IsIdle = true;
						}
						rangeDataWrapperFormulaNode2.IsIdle = true;
						return FormulaNodeError.ValueInstance;
					}
					double[] array3 = new double[rangeDataWrapperFormulaNode2.DataCount];
					FormulaValueOptions formulaValueOptions2 = new FormulaValueOptions();
					formulaValueOptions2.AcceptedType = FormulaValueAcceptedType.SB;
					formulaValueOptions2.SetErrorOnError(setErrorOnError: true, FormulaNodeError.ValueInstance);
					formulaValueOptions2.ErrorOnReject = FormulaNodeError.ValueInstance;
					rangeDataWrapperFormulaNode2.ResetIterator();
					if (rangeDataWrapperFormulaNode2.ToDoubleArray(array3, relInfo, formulaValueOptions2).IsErrorNode)
					{
						if (rangeDataWrapperFormulaNode != null)
						{
							rangeDataWrapperFormulaNode.IsIdle = true;
						}
						rangeDataWrapperFormulaNode2.IsIdle = true;
						return FormulaNodeError.ValueInstance;
					}
					rangeDataWrapperFormulaNode2.IsIdle = true;
					for (int j = 0; j < array3.Length; j++)
					{
						int num5 = (int)array3[j];
						if (num5 < 1 || num5 > num4)
						{
							if (rangeDataWrapperFormulaNode != null)
							{
								rangeDataWrapperFormulaNode.IsIdle = true;
							}
							return FormulaNodeError.ValueInstance;
						}
					}
					if (flag)
					{
						if (formulaCalcNode.IsReferenceNode)
						{
							if (((FormulaCalcNodeReference)formulaCalcNode).RangeReference.IsSingleColumn)
							{
								return formulaCalcNode;
							}
						}
						else if (rangeDataWrapperFormulaNode.SingleColumn)
						{
							return FormulaCalcNodeArrayWrapper.ToCalcNode(rangeDataWrapperFormulaNode);
						}
					}
					else
					{
						if (formulaCalcNode.IsReferenceNode)
						{
							if (((FormulaCalcNodeReference)formulaCalcNode).RangeReference.IsSingleRow)
							{
								return formulaCalcNode;
							}
						}
						else if (rangeDataWrapperFormulaNode.SingleRow)
						{
							return FormulaCalcNodeArrayWrapper.ToCalcNode(rangeDataWrapperFormulaNode);
						}
					}
					RangeReference rangeReference2;
					if (formulaCalcNode.IsReferenceNode)
					{
						rangeReference2 = ((FormulaCalcNodeReference)formulaCalcNode).RangeReference;
						array = new RangeReference[array3.Length];
					}
					else
					{
						rangeReference2 = null;
						rangeDataWrapperFormulaNodeArray = new IRangeDataWrapperFormulaNode[array3.Length];
					}
					int num6 = 0;
					// Repeated indexes are dropped, keeping the first occurrence; e.g. [2, 1, 2]
					// keeps keys 2 and 1, and the arrays are then trimmed to the kept count.
					for (int k = 0; k < array3.Length; k++)
					{
						int num7 = (int)array3[k];
						bool flag3 = true;
						for (int l = 0; l < k; l++)
						{
							if ((int)array3[l] == num7)
							{
								flag3 = false;
								break;
							}
						}
						if (flag3)
						{
							if (formulaCalcNode.IsReferenceNode)
							{
								if (flag)
								{
									int num8 = rangeReference2.StartRow + num7 - 1;
									array[num6++] = rangeReference2.DeriveInstance(num8, rangeReference2.StartColumn, num8, rangeReference2.EndColumn);
								}
								else
								{
									int num9 = rangeReference2.StartColumn + num7 - 1;
									array[num6++] = rangeReference2.DeriveInstance(rangeReference2.StartRow, num9, rangeReference2.EndRow, num9);
								}
							}
							else
							{
								rangeDataWrapperFormulaNodeArray[num6++] = (flag ? rangeDataWrapperFormulaNode.GetSingleRow(num7 - 1) : rangeDataWrapperFormulaNode.GetSingleColumn(num7 - 1));
							}
						}
					}
					if (num6 < array3.Length)
					{
						if (formulaCalcNode.IsReferenceNode)
						{
							RangeReference[] array4 = new RangeReference[num6];
							System.Array.Copy(array, 0, array4, 0, num6);
							array = array4;
						}
						else
						{
							IRangeDataWrapperFormulaNode[] array5 = new IRangeDataWrapperFormulaNode[num6];
							System.Array.Copy(rangeDataWrapperFormulaNodeArray, 0, array5, 0, num6);
							rangeDataWrapperFormulaNodeArray = array5;
						}
					}
				}
			}
			else
			{
				// No sort index: rows are sorted by the first column, and a single-row argument is
				// returned unchanged.
				if (formulaCalcNode.IsReferenceNode)
				{
					RangeReference rangeReference = ((FormulaCalcNodeReference)formulaCalcNode).RangeReference;
					if (rangeReference.IsSingleRow)
					{
						return formulaCalcNode;
					}
					array = new RangeReference[1]
					{
						rangeReference.DeriveInstance(rangeReference.StartRow, rangeReference.StartColumn, rangeReference.EndRow, rangeReference.StartColumn)
					};
				}
				else
				{
					if (rangeDataWrapperFormulaNode.SingleRow)
					{
						return FormulaCalcNodeArrayWrapper.ToCalcNode(rangeDataWrapperFormulaNode);
					}
					rangeDataWrapperFormulaNodeArray = new IRangeDataWrapperFormulaNode[1]
					{
						rangeDataWrapperFormulaNode.GetSingleColumn(0)
					};
				}
			}
			int[] array6 = RangeDataWrapperUtil.Sort(array, rangeDataWrapperFormulaNodeArray, relInfo, descArray, true, false);
			// A null order returns formulaCalcNode without reordering.
			if (array6 == null)
			{
				return formulaCalcNode;
			}
			if (formulaCalcNode.IsReferenceNode)
			{
				rangeDataWrapperFormulaNode = formulaCalcNode.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
			}
			// The order may repeat an index, so allowSameIndex is true; it selects rows, or
			// columns when flag is true.
			rangeDataWrapperFormulaNode = ((!flag) ? rangeDataWrapperFormulaNode.FilterRows(array6, allowSameIndex: true, RefMode.Value, FormulaNodeType.Function) : rangeDataWrapperFormulaNode.FilterColumns(array6, allowSameIndex: true, RefMode.Value, FormulaNodeType.Function));
			return FormulaCalcNodeArrayWrapper.ToCalcNode(rangeDataWrapperFormulaNode);
		}

		/// <summary>
		/// Sorts argument 0 by further arrays: pairs of by-array and sort order sit at indexes 1 +
		/// 2i and 2 + 2i. Every by-array must be a row as wide as the data (columns are reordered)
		/// or a column as tall as it (rows are reordered), matching the first one's orientation.
		/// </summary>
		public static IFormulaCalcNode CalcSORTBY(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
		{
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = arrParam[0].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | 1);
			if (rangeDataWrapperFormulaNode.BaseType == FormulaNodeType.Error)
			{
				rangeDataWrapperFormulaNode.IsIdle = true;
				return rangeDataWrapperFormulaNode.GetValue(0, 0);
			}
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode2 = arrParam[1].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
			if (rangeDataWrapperFormulaNode2.BaseType == FormulaNodeType.Error)
			{
				rangeDataWrapperFormulaNode.IsIdle = true;
				rangeDataWrapperFormulaNode2.IsIdle = true;
				return rangeDataWrapperFormulaNode2.GetValue(0, 0);
			}
			// A single by value gives nothing to sort: 1D data is returned, 2D data is #VALUE.
			if (rangeDataWrapperFormulaNode2.Single)
			{
				rangeDataWrapperFormulaNode2.IsIdle = true;
				if (!rangeDataWrapperFormulaNode.SingleRow && !rangeDataWrapperFormulaNode.SingleColumn)
				{
					return FormulaNodeError.ValueInstance;
				}
				return FormulaCalcNodeArrayWrapper.ToCalcNode(rangeDataWrapperFormulaNode);
			}
			bool flag;
			// A by-array row means columns are reordered (flag true); a column means rows.
			if (rangeDataWrapperFormulaNode2.SingleRow)
			{
				if (rangeDataWrapperFormulaNode2.ColumnCount != rangeDataWrapperFormulaNode.ColumnCount)
				{
					rangeDataWrapperFormulaNode.IsIdle = true;
					rangeDataWrapperFormulaNode2.IsIdle = true;
					return FormulaNodeError.ValueInstance;
				}
				flag = true;
			}
			else
			{
				if (!rangeDataWrapperFormulaNode2.SingleColumn || rangeDataWrapperFormulaNode2.RowCount != rangeDataWrapperFormulaNode.RowCount)
				{
					rangeDataWrapperFormulaNode.IsIdle = true;
					rangeDataWrapperFormulaNode2.IsIdle = true;
					return FormulaNodeError.ValueInstance;
				}
				flag = false;
			}
			BoolArray descArray = null;
			if (arrParam.Length > 2)
			{
				IFormulaCalcNode formulaCalcNode = arrParam[2].GetSingleValue(relInfo);
				if (formulaCalcNode.IsErrorNode)
				{
					rangeDataWrapperFormulaNode.IsIdle = true;
					rangeDataWrapperFormulaNode2.IsIdle = true;
					return formulaCalcNode;
				}
				FormulaCalcNodeDouble formulaCalcNodeDouble = formulaCalcNode.ToDoubleValue(relInfo, FormulaValueAcceptedType.SB);
				if (formulaCalcNodeDouble == null)
				{
					rangeDataWrapperFormulaNode.IsIdle = true;
					rangeDataWrapperFormulaNode2.IsIdle = true;
					return FormulaNodeError.ValueInstance;
				}
				int intValue = formulaCalcNodeDouble.IntValue;
				if (intValue == -1)
				{
					// One flag per by-array: (Length - 1) >> 1, e.g. 5 arguments give 2.
					descArray = BoolArray.CreateBoolArray(arrParam.Length - 1 >> 1);
					descArray[0] = true;
				}
				else if (intValue != 1)
				{
					rangeDataWrapperFormulaNode.IsIdle = true;
					rangeDataWrapperFormulaNode2.IsIdle = true;
					return FormulaNodeError.ValueInstance;
				}
			}
			IRangeDataWrapperFormulaNode[] array;
			// Further by-arrays exist only with more than four arguments; each must match the
			// first one's orientation and size, and its order must be -1 or 1.
			if (arrParam.Length > 4)
			{
				array = new IRangeDataWrapperFormulaNode[arrParam.Length - 1 >> 1];
				array[0] = rangeDataWrapperFormulaNode2;
				for (int i = 1; i < array.Length; i++)
				{
					rangeDataWrapperFormulaNode2 = arrParam[1 + (i << 1)].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
					if (rangeDataWrapperFormulaNode2.BaseType == FormulaNodeType.Error)
					{
						rangeDataWrapperFormulaNode.IsIdle = true;
						rangeDataWrapperFormulaNode2.IsIdle = true;
						// On failure every by-array gathered so far is released.
						for (int num = i - 1; num > -1; num--)
						{
							array[num].IsIdle = true;
						}
						return rangeDataWrapperFormulaNode2.GetValue(0, 0);
					}
					if (flag)
					{
						if (!rangeDataWrapperFormulaNode2.SingleRow || rangeDataWrapperFormulaNode2.ColumnCount != rangeDataWrapperFormulaNode.ColumnCount)
						{
							rangeDataWrapperFormulaNode.IsIdle = true;
							rangeDataWrapperFormulaNode2.IsIdle = true;
							for (int num2 = i - 1; num2 > -1; num2--)
							{
								array[num2].IsIdle = true;
							}
							return FormulaNodeError.ValueInstance;
						}
					}
					else if (!rangeDataWrapperFormulaNode2.SingleColumn || rangeDataWrapperFormulaNode2.RowCount != rangeDataWrapperFormulaNode.RowCount)
					{
						rangeDataWrapperFormulaNode.IsIdle = true;
						rangeDataWrapperFormulaNode2.IsIdle = true;
						for (int num3 = i - 1; num3 > -1; num3--)
						{
							array[num3].IsIdle = true;
						}
						return FormulaNodeError.ValueInstance;
					}
					IFormulaCalcNode singleValue = arrParam[2 + (i << 1)].GetSingleValue(relInfo);
					if (singleValue.IsErrorNode)
					{
						rangeDataWrapperFormulaNode.IsIdle = true;
						rangeDataWrapperFormulaNode2.IsIdle = true;
						for (int num4 = i - 1; num4 > -1; num4--)
						{
							array[num4].IsIdle = true;
						}
						return singleValue;
					}
					FormulaCalcNodeDouble formulaCalcNodeDouble2 = singleValue.ToDoubleValue(relInfo, FormulaValueAcceptedType.SB);
					if (formulaCalcNodeDouble2 == null)
					{
						rangeDataWrapperFormulaNode.IsIdle = true;
						rangeDataWrapperFormulaNode2.IsIdle = true;
						for (int num5 = i - 1; num5 > -1; num5--)
						{
							array[num5].IsIdle = true;
						}
						return FormulaNodeError.ValueInstance;
					}
					int intValue2 = formulaCalcNodeDouble2.IntValue;
					if (intValue2 == -1)
					{
						if (descArray == null)
						{
							descArray = BoolArray.CreateBoolArray(array.Length);
						}
						descArray[i] = true;
					}
					else if (intValue2 != 1)
					{
						rangeDataWrapperFormulaNode.IsIdle = true;
						rangeDataWrapperFormulaNode2.IsIdle = true;
						for (int num6 = i - 1; num6 > -1; num6--)
						{
							array[num6].IsIdle = true;
						}
						return FormulaNodeError.ValueInstance;
					}
					array[i] = rangeDataWrapperFormulaNode2;
				}
			}
			else
			{
				array = new IRangeDataWrapperFormulaNode[1]
				{
					rangeDataWrapperFormulaNode2
				};
			}
			// Keys come from every by-array in argument order; a null order leaves the data as it
			// was.
			int[] array2 = RangeDataWrapperUtil.Sort(array, relInfo, descArray, ignoreTitle: true, default(bool), default(System.Collections.Hashtable[]));
			IRangeDataWrapperFormulaNode[] array3 = array;
			foreach (IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode3 in array3)
			{
				rangeDataWrapperFormulaNode3.IsIdle = true;
			}
			if (array2 != null)
			{
				rangeDataWrapperFormulaNode = ((!flag) ? rangeDataWrapperFormulaNode.FilterRows(array2, allowSameIndex: true, RefMode.Value, FormulaNodeType.Function) : rangeDataWrapperFormulaNode.FilterColumns(array2, allowSameIndex: true, RefMode.Value, FormulaNodeType.Function));
			}
			return FormulaCalcNodeArrayWrapper.ToCalcNode(rangeDataWrapperFormulaNode);
		}

		/// <summary>
		/// Picks rows (isRow true) or columns of argument 0 by the indexes in the later arguments,
		/// each a number or a row or column of numbers. Indexes count from 1 at the start, or from
		/// the end when negative, and may repeat.
		/// </summary>
		internal static IFormulaCalcNode CalcCHOOSEARRAY(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, bool isRow)
		{
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = arrParam[0].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | 1);
			if (rangeDataWrapperFormulaNode.BaseType == FormulaNodeType.Error)
			{
				rangeDataWrapperFormulaNode.IsIdle = true;
				return rangeDataWrapperFormulaNode.GetValue(0, 0);
			}
			IntArrayList intArrayList = new IntArrayList(arrParam.Length - 1);
			// num is the number of rows, or columns, to choose from.
			int num = isRow ? rangeDataWrapperFormulaNode.RowCount : rangeDataWrapperFormulaNode.ColumnCount;
			// flag stays true while indexes strictly increase; num2 is the last index seen.
			int num2 = -1;
			bool flag = true;
			for (int i = 1; i < arrParam.Length; i++)
			{
				IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode2 = arrParam[i].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
				if (rangeDataWrapperFormulaNode2.BaseType == FormulaNodeType.Error)
				{
					rangeDataWrapperFormulaNode.IsIdle = true;
					rangeDataWrapperFormulaNode2.IsIdle = true;
					return rangeDataWrapperFormulaNode2.GetValue(0, 0);
				}
				if (rangeDataWrapperFormulaNode2.Single)
				{
					FormulaCalcNodeDouble formulaCalcNodeDouble = rangeDataWrapperFormulaNode2.GetValue(0, 0).GetSingleValue(relInfo).ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
					if (formulaCalcNodeDouble == null)
					{
						rangeDataWrapperFormulaNode.IsIdle = true;
						rangeDataWrapperFormulaNode2.IsIdle = true;
						return FormulaNodeError.ValueInstance;
					}
					int num3 = formulaCalcNodeDouble.IntValue;
					// Negative indexes count from the end, positive ones from 1: with 5 rows, 2
					// gives 1, -1 gives 4, -5 gives 0, and 0 or 6 fall out of range and give
					// #VALUE.
					num3 = (num3 < 0) ? (num3 + num) : (num3 - 1);
					if (num3 < 0 || num3 >= num)
					{
						rangeDataWrapperFormulaNode.IsIdle = true;
						rangeDataWrapperFormulaNode2.IsIdle = true;
						return FormulaNodeError.ValueInstance;
					}
					if (flag)
					{
						if (num3 <= num2)
						{
							flag = false;
						}
						else
						{
							num2 = num3;
						}
					}
					intArrayList.Add(num3);
				}
				else if (rangeDataWrapperFormulaNode2.SingleRow || rangeDataWrapperFormulaNode2.SingleColumn)
				{
					rangeDataWrapperFormulaNode2.ResetIterator();
					while (rangeDataWrapperFormulaNode2.MoveNext())
					{
						FormulaCalcNodeDouble formulaCalcNodeDouble2 = rangeDataWrapperFormulaNode2.Current.GetSingleValue(relInfo).ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
						if (formulaCalcNodeDouble2 == null)
						{
							rangeDataWrapperFormulaNode.IsIdle = true;
							rangeDataWrapperFormulaNode2.IsIdle = true;
							return FormulaNodeError.ValueInstance;
						}
						int num4 = formulaCalcNodeDouble2.IntValue;
						num4 = ((num4 < 0) ? (num4 + num) : (num4 - 1));
						if (num4 < 0 || num4 >= num)
						{
							rangeDataWrapperFormulaNode.IsIdle = true;
							rangeDataWrapperFormulaNode2.IsIdle = true;
							return FormulaNodeError.ValueInstance;
						}
						if (flag)
						{
							if (num4 <= num2)
							{
								flag = false;
							}
							else
							{
								num2 = num4;
							}
						}
						intArrayList.Add(num4);
					}
				}
				else
				{
					// A 2D index argument is #VALUE.
					rangeDataWrapperFormulaNode2.IsIdle = true;
					rangeDataWrapperFormulaNode.IsIdle = true;
					return FormulaNodeError.ValueInstance;
				}
				rangeDataWrapperFormulaNode2.IsIdle = true;
			}
			if (intArrayList.Count < 1)
			{
				rangeDataWrapperFormulaNode.IsIdle = true;
				return FormulaNodeError.ValueInstance;
			}
			if (isRow)
			{
				// Strictly increasing indexes covering every row are the identity and need no
				// filtering; otherwise the data is filtered, allowing repeated indexes only when
				// the order was not strictly increasing.
				if (!flag || intArrayList.Count != rangeDataWrapperFormulaNode.RowCount)
				{
					rangeDataWrapperFormulaNode = rangeDataWrapperFormulaNode.FilterRows(intArrayList.ToArray(false), !flag, RefMode.Value, FormulaNodeType.Function);
				}
			}
			else if (!flag || intArrayList.Count != rangeDataWrapperFormulaNode.ColumnCount)
			{
				rangeDataWrapperFormulaNode = rangeDataWrapperFormulaNode.FilterColumns(intArrayList.ToArray(false), !flag, RefMode.Value, FormulaNodeType.Function);
			}
			return FormulaCalcNodeArrayWrapper.ToCalcNode(rangeDataWrapperFormulaNode);
		}

		/// <summary>
		/// Flattens argument 0 into one row (isRow true) or column. The ignore argument picks what
		/// is kept: 0 everything, 1 drops blanks, 2 drops errors, 3 drops both; a true third
		/// argument transposes first. Cells come in iteration order, and cells the sparse iterator
		/// skips take the default value under the same ignore rule.
		/// </summary>
		internal static IFormulaCalcNode CalcTOROWCOL(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, bool isRow)
		{
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = arrParam[0].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | 1);
			// A single error is returned at once; a single other value is still checked against
			// the later arguments.
			if (rangeDataWrapperFormulaNode.Single)
			{
				rangeDataWrapperFormulaNode.IsIdle = true;
				if (rangeDataWrapperFormulaNode.BaseType == FormulaNodeType.Error)
				{
					return rangeDataWrapperFormulaNode.GetValue(0, 0);
				}
			}
			int num = 0;
			if (arrParam.Length > 1)
			{
				IFormulaCalcNode formulaCalcNode = arrParam[1].GetSingleValue(relInfo);
				if (formulaCalcNode.IsErrorNode)
				{
					return formulaCalcNode;
				}
				// ignore must convert to a number in 0..3 and the third argument to a Boolean; an
				// error in either is returned first.
				FormulaCalcNodeDouble formulaCalcNodeDouble = formulaCalcNode.ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
				if (arrParam.Length > 2)
				{
					formulaCalcNode = arrParam[2].GetSingleValue(relInfo);
					if (formulaCalcNode.IsErrorNode)
					{
						return formulaCalcNode;
					}
					if (formulaCalcNodeDouble == null)
					{
						return FormulaNodeError.ValueInstance;
					}
					num = formulaCalcNodeDouble.IntValue;
					if (num < 0 || num > 3)
					{
						return FormulaNodeError.ValueInstance;
					}
					FormulaNodeBoolean formulaNodeBoolean = formulaCalcNode.ToBooleanValue(relInfo);
					if (formulaNodeBoolean == null)
					{
						return FormulaNodeError.ValueInstance;
					}
					if (formulaNodeBoolean.BooleanValue)
					{
						rangeDataWrapperFormulaNode = rangeDataWrapperFormulaNode.Transpose();
					}
				}
				else
				{
					if (formulaCalcNodeDouble == null)
					{
						return FormulaNodeError.ValueInstance;
					}
					num = formulaCalcNodeDouble.IntValue;
					if (num < 0 || num > 3)
					{
						return FormulaNodeError.ValueInstance;
					}
				}
			}
			if (rangeDataWrapperFormulaNode.Single)
			{
				return rangeDataWrapperFormulaNode.GetValue(0, 0);
			}
			// Guards the cell count rows × columns against int overflow; too large is #NUM.
			if (!rangeDataWrapperFormulaNode.SingleRow && !rangeDataWrapperFormulaNode.SingleColumn && rangeDataWrapperFormulaNode.RowCount > int.MaxValue / rangeDataWrapperFormulaNode.ColumnCount)
			{
				return FormulaNodeError.NumInstance;
			}
			// ignore 0 keeps everything, so the wrapper is flattened directly.
			if (num == 0)
			{
				return new FormulaCalcNodeArrayWrapper(rangeDataWrapperFormulaNode.To1D(0, rangeDataWrapperFormulaNode.DataCount, !isRow));
			}
			// Sized for every cell; num2 counts the kept ones and sets the result length.
			IFormulaCalcNode[] array = new IFormulaCalcNode[rangeDataWrapperFormulaNode.DataCount];
			rangeDataWrapperFormulaNode.ResetIterator();
			IFormulaCalcNode iFormulaCalcNode = null;
			bool flag = true;
			int num2 = 0;
			int num3 = 0;
			while (rangeDataWrapperFormulaNode.MoveNext())
			{
				// flag stays true while skipped cells are kept; it turns false for good once the
				// default value proves to be dropped, e.g. a null default with ignore 1.
				if (flag)
				{
					// num3 counts cells passed, visited or skipped; its gap to DataIndex is how
					// many the iterator skipped.
					int num4 = rangeDataWrapperFormulaNode.DataIndex - num3;
					if (num4 > 0)
					{
						if (iFormulaCalcNode == null)
						{
							iFormulaCalcNode = rangeDataWrapperFormulaNode.DefaultValue.GetSingleValue(relInfo);
							if (iFormulaCalcNode.IsNullNode)
							{
								if (num != 2)
								{
									flag = false;
								}
							}
							else if (iFormulaCalcNode.IsErrorNode && num != 1)
							{
								flag = false;
							}
						}
						if (flag)
						{
							if (num4 == 1)
							{
								array[num2++] = iFormulaCalcNode;
							}
							else
							{
								PalArrayUtil.Fill(array, num2, num2 + num4, iFormulaCalcNode);
								num2 += num4;
							}
							num3 += num4;
						}
					}
				}
				IFormulaCalcNode singleValue = rangeDataWrapperFormulaNode.Current.GetSingleValue(relInfo);
				// Blank cells are kept only with ignore 2, error cells only with ignore 1, other
				// values always.
				if (singleValue.IsNullNode)
				{
					if (num == 2)
					{
						array[num2++] = singleValue;
					}
				}
				else if (!singleValue.IsErrorNode || num == 1)
				{
					array[num2++] = singleValue;
				}
				num3++;
			}
			// Cells after the last visited one hold the default value as well.
			if (flag && num3 < array.Length)
			{
				if (iFormulaCalcNode == null)
				{
					iFormulaCalcNode = rangeDataWrapperFormulaNode.DefaultValue.GetSingleValue(relInfo);
					if (iFormulaCalcNode.IsNullNode)
					{
						if (num != 2)
						{
							flag = false;
						}
					}
					else if (iFormulaCalcNode.IsErrorNode && num != 1)
					{
						flag = false;
					}
				}
				if (flag)
				{
					int num5 = array.Length - num3;
					if (num5 == 1)
					{
						array[num2++] = iFormulaCalcNode;
					}
					else
					{
						PalArrayUtil.Fill(array, num2, num2 + num5, iFormulaCalcNode);
						num2 += num5;
					}
				}
			}
			// The result is 1D with num2 elements, a column unless isRow, with FormulaCalcNodeNull
			// passed as its default.
			return new FormulaCalcNodeArray1D(new FormulaArray1DCalcNode(array), !isRow, 0, num2, 0, 1, FormulaCalcNodeNull.Instance, RefMode.Value, FormulaNodeType.Function);
		}

		/// <summary>
		/// Joins the arguments side by side (isH true) or one above another. A single argument is
		/// returned as it is; otherwise each is wrapped, those shorter than the largest row count
		/// (side by side) or column count are padded with #N/A, and a concatenating wrapper joins
		/// them.
		/// </summary>
		internal static IFormulaCalcNode CalcSTACK(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, bool isH)
		{
			if (arrParam.Length == 1)
			{
				return arrParam[0];
			}
			int options = RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | 2 | 1;
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = arrParam[0].GetRangeDataWrapper(relInfo, options);
			if (rangeDataWrapperFormulaNode.BaseType == FormulaNodeType.Error)
			{
				rangeDataWrapperFormulaNode.IsIdle = true;
				return rangeDataWrapperFormulaNode.GetValue(0, 0);
			}
			IRangeDataWrapperFormulaNode[] array = new IRangeDataWrapperFormulaNode[arrParam.Length];
			array[0] = rangeDataWrapperFormulaNode;
			// The common default value: kept only while every wrapper has this same default
			// object, otherwise #N/A is used for the joined result.
			IFormulaCalcNode iFormulaCalcNode = rangeDataWrapperFormulaNode.DefaultValueWithoutRecursion;
			int num = isH ? rangeDataWrapperFormulaNode.RowCount : rangeDataWrapperFormulaNode.ColumnCount;
			bool flag = false;
			for (int i = 1; i < array.Length; i++)
			{
				rangeDataWrapperFormulaNode = arrParam[i].GetRangeDataWrapper(relInfo, options);
				if (rangeDataWrapperFormulaNode.BaseType == FormulaNodeType.Error)
				{
					rangeDataWrapperFormulaNode.IsIdle = true;
					// On an error argument every wrapper gathered so far is released before the
					// error is returned.
					i--;
					while (i > -1)
					{
						array[i].IsIdle = true;
						i--;
					}
					return rangeDataWrapperFormulaNode.GetValue(0, 0);
				}
				int num2 = isH ? rangeDataWrapperFormulaNode.RowCount : rangeDataWrapperFormulaNode.ColumnCount;
				if (num2 > num)
				{
					num = num2;
					flag = true;
				}
				else if (num2 < num)
				{
					flag = true;
				}
				array[i] = rangeDataWrapperFormulaNode;
				if (iFormulaCalcNode != null && iFormulaCalcNode != rangeDataWrapperFormulaNode.DefaultValueWithoutRecursion)
				{
					iFormulaCalcNode = null;
				}
			}
			// At least one size differs: each wrapper smaller than num is replaced by a padded
			// one, a single value through an isolated wrapper given #N/A and the target size, a 1D
			// wrapper through GetWrapperForNA1D, a 2D one through the vertical or horizontal #N/A
			// wrapper. Example: a 3-row and a 2-row range side by side pad the second to 3 rows.
			if (flag)
			{
				for (int num3 = array.Length - 1; num3 > -1; num3--)
				{
					rangeDataWrapperFormulaNode = array[num3];
					if (isH)
					{
						if (rangeDataWrapperFormulaNode.RowCount >= num)
						{
							continue;
						}
						array[num3] = (rangeDataWrapperFormulaNode.Single ? new RangeDataWrapperIsolated(RefMode.Value, FormulaNodeType.Function, rangeDataWrapperFormulaNode.GetValue(0, 0), FormulaNodeError.NAInstance, num, 1, 0, 0) : (rangeDataWrapperFormulaNode.SingleColumn ? RangeDataWrapperUtil.GetWrapperForNA1D(RefMode.Value, FormulaNodeType.Function, rangeDataWrapperFormulaNode, num) : RangeDataWrapperUtil.GetWrapperForNAVOf2D(RefMode.Value, FormulaNodeType.Function, rangeDataWrapperFormulaNode, num)));
					}
					else
					{
						if (rangeDataWrapperFormulaNode.ColumnCount >= num)
						{
							continue;
						}
						array[num3] = (rangeDataWrapperFormulaNode.Single ? new RangeDataWrapperIsolated(RefMode.Value, FormulaNodeType.Function, rangeDataWrapperFormulaNode.GetValue(0, 0), FormulaNodeError.NAInstance, 1, num, 0, 0) : (rangeDataWrapperFormulaNode.SingleRow ? RangeDataWrapperUtil.GetWrapperForNA1D(RefMode.Value, FormulaNodeType.Function, rangeDataWrapperFormulaNode, num) : RangeDataWrapperUtil.GetWrapperForNAHOf2D(RefMode.Value, FormulaNodeType.Function, rangeDataWrapperFormulaNode, num)));
					}
				}
			}
			if (isH)
			{
				return new FormulaCalcNodeArrayWrapper(new RangeDataWrapperConcatH(RefMode.Value, FormulaNodeType.Function, array, (iFormulaCalcNode != null) ? iFormulaCalcNode : FormulaNodeError.NAInstance));
			}
			return new FormulaCalcNodeArrayWrapper(new RangeDataWrapperConcatV(RefMode.Value, FormulaNodeType.Function, array, (iFormulaCalcNode != null) ? iFormulaCalcNode : FormulaNodeError.NAInstance));
		}

		/// <summary>
		/// Drops leading or trailing rows and columns of argument 0: argument 1 gives rows and
		/// optional argument 2 columns, both truncated; positive counts drop from the start,
		/// negative from the end. Dropping nothing returns the data.
		/// </summary>
		internal static IFormulaCalcNode CalcDROP(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
		{
			int options = RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | 2 | 1;
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = arrParam[0].GetRangeDataWrapper(relInfo, options);
			if (rangeDataWrapperFormulaNode.BaseType == FormulaNodeType.Error)
			{
				rangeDataWrapperFormulaNode.IsIdle = true;
				return rangeDataWrapperFormulaNode.GetValue(0, 0);
			}
			double[] array = new double[arrParam.Length - 1];
			IFormulaCalcNode paramValues = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 1, array, FormulaValueAcceptedType.SBN);
			if (paramValues != null)
			{
				return paramValues;
			}
			int num = (int)array[0];
			// The count's absolute value must be below the row count, e.g. 5 rows allow -4 to 4;
			// columns follow the same rule.
			if (System.Math.Abs(num) >= rangeDataWrapperFormulaNode.RowCount)
			{
				return FormulaNodeError.ValueInstance;
			}
			int num2 = 0;
			if (array.Length > 1)
			{
				num2 = (int)array[1];
				if (System.Math.Abs(num2) >= rangeDataWrapperFormulaNode.ColumnCount)
				{
					return FormulaNodeError.ValueInstance;
				}
			}
			if (num == 0 && num2 == 0)
			{
				return FormulaCalcNodeArrayWrapper.ToCalcNode(rangeDataWrapperFormulaNode);
			}
			// Sub is called with the start row and column, then the kept row and column counts.
			// Example: 5x3 data with rows 2 and columns -1 gives start (2, 0) and size 3x2.
			if (num >= 0)
			{
				if (num2 >= 0)
				{
					return FormulaCalcNodeArrayWrapper.ToCalcNode(rangeDataWrapperFormulaNode.Sub(num, num2, rangeDataWrapperFormulaNode.RowCount - num, rangeDataWrapperFormulaNode.ColumnCount - num2));
				}
				return FormulaCalcNodeArrayWrapper.ToCalcNode(rangeDataWrapperFormulaNode.Sub(num, 0, rangeDataWrapperFormulaNode.RowCount - num, rangeDataWrapperFormulaNode.ColumnCount + num2));
			}
			if (num2 >= 0)
			{
				return FormulaCalcNodeArrayWrapper.ToCalcNode(rangeDataWrapperFormulaNode.Sub(0, num2, rangeDataWrapperFormulaNode.RowCount + num, rangeDataWrapperFormulaNode.ColumnCount - num2));
			}
			return FormulaCalcNodeArrayWrapper.ToCalcNode(rangeDataWrapperFormulaNode.Sub(0, 0, rangeDataWrapperFormulaNode.RowCount + num, rangeDataWrapperFormulaNode.ColumnCount + num2));
		}
	}
}
