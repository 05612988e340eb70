/*
 * Evaluates worksheet functions that work over ranges and arrays: order statistics and
 * percentiles, ranks, paired-series statistics and regressions, matrix algebra, frequency counts,
 * criteria-based sums, averages and counts, cash-flow values, and functions that select, stack,
 * drop, flatten or deduplicate parts of an array. Each public method takes a parsed argument list
 * and an EvalContext3 and opens Cursor2 views over its arguments. It then checks shapes, converts
 * elements to numbers, and hands them to helpers such as DistributionFunctions, ArrayMath or
 * RateSolver, wrapping the outcome in a FormulaValue2 or an error value. Most exit paths call
 * IsReversed(true) on the cursors a method opened before returning. Some methods keep data in the
 * CalcCache returned by function.Cache(), so cells of one formula area can reuse a sorted array or
 * a CriteriaSet rather than rebuild it.
 */
using System;

internal sealed class WorksheetFunctions
{

	/// <summary>
	/// Gathers the numbers of args[0] into a double array, possibly reused from the function's
	/// cache, then dispatches on the function code; codes it does not handle return null.
	/// Invariant: an array held in the cache is sorted ascending and its Length equals its value
	/// count, because on a cache hit needsSort is false and count is read from values.Length. That
	/// is why error branches sort when needsSort &amp;&amp; entry != null: the array just stored in
	/// the entry is this same object, and it must be left sorted for the next cell.
	/// </summary>
	public static FormulaValue2 EvaluateRankStatistic(FormulaFunction function, FormulaValue2[] args, EvalContext3 context, ConversionMode mode)
	{
		// count stays -1 until values holds usable numbers; a non-null entry means the array built
		// below must be written into it.
		double[] values = null;
		int count = -1;
		CacheEntry entry = null;
		bool needsSort = true;
		CalcCache cache;
		if (context.UseCache)
		{
			// Entries come in three layouts. Shared holds one array for the whole formula area.
			// ByRow and ByColumn hold one array per row or column of FormulaArea, indexed by the
			// offset from StartRow or StartColumn. A null slot means that row or column is not
			// computed yet, so entry stays set and the array is stored below.
			cache = function.Cache();
			if (cache == null)
			{
				cache = new CalcCache();
				entry = new CacheEntry();
				cache.Entry = entry;
			}
			else if (cache.Entry == null)
			{
				entry = new CacheEntry();
				cache.Entry = entry;
			}
			else
			{
				entry = (CacheEntry)cache.Entry;
				if (entry.Kind == CacheKind.Shared)
				{
					values = (double[])entry.Data;
					count = values.Length;
					needsSort = false;
					// On a hit entry is cleared, so the array is neither stored again nor
					// resorted.
					entry = null;
				}
				else if (entry.Kind == CacheKind.ByRow)
				{
					double[][] rowCache = (double[][])entry.Data;
					values = rowCache[context.Row - context.FormulaArea.StartRow];
					if (values != null)
					{
						count = values.Length;
						needsSort = false;
						entry = null;
					}
				}
				else if (entry.Kind == CacheKind.ByColumn)
				{
					double[][] columnCache = (double[][])entry.Data;
					values = columnCache[context.Column - context.FormulaArea.StartColumn];
					if (values != null)
					{
						count = values.Length;
						needsSort = false;
						entry = null;
					}
				}
				else
				{
					// An existing entry of any other kind is not used, and this call computes
					// without caching.
					entry = null;
				}
			}
		}
		else
		{
			entry = null;
		}
		// No cached array: read the numbers from args[0].
		if (count < 0)
		{
			FormulaValue2 source = args[0];
			Cursor2 cursor = source.CreateView(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value) | 2);
			// An error view yields its top-left element as the result.
			if (ArrayFormulaHelpers.IsErrorCursor(cursor))
			{
				cursor.IsReversed(true);
				return cursor.GetElement(0, 0);
			}
			// A single plain value is converted as one number; if ToNumber gives null the result
			// is #VALUE!.
			if (cursor.IsScalar() && source.GetKind() == ValueKind6.Value)
			{
				NumberValue number = source.ToNumber(context, mode);
				if (number == null)
				{
					return ErrorValue.ValueError;
				}
				values = new double[1]
				{
					number.GetDouble()
				};
				count = 1;
			}
			else
			{
				// RangeCollector's first argument is the cell count, capped at 128 once the count
				// or either dimension exceeds 128; its last argument is true only during a full
				// calculation.
				RangeCollector collector = new RangeCollector((cursor.Rows() > 128 || cursor.Columns() > 128 || cursor.Count() > 128) ? 128 : cursor.Count(), false, false, context.Action == ActionKind.FullCalculation);
				source = ArrayFormulaHelpers.Iterate(cursor, collector, context, true);
				cursor.IsReversed(true);
				// An error met while iterating is returned as it is, except that IRR reports
				// #VALUE! instead.
				if (source != null && source.IsError())
				{
					if (function.GetToken().GetFunctionCode() == WorksheetFunctionCode.IRR)
					{
						return ErrorValue.ValueError;
					}
					return source;
				}
				values = collector.GetValues();
				count = collector.GetCount();
			}
			// The entry's kind is decided once, from args[0].GetCacheKind; None abandons caching
			// for this call.
			if (entry != null)
			{
				if (entry.Kind == CacheKind.None)
				{
					entry.Kind = args[0].GetCacheKind(context, true);
				}
				if (entry.Kind == CacheKind.None)
				{
					entry = null;
				}
				else
				{
					// The collector's buffer may be longer than count, so it is copied down to
					// exactly count values; cache hits rely on Length being the count. Example: a
					// 256-slot buffer holding 130 numbers becomes a 130-slot array.
					if (values.Length != count)
					{
						double[] trimmed = new double[count];
						Array.Copy(values, 0, trimmed, 0, count);
						values = trimmed;
					}
					if (entry.Kind == CacheKind.Shared)
					{
						entry.Data = values;
					}
					else if (entry.Kind == CacheKind.ByRow)
					{
						double[][] rowCache;
						// The per-row table is allocated on first use with one slot per row of
						// FormulaArea; other rows fill their own slots when they are evaluated.
						if (entry.Data == null)
						{
							rowCache = new double[context.FormulaArea.GetRowCount()][];
							entry.Data = rowCache;
						}
						else
						{
							rowCache = (double[][])entry.Data;
						}
						rowCache[context.Row - context.FormulaArea.StartRow] = values;
					}
					else
					{
						// Any remaining kind is stored per column, in a table sized by the area's
						// column count.
						double[][] columnCache;
						if (entry.Data == null)
						{
							columnCache = new double[context.FormulaArea.GetColumnCount()][];
							entry.Data = columnCache;
						}
						else
						{
							columnCache = (double[][])entry.Data;
						}
						columnCache[context.Column - context.FormulaArea.StartColumn] = values;
					}
				}
			}
		}
		// Arguments after the first are converted to numbers. parameters stays null when there is
		// only one argument; IRR substitutes a guess of 0.1 in that case, while the other cases
		// read parameters[0] directly.
		double[] parameters = null;
		if (args.Length > 1)
		{
			parameters = new double[args.Length - 1];
			FormulaValue2 error = ValueConverter2.CollectNumbers(args, context, 1, parameters, ConversionMode.All);
			if (error != null)
			{
				return error;
			}
		}
		WorksheetFunctionCode code = function.GetToken().GetFunctionCode();
		switch (code)
		{
		// k is rounded up, so 2.1 selects the 3rd largest. In the ascending array the k-th largest
		// is values[count - k]. Example: {4,9,1,7} with k 2 sorts to {1,4,7,9} and returns
		// values[2] = 7. A k outside 1..count is #NUM!.
		case WorksheetFunctionCode.LARGE:
		{
			int k = (int)Math.Ceiling(parameters[0]);
			if (k < 1 || k > count)
			{
				if (needsSort && entry != null)
				{
					Array.Sort(values, 0, count);
				}
				return ErrorValue.NumError;
			}
			if (needsSort)
			{
				Array.Sort(values, 0, count);
			}
			return new NumberValue(values[count - k]);
		}
		// SMALL truncates k instead, so 2.9 selects the 2nd smallest, read from values[k - 1].
		case WorksheetFunctionCode.SMALL:
		{
			int k = (int)parameters[0];
			if (k < 1 || k > count)
			{
				if (needsSort && entry != null)
				{
					Array.Sort(values, 0, count);
				}
				return ErrorValue.NumError;
			}
			if (needsSort)
			{
				Array.Sort(values, 0, count);
			}
			return new NumberValue(values[k - 1]);
		}
		// percent must lie in [0, 1). count * percent is truncated, halved, and that many values
		// are dropped from each end. Example: 10 values with percent 0.25 gives 2.5, truncated to
		// 2 and halved to 1, so Statistics.Mean receives the bounds 1 and 9 of the sorted array.
		case WorksheetFunctionCode.TRIMMEAN:
		{
			if (count < 1)
			{
				return ErrorValue.NumError;
			}
			double percent = parameters[0];
			if (percent < 0.0 || percent >= 1.0)
			{
				if (needsSort && entry != null)
				{
					Array.Sort(values, 0, count);
				}
				return ErrorValue.NumError;
			}
			if (needsSort)
			{
				Array.Sort(values, 0, count);
			}
			int trimmed = (int)((double)count * percent) / 2;
			return new NumberValue(Statistics.Mean(values, trimmed, count - trimmed));
		}
		// The inclusive percentile maps percent in [0, 1] to the fractional position (count - 1) *
		// percent in the sorted array. Example: 5 values with percent 0.3 give position 1.2, which
		// InterpolateSorted resolves.
		case WorksheetFunctionCode.PERCENTILE:
		case WorksheetFunctionCode.PERCENTILE_INC:
		{
			if (count < 1)
			{
				return ErrorValue.NumError;
			}
			double percent = parameters[0];
			if (percent < 0.0 || percent > 1.0)
			{
				if (needsSort && entry != null)
				{
					Array.Sort(values, 0, count);
				}
				return ErrorValue.NumError;
			}
			if (needsSort)
			{
				Array.Sort(values, 0, count);
			}
			return new NumberValue(DistributionFunctions.InterpolateSorted(values, (double)(count - 1) * percent));
		}
		// The exclusive form uses position percent * (count + 1) - 1 and rejects positions outside
		// 0..count-1. Example: 4 values with percent 0.1 give -0.5 and #NUM!; percent 0.5 gives
		// 1.5.
		case WorksheetFunctionCode.PERCENTILE_EXC:
		{
			if (count < 1)
			{
				return ErrorValue.NumError;
			}
			double position = parameters[0] * (double)(count + 1) - 1.0;
			if (position < 0.0 || position > (double)(count - 1))
			{
				if (needsSort && entry != null)
				{
					Array.Sort(values, 0, count);
				}
				return ErrorValue.NumError;
			}
			if (needsSort)
			{
				Array.Sort(values, 0, count);
			}
			return new NumberValue(DistributionFunctions.InterpolateSorted(values, position));
		}
		// quart is truncated to an integer. 0 and 4 give the minimum and maximum, and 1 to 3
		// interpolate at a quarter, half or three quarters of count - 1. Example: 9 values with
		// quart 1 use position 2. Any other quart is #NUM!.
		case WorksheetFunctionCode.QUARTILE:
		case WorksheetFunctionCode.QUARTILE_INC:
		{
			if (count < 1)
			{
				return ErrorValue.NumError;
			}
			int quart = (int)parameters[0];
			switch (quart)
			{
			case 0:
			{
				// Minimum. An array about to be cached is sorted so it stays sorted, and values[0]
				// is then the answer; otherwise a linear scan finds it without sorting.
				if (needsSort && entry != null)
				{
					Array.Sort(values, 0, count);
					return new NumberValue(values[0]);
				}
				double minimum = values[0];
				for (int i = 1; i < count; i++)
				{
					if (values[i] < minimum)
					{
						minimum = values[i];
					}
				}
				return new NumberValue(minimum);
			}
			case 1:
				if (needsSort)
				{
					Array.Sort(values, 0, count);
				}
				return new NumberValue(DistributionFunctions.InterpolateSorted(values, (double)(count - 1) * 0.25));
			case 2:
				if (needsSort)
				{
					Array.Sort(values, 0, count);
				}
				return new NumberValue(DistributionFunctions.InterpolateSorted(values, (double)(count - 1) * 0.5));
			case 3:
				if (needsSort)
				{
					Array.Sort(values, 0, count);
				}
				return new NumberValue(DistributionFunctions.InterpolateSorted(values, (double)(count - 1) * 0.75));
			// Maximum. A fresh array is sorted and its last element returned; an array from the
			// cache is scanned for its largest value.
			case 4:
			{
				if (needsSort)
				{
					Array.Sort(values, 0, count);
					return new NumberValue(values[count - 1]);
				}
				double maximum = values[0];
				for (int k = 1; k < count; k++)
				{
					if (values[k] > maximum)
					{
						maximum = values[k];
					}
				}
				return new NumberValue(maximum);
			}
			default:
				if (needsSort && entry != null)
				{
					Array.Sort(values, 0, count);
				}
				return ErrorValue.NumError;
			}
		}
		// quart 1 and 3 need at least three values, and the position is quart/4 * (count + 1) - 1.
		// Example: count 3 with quart 1 gives 0.25 * 4 - 1 = 0, the smallest value; count 7 with
		// quart 3 gives 5. quart 2 has no size check; with one value its position is 0.
		case WorksheetFunctionCode.QUARTILE_EXC:
		{
			if (count < 1)
			{
				return ErrorValue.NumError;
			}
			int quart = (int)parameters[0];
			switch (quart)
			{
			case 1:
				if (count < 3)
				{
					if (needsSort && entry != null)
					{
						Array.Sort(values, 0, count);
					}
					return ErrorValue.NumError;
				}
				if (needsSort)
				{
					Array.Sort(values, 0, count);
				}
				return new NumberValue(DistributionFunctions.InterpolateSorted(values, 0.25 * (double)(count + 1) - 1.0));
			case 2:
				if (needsSort)
				{
					Array.Sort(values, 0, count);
				}
				return new NumberValue(DistributionFunctions.InterpolateSorted(values, 0.5 * (double)(count + 1) - 1.0));
			case 3:
				if (count < 3)
				{
					if (needsSort && entry != null)
					{
						Array.Sort(values, 0, count);
					}
					return ErrorValue.NumError;
				}
				if (needsSort)
				{
					Array.Sort(values, 0, count);
				}
				return new NumberValue(DistributionFunctions.InterpolateSorted(values, 0.75 * (double)(count + 1) - 1.0));
			default:
				if (needsSort && entry != null)
				{
					Array.Sort(values, 0, count);
				}
				return ErrorValue.NumError;
			}
		}
		// parameters[0] is the value to rank and the optional parameters[1] sets the number of
		// digits kept, 3 by default.
		case WorksheetFunctionCode.PERCENTRANK:
		case WorksheetFunctionCode.PERCENTRANK_INC:
		case WorksheetFunctionCode.PERCENTRANK_EXC:
		{
			if (count < 1)
			{
				return ErrorValue.NotAvailable;
			}
			// With a single value, the rank is 1 for an exact match and #N/A otherwise.
			if (count == 1)
			{
				if (parameters[0] == values[0])
				{
					return NumberValue.One;
				}
				return ErrorValue.NotAvailable;
			}
			int significance = 3;
			if (parameters.Length > 1)
			{
				significance = (int)parameters[1];
				if (significance < 1)
				{
					// A digit count of zero counts as omitted only when args[2] is null; any other
					// value below 1 is #NUM!.
					if (significance == 0 && args[2].IsNull())
					{
						significance = 3;
					}
					else
					{
						if (needsSort && entry != null)
						{
							Array.Sort(values, 0, count);
						}
						return ErrorValue.NumError;
					}
				}
			}
			if (needsSort)
			{
				Array.Sort(values, 0, count);
			}
			// A value below the sorted minimum or above the maximum cannot be ranked and gives
			// #N/A.
			if (parameters[0] < values[0] || parameters[0] > values[count - 1])
			{
				return ErrorValue.NotAvailable;
			}
			double rank;
			if (function.GetToken().GetFunctionCode() == WorksheetFunctionCode.PERCENTRANK_EXC)
			{
				rank = DistributionFunctions.PercentRankExclusive(values, count, parameters[0]);
			}
			else
			{
				rank = DistributionFunctions.PercentRankInclusive(values, count, parameters[0]);
			}
			// A rank that DoubleFormatter.IsZero accepts returns exact zero, and a rounded rank of
			// exactly 1 returns NumberValue.One; neither is truncated.
			if (DoubleFormatter.IsZero(rank))
			{
				return NumberValue.Zero;
			}
			// The rank is first rounded by RoundToSignificant, then truncated (not rounded) to
			// significance decimals by scaling through a long. Example: 0.66667 with 3 digits
			// becomes 666.67, truncated to 666, giving 0.666. Above 15 digits the rounded rank is
			// returned without truncation.
			rank = NumberRounding.RoundToSignificant(rank);
			if (rank == 1.0)
			{
				return NumberValue.One;
			}
			if (significance > 15)
			{
				return new NumberValue(rank);
			}
			double scale = Math.Pow(10.0, significance);
			return new NumberValue((long)(rank * scale) / scale);
		}
		// With no values MIRR is #DIV/0!; parameters[0] and parameters[1] are passed on to
		// FinancialFormulas along with the value range.
		case WorksheetFunctionCode.MIRR:
			if (count < 1)
			{
				return ErrorValue.DivisionByZero;
			}
			return FinancialFormulas.ModifiedInternalRateOfReturn(values, 0, count, parameters[0], parameters[1]);
		// Fewer than two values, a given second parameter of zero, or an infinite probability all
		// give #DIV/0!. Without that parameter, ZTest is called with only parameters[0].
		case WorksheetFunctionCode.ZTEST:
		case WorksheetFunctionCode.Z_TEST:
		{
			if (count < 2)
			{
				return ErrorValue.DivisionByZero;
			}
			double probability;
			if (parameters.Length > 1)
			{
				if (parameters[1] == 0.0)
				{
					return ErrorValue.DivisionByZero;
				}
				probability = DistributionFunctions.ZTest(values, 0, count, parameters[0], parameters[1]);
			}
			else
			{
				probability = DistributionFunctions.ZTest(values, 0, count, parameters[0]);
			}
			if (double.IsInfinity(probability))
			{
				return ErrorValue.DivisionByZero;
			}
			return new NumberValue(probability);
		}
		// A plain scalar argument that produced no numbers is #VALUE!.
		case WorksheetFunctionCode.IRR:
		{
			if (count == 0 && args[0].IsScalar(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value)) && args[0].GetResultKind(context) != ValueKind6.Array)
			{
				return ErrorValue.ValueError;
			}
			// Leading and trailing zero flows are cut away. start skips the leading zeros; count
			// is pulled back past the trailing zeros and then increased by one to an exclusive
			// end. Example: {0, -100, 50, 60, 0} gives start 1 and count 4, so -100, 50 and 60 are
			// solved.
			int start = 0;
			while (start < count)
			{
				if (values[start] != 0.0)
				{
					count--;
					while (count > start && values[count] == 0.0)
					{
						count--;
					}
					count++;
					break;
				}
				start++;
			}
			// Fewer than two flows left between start and count, as with all zeros or a single
			// non-zero flow, is #NUM!.
			if (start >= count - 1)
			{
				return ErrorValue.NumError;
			}
			return SeriesRootFinder.SolveSeries(values, start, count, (parameters == null) ? 0.1 : parameters[0]);
		}
		default:
			return null;
		}
	}

	/// <summary>
	/// Ranks numbers[0] among the numbers of args[1] for RANK, RANK.EQ and RANK.AVG; other codes
	/// return null. The reference numbers are filled densely, and FillDense returns how many were
	/// written; they are then sorted ascending and searched. BinarySearch can land on any of
	/// several equal entries, so the code walks the neighbours to find the first or last tie. A
	/// value not present is #N/A.
	/// </summary>
	public static FormulaValue2 EvaluateRank(WorksheetFunctionCode code, FormulaValue2[] args, EvalContext3 context, int numberCount, GraphicStyleFlags style)
	{
		double[] numbers = new double[numberCount];
		FormulaValue2 result = ValueConverter2.CollectNumbers(args, context, 0, numbers, ConversionMode.All);
		if (result != null)
		{
			return result;
		}
		double[] sorted = null;
		int count = 0;
		// If args[1] is null, count stays 0 and the rank is #N/A.
		if (args[1] != null)
		{
			Cursor2 cursor = args[1].CreateView(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value) | 2);
			if (ArrayFormulaHelpers.IsErrorCursor(cursor))
			{
				cursor.IsReversed(true);
				return cursor.GetElement(0, 0);
			}
			sorted = new double[cursor.Count()];
			cursor.Reset();
			result = cursor.FillDense(sorted, context, style);
			cursor.IsReversed(true);
			if (result.IsError())
			{
				return result;
			}
			count = (int)((NumberValue)result).GetDouble();
		}
		if (code == WorksheetFunctionCode.RANK || code == WorksheetFunctionCode.RANK_EQ || code == WorksheetFunctionCode.RANK_AVG)
		{
			// ascending comes from the optional boolean third argument; false ranks the largest
			// value first.
			bool ascending = false;
			if (args.Length > 2)
			{
				FlagSet2 flags = FlagSet2.Create(1);
				result = ValueConverter2.CollectBooleans(args, context, 2, flags);
				if (result != null)
				{
					return result;
				}
				ascending = flags[0];
			}
			if (count < 1)
			{
				return ErrorValue.NotAvailable;
			}
			Array.Sort(sorted, 0, count);
			int index = Array.BinarySearch(sorted, 0, count, numbers[0]);
			if (index < 0)
			{
				return ErrorValue.NotAvailable;
			}
			if (code == WorksheetFunctionCode.RANK_AVG)
			{
				int ties = 1;
				double value = numbers[0];
				// Ascending: ties above and below index are counted and index is moved to the
				// first tie, and the result averages ranks index+1 through index+ties. Example:
				// sorted {1,2,2,2,5} with value 2 found at 2 gives 3 ties and a first tie at 1, so
				// (2 + 4) / 2 = 3.
				if (ascending)
				{
					if (index < count - 1 && sorted[index + 1] == value)
					{
						ties++;
						for (int j = index + 2; j < count && sorted[j] == value; j++)
						{
							ties++;
						}
					}
					if (index > 0 && sorted[index - 1] == value)
					{
						ties++;
						index -= 2;
						for (; index > -1 && sorted[index] == value; index--)
						{
							ties++;
						}
						index++;
					}
					if (ties > 1)
					{
						return new NumberValue(((double)(index + 1) + (double)(index + ties)) / 2.0);
					}
					return new NumberValue(index + 1);
				}
				// Descending: ties below index are counted, then index is moved to the last tie,
				// so ranks run from count - index upward. The same example has its last tie at 3,
				// giving ((5 - 3) + (5 - 1)) / 2 = 3.
				if (index > 0 && sorted[index - 1] == value)
				{
					ties++;
					for (int below = index - 2; below > -1 && sorted[below] == value; below--)
					{
						ties++;
					}
				}
				if (index < count - 1 && sorted[index + 1] == value)
				{
					ties++;
					index += 2;
					for (; index < count && sorted[index] == value; index++)
					{
						ties++;
					}
					index--;
				}
				if (ties > 1)
				{
					return new NumberValue(((double)(count - index) + (double)(count - (index - ties + 1))) / 2.0);
				}
				return new NumberValue(count - index);
			}
			// RANK and RANK.EQ give ties their best rank. Ascending uses the first tie's index +
			// 1; descending uses count minus the last tie's index. Example: {1,2,2,2,5} with value
			// 2 gives 2 either way (first tie 1, or 5 - 3).
			if (ascending)
			{
				if (index > 0 && sorted[index - 1] == numbers[0])
				{
					index -= 2;
					double value = numbers[0];
					for (; index > -1 && sorted[index] == value; index--)
					{
					}
					return new NumberValue(index + 2);
				}
				return new NumberValue(index + 1);
			}
			if (index < count - 1 && sorted[index + 1] == numbers[0])
			{
				index += 2;
				double value = numbers[0];
				for (; index < count && sorted[index] == value; index++)
				{
				}
				return new NumberValue(count - index + 1);
			}
			return new NumberValue(count - index);
		}
		return null;
	}

	/// <summary>
	/// Evaluates two-series statistics and regressions. Up to maxCount arguments from start are
	/// opened as lazy cursors. Most cases require both cursors to have the same element count (#N/A
	/// otherwise) and feed paired elements to an accumulator through ArrayMath.ElementwiseBinary.
	/// The cursors are finished after the switch.
	/// </summary>
	public static FormulaValue2 EvaluateRegression(WorksheetFunctionCode code, FormulaValue2[] args, EvalContext3 context, int start, int maxCount)
	{
		Cursor2[] cursors = new Cursor2[Math.Min(args.Length - start, maxCount)];
		FormulaValue2 result = ValueConverter2.CollectLazyArguments(args, context, start, cursors, null, ArrayFormulaHelpers.ToFlags(ValueKind6.Value) | 1);
		if (result != null)
		{
			// For LINEST and LOGEST, a failure in which the first or second cursor is a scalar
			// error of Reference layout is reported as #VALUE! rather than the collected error.
			if (code == WorksheetFunctionCode.LOGEST || code == WorksheetFunctionCode.LINEST)
			{
				if (cursors[0] != null)
				{
					bool firstIsErrorReference = cursors[0].IsScalar() && ArrayFormulaHelpers.IsErrorCursor(cursors[0]) && cursors[0].Layout() == ValueKind6.Reference;
					bool secondIsErrorReference = cursors.Length > 1 && cursors[1] != null && cursors[1].IsScalar() && ArrayFormulaHelpers.IsErrorCursor(cursors[1]) && cursors[1].Layout() == ValueKind6.Reference;
					if (firstIsErrorReference || secondIsErrorReference)
					{
						cursors[0].IsReversed(true);
						if (cursors.Length > 1 && cursors[1] != null)
						{
							cursors[1].IsReversed(true);
						}
						return ErrorValue.ValueError;
					}
				}
			}
			return result;
		}
		switch (code)
		{
		case WorksheetFunctionCode.CORREL:
		case WorksheetFunctionCode.COVAR:
		case WorksheetFunctionCode.STEYX:
		case WorksheetFunctionCode.COVARIANCE_P:
		case WorksheetFunctionCode.COVARIANCE_S:
		{
			// The covariance-style accumulator receives the element count when it is created.
			Cursor2 first = cursors[0];
			int count = first.Count();
			if (count != cursors[1].Count())
			{
				return ErrorValue.NotAvailable;
			}
			result = ArrayMath.ElementwiseBinary(context, first, cursors[1], new CovarianceAccumulator(code, count));
			break;
		}
		case WorksheetFunctionCode.FORECAST:
		case WorksheetFunctionCode.INTERCEPT:
		case WorksheetFunctionCode.SLOPE:
		case WorksheetFunctionCode.FORECAST_LINEAR:
			if (cursors[0].Count() != cursors[1].Count())
			{
				return ErrorValue.NotAvailable;
			}
			result = ArrayMath.ElementwiseBinary(context, cursors[0], cursors[1], new LinearFitAccumulator(code, context, args[0]));
			break;
		case WorksheetFunctionCode.CHITEST:
		case WorksheetFunctionCode.CHISQ_TEST:
			result = ArrayMath.ComputeFitResult(cursors[0], cursors[1], context);
			break;
		case WorksheetFunctionCode.PEARSON:
			if (cursors[0].Count() != cursors[1].Count())
			{
				return ErrorValue.NotAvailable;
			}
			result = ArrayMath.ElementwiseBinary(context, cursors[0], cursors[1], new CorrelationAccumulator());
			break;
		case WorksheetFunctionCode.SUMXMY2:
			if (cursors[0].Count() != cursors[1].Count())
			{
				return ErrorValue.NotAvailable;
			}
			result = ArrayMath.ElementwiseBinary(context, cursors[0], cursors[1], new SquaredErrorAccumulator());
			break;
		case WorksheetFunctionCode.SUMX2MY2:
			if (cursors[0].Count() != cursors[1].Count())
			{
				return ErrorValue.NotAvailable;
			}
			result = ArrayMath.ElementwiseBinary(context, cursors[0], cursors[1], new SumOfSquaresAccumulator2());
			break;
		case WorksheetFunctionCode.SUMX2PY2:
			if (cursors[0].Count() != cursors[1].Count())
			{
				return ErrorValue.NotAvailable;
			}
			result = ArrayMath.ElementwiseBinary(context, cursors[0], cursors[1], new SquaredLengthAccumulator());
			break;
		// RSQ squares the Pearson correlation; a non-number result, such as an error, passes
		// through unchanged.
		case WorksheetFunctionCode.RSQ:
		{
			if (cursors[0].Count() != cursors[1].Count())
			{
				return ErrorValue.NotAvailable;
			}
			result = ArrayMath.ElementwiseBinary(context, cursors[0], cursors[1], new CorrelationAccumulator());
			if (!result.IsNumber())
			{
				break;
			}
			double correlation = ((NumberValue)result).GetDouble();
			result = new NumberValue(correlation * correlation);
			break;
		}
		case WorksheetFunctionCode.LINEST:
		case WorksheetFunctionCode.LOGEST:
		{
			// The constant term defaults to true and is overridden only when args[2] is not null;
			// the statistics flag comes from args[3]. The last argument of SolveCoefficients
			// selects the LOGEST form.
			bool withConstant = true;
			bool withStatistics = false;
			if (args.Length > 2)
			{
				FlagSet2 flags = FlagSet2.Create(args.Length - 2);
				FormulaValue2 error = ValueConverter2.CollectBooleans(args, context, 2, flags);
				if (error != null)
				{
					return error;
				}
				if (!args[2].IsNull())
				{
					withConstant = flags[0];
				}
				if (args.Length > 3)
				{
					withStatistics = flags[1];
				}
			}
			result = ArrayMath.SolveCoefficients(cursors[0], (cursors.Length > 1) ? cursors[1] : null, context, withConstant, withStatistics, code == WorksheetFunctionCode.LOGEST);
			break;
		}
		}
		for (int i = 0; i < cursors.Length; i++)
		{
			if (cursors[i] != null)
			{
				cursors[i].IsReversed(true);
			}
		}
		return result;
	}

	/// <summary>
	/// Opens up to three cursors and passes them, with the exponential and fitOnly switches, to
	/// ArrayMath.FitRegression. A missing first cursor is #VALUE!.
	/// </summary>
	public static FormulaValue2 EvaluateTTest(FormulaValue2[] args, EvalContext3 context, bool exponential, bool fitOnly)
	{
		Cursor2[] cursors = new Cursor2[Math.Min(args.Length, 3)];
		FormulaValue2 result = ValueConverter2.CollectLazyArguments(args, context, 0, cursors, null, ArrayFormulaHelpers.ToFlags(ValueKind6.Value) | 1);
		if (result != null)
		{
			return result;
		}
		if (cursors[0] == null)
		{
			for (int i = 0; i < cursors.Length; i++)
			{
				if (cursors[i] != null)
				{
					cursors[i].IsReversed(true);
				}
			}
			return ErrorValue.ValueError;
		}
		bool withConstant = true;
		// The fourth argument sets withConstant. Outside array formulas, or for a literal, it is
		// evaluated directly; in an array formula the top-left element of its view is used. A
		// Boolean sets the flag, a number leaves it true, an error passes through, and any other
		// kind gives ArgumentError.
		if (args.Length > 3)
		{
			result = args[3];
			if (!context.IsArrayFormula || result.IsLiteral())
			{
				result = result.Evaluate(context);
			}
			else
			{
				Cursor2 cursor = result.CreateView(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value));
				result = cursor.GetElement(0, 0);
				cursor.IsReversed(true);
			}
			switch (result.GetValueKind())
			{
			case ValueKind4.Error:
				for (int l = 0; l < cursors.Length; l++)
				{
					if (cursors[l] != null)
					{
						cursors[l].IsReversed(true);
					}
				}
				return result;
			case ValueKind4.Boolean:
				withConstant = ((BoolValue)result).IsTrue();
				break;
			case ValueKind4.Double:
				break;
			default:
				for (int k = 0; k < cursors.Length; k++)
				{
					if (cursors[k] != null)
					{
						cursors[k].IsReversed(true);
					}
				}
				return ErrorValue.ArgumentError;
			}
		}
		result = ArrayMath.FitRegression(cursors[0], (cursors.Length > 1) ? cursors[1] : null, (cursors.Length > 2) ? cursors[2] : null, context, withConstant, exponential, fitOnly);
		for (int j = 0; j < cursors.Length; j++)
		{
			if (cursors[j] != null)
			{
				cursors[j].IsReversed(true);
			}
		}
		return result;
	}

	/// <summary>
	/// Computes a determinant when determinant is true and an inverse otherwise. The elements are
	/// read into a jagged matrix with FillJagged, which returns a non-null value on failure. A
	/// non-square input is #VALUE! for the determinant. When InvertMatrix returns null, the result
	/// is an array of #NUM! built from the matrix's two dimensions.
	/// </summary>
	public static FormulaValue2 EvaluateMatrixDeterminant(bool determinant, FormulaValue2[] args, EvalContext3 context)
	{
		FormulaValue2 value = args[0];
		if (value.IsNull())
		{
			return ErrorValue.ValueError;
		}
		if (value.IsError())
		{
			return value;
		}
		Cursor2 cursor = value.CreateView(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value));
		if (ArrayFormulaHelpers.IsErrorCursor(cursor))
		{
			cursor.IsReversed(true);
			return cursor.GetElement(0, 0);
		}
		if (determinant && cursor.Rows() != cursor.Columns())
		{
			cursor.IsReversed(true);
			return ErrorValue.ValueError;
		}
		double[][] matrix = new double[cursor.Rows()][];
		int columns = cursor.Columns();
		for (int i = 0; i < matrix.Length; i++)
		{
			matrix[i] = new double[columns];
		}
		cursor.Reset();
		GraphicStyleFlags style = new GraphicStyleFlags();
		style.SetStyle(ConversionMode.None);
		style.SetBackground(ErrorValue.ValueError);
		style.SetBorder(true, null);
		value = cursor.FillJagged(matrix, context, style);
		cursor.IsReversed(true);
		if (value != null)
		{
			return value;
		}
		if (determinant)
		{
			return new NumberValue(ArrayMath.Determinant(matrix));
		}
		double[][] inverse = ArrayMath.InvertMatrix(matrix);
		if (inverse == null)
		{
			return new ArrayRange(ErrorValue.NumError, matrix[0].Length, matrix.Length, ValueKind6.Value, ValueKind4.Function, false);
		}
		return new SubMatrixView(new JaggedDoubleMatrix(inverse), ValueKind6.Value, ValueKind4.Function, false);
	}

	/// <summary>
	/// Multiplies two arrays and first requires first.Columns() == second.Rows(), giving #VALUE!
	/// otherwise. Vector-shaped operands take shortcuts: a single product, a scalar times a vector,
	/// one dot product per column or per row through a reused ProductSumAccumulator, or an outer
	/// product. Only the general case fills both operands into jagged arrays and runs the triple
	/// loop.
	/// </summary>
	public static FormulaValue2 EvaluateMatrixMultiply(FormulaValue2[] args, EvalContext3 context)
	{
		Cursor2 first = args[0].CreateView(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value));
		if (ArrayFormulaHelpers.IsErrorCursor(first))
		{
			first.IsReversed(true);
			return first.GetElement(0, 0);
		}
		Cursor2 second = args[1].CreateView(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value));
		if (ArrayFormulaHelpers.IsErrorCursor(second))
		{
			first.IsReversed(true);
			second.IsReversed(true);
			return second.GetElement(0, 0);
		}
		if (first.Columns() != second.Rows())
		{
			first.IsReversed(true);
			second.IsReversed(true);
			return ErrorValue.ValueError;
		}
		if (first.IsColumnVector())
		{
			if (second.IsRowVector())
			{
				// Both operands are single elements here; each is evaluated and must be a number,
				// so 3 and 4 give 12.
				if (first.IsRowVector())
				{
					first.IsReversed(true);
					second.IsReversed(true);
					FormulaValue2 left = first.GetElement(0, 0).Evaluate(context);
					if (left.IsError())
					{
						return left;
					}
					if (!left.IsNumber())
					{
						return ErrorValue.ValueError;
					}
					FormulaValue2 right = second.GetElement(0, 0).Evaluate(context);
					if (right.IsError())
					{
						return right;
					}
					if (!right.IsNumber())
					{
						return ErrorValue.ValueError;
					}
					return new NumberValue(((NumberValue)left).GetDouble() * ((NumberValue)right).GetDouble());
				}
				// A single dot product: ProductSumAccumulator sums the pairwise products into one
				// number.
				first.Reset();
				second.Reset();
				FormulaValue2 product = ArrayMath.ElementwiseBinary(context, first, second, new ProductSumAccumulator());
				first.IsReversed(true);
				second.IsReversed(true);
				return product;
			}
			if (first.IsRowVector())
			{
				return MultiplyByScalar(first, second, context);
			}
			// One dot product of first with each column of second; first is rewound and the
			// accumulator reset before every column.
			double[] columnProducts = new double[second.Columns()];
			ProductSumAccumulator accumulator = new ProductSumAccumulator();
			for (int i = 0; i < columnProducts.Length; i++)
			{
				first.Reset();
				Cursor2 column = second.Column(i);
				column.Reset();
				accumulator.Reset();
				FormulaValue2 product = ArrayMath.ElementwiseBinary(context, first, column, accumulator);
				column.IsReversed(true);
				if (product.IsError())
				{
					first.IsReversed(true);
					second.IsReversed(true);
					return product;
				}
				columnProducts[i] = ((NumberValue)product).GetDouble();
			}
			first.IsReversed(true);
			second.IsReversed(true);
			return new ArrayRangeView(new NumericArray(columnProducts), false, ValueKind6.Value, ValueKind4.Function, false);
		}
		if (first.IsRowVector())
		{
			if (second.IsRowVector())
			{
				return MultiplyByScalar(first, second, context);
			}
			// Outer product: each of first's per-row values times each of second's per-column
			// values. Example: {1;2} and {3,4} give {3,4;6,8}.
			double[] leftValues = new double[first.Rows()];
			first.Reset();
			GraphicStyleFlags style = new GraphicStyleFlags();
			style.SetStyle(ConversionMode.None);
			style.SetBackground(ErrorValue.ValueError);
			style.SetBorder(true, null);
			FormulaValue2 result = first.FillDense(leftValues, context, style);
			first.IsReversed(true);
			if (result.IsError())
			{
				second.IsReversed(true);
				return result;
			}
			double[] rightValues = new double[second.Columns()];
			second.Reset();
			result = second.FillDense(rightValues, context, style);
			second.IsReversed(true);
			if (result.IsError())
			{
				return result;
			}
			double[][] outer = new double[leftValues.Length][];
			for (int r = 0; r < outer.Length; r++)
			{
				double[] row = (outer[r] = new double[rightValues.Length]);
				double factor = leftValues[r];
				for (int c = 0; c < row.Length; c++)
				{
					row[c] = factor * rightValues[c];
				}
			}
			return new SubMatrixView(new JaggedDoubleMatrix(outer), ValueKind6.Value, ValueKind4.Function, false);
		}
		if (second.IsRowVector())
		{
			// Dot product of each row of first with second, one result per row, returned with the
			// orientation flag true.
			double[] rowProducts = new double[first.Rows()];
			ProductSumAccumulator accumulator = new ProductSumAccumulator();
			for (int j = 0; j < rowProducts.Length; j++)
			{
				second.Reset();
				Cursor2 row = first.Row(j);
				row.Reset();
				accumulator.Reset();
				FormulaValue2 product = ArrayMath.ElementwiseBinary(context, row, second, accumulator);
				row.IsReversed(true);
				if (product.IsError())
				{
					first.IsReversed(true);
					second.IsReversed(true);
					return product;
				}
				rowProducts[j] = ((NumberValue)product).GetDouble();
			}
			first.IsReversed(true);
			second.IsReversed(true);
			return new ArrayRangeView(new NumericArray(rowProducts), true, ValueKind6.Value, ValueKind4.Function, false);
		}
		double[][] leftMatrix = new double[first.Rows()][];
		int columns = first.Columns();
		for (int k = 0; k < leftMatrix.Length; k++)
		{
			leftMatrix[k] = new double[columns];
		}
		first.Reset();
		GraphicStyleFlags matrixStyle = new GraphicStyleFlags();
		matrixStyle.SetStyle(ConversionMode.None);
		matrixStyle.SetBackground(ErrorValue.ValueError);
		matrixStyle.SetBorder(true, null);
		FormulaValue2 error = first.FillJagged(leftMatrix, context, matrixStyle);
		first.IsReversed(true);
		if (error != null)
		{
			second.IsReversed(true);
			return error;
		}
		double[][] rightMatrix = new double[second.Rows()][];
		columns = second.Columns();
		for (int l = 0; l < rightMatrix.Length; l++)
		{
			rightMatrix[l] = new double[columns];
		}
		second.Reset();
		error = second.FillJagged(rightMatrix, context, matrixStyle);
		second.IsReversed(true);
		if (error != null)
		{
			return error;
		}
		// General case: result[m][n] is the sum over p of leftRow[p] * rightMatrix[p][n]. Example:
		// for {1,2;3,4} times {5,6;7,8}, the first row is 1*5 + 2*7 = 19 and 1*6 + 2*8 = 22.
		double[][] resultMatrix = new double[leftMatrix.Length][];
		for (int m = 0; m < resultMatrix.Length; m++)
		{
			double[] resultRow = new double[columns];
			resultMatrix[m] = resultRow;
			double[] leftRow = leftMatrix[m];
			for (int n = 0; n < resultRow.Length; n++)
			{
				double sum = 0.0;
				for (int p = 0; p < leftRow.Length; p++)
				{
					sum += leftRow[p] * rightMatrix[p][n];
				}
				resultRow[n] = sum;
			}
		}
		return new SubMatrixView(new JaggedDoubleMatrix(resultMatrix), ValueKind6.Value, ValueKind4.Function, false);
	}

	/// <summary>
	/// Multiplies each element of the non-scalar cursor by the scalar one: the factor comes from
	/// first when it is scalar, else from second. The vector cursor may skip positions. When
	/// LinearIndex jumps ahead, the gap is filled with ZeroElement()'s value times the factor,
	/// evaluated once and reused. Example: factor 2, elements at indexes 0 and 3, and an empty
	/// value of 0 give {e0*2, 0, 0, e3*2}.
	/// </summary>
	private static FormulaValue2 MultiplyByScalar(Cursor2 first, Cursor2 second, EvalContext3 context)
	{
		Cursor2 vector;
		double factor;
		if (first.IsScalar())
		{
			first.IsReversed(true);
			FormulaValue2 scalar = first.GetElement(0, 0).Evaluate(context);
			if (scalar.IsError())
			{
				second.IsReversed(true);
				return scalar;
			}
			if (!scalar.IsNumber())
			{
				second.IsReversed(true);
				return ErrorValue.ValueError;
			}
			factor = ((NumberValue)scalar).GetDouble();
			vector = second;
		}
		else
		{
			second.IsReversed(true);
			FormulaValue2 scalar = second.GetElement(0, 0).Evaluate(context);
			if (scalar.IsError())
			{
				first.IsReversed(true);
				return scalar;
			}
			if (!scalar.IsNumber())
			{
				first.IsReversed(true);
				return ErrorValue.ValueError;
			}
			factor = ((NumberValue)scalar).GetDouble();
			vector = first;
		}
		double[] products = new double[vector.Count()];
		int index = 0;
		vector.Reset();
		bool needsDefault = true;
		double defaultProduct = 0.0;
		while (vector.MoveNext())
		{
			if (vector.LinearIndex() != index)
			{
				if (needsDefault)
				{
					FormulaValue2 empty = vector.ZeroElement().Evaluate(context);
					if (empty.IsError())
					{
						vector.IsReversed(true);
						return empty;
					}
					if (!empty.IsNumber())
					{
						vector.IsReversed(true);
						return ErrorValue.ValueError;
					}
					needsDefault = false;
					defaultProduct = ((NumberValue)empty).GetDouble() * factor;
				}
				ArrayUtil.FillDoubles(products, index, vector.LinearIndex(), defaultProduct);
				index = vector.LinearIndex();
			}
			FormulaValue2 element = vector.CurrentElement().Evaluate(context);
			if (element.IsError())
			{
				vector.IsReversed(true);
				return element;
			}
			if (!element.IsNumber())
			{
				vector.IsReversed(true);
				return ErrorValue.ValueError;
			}
			products[index++] = ((NumberValue)element).GetDouble() * factor;
		}
		// Positions after the last visited element are filled by the same rule.
		if (index < products.Length)
		{
			if (needsDefault)
			{
				FormulaValue2 empty = vector.ZeroElement().Evaluate(context);
				if (empty.IsError())
				{
					vector.IsReversed(true);
					return empty;
				}
				if (!empty.IsNumber())
				{
					vector.IsReversed(true);
					return ErrorValue.ValueError;
				}
				defaultProduct = ((NumberValue)empty).GetDouble() * factor;
			}
			ArrayUtil.FillDoubles(products, index, products.Length, defaultProduct);
		}
		vector.IsReversed(true);
		return new ArrayRangeView(new NumericArray(products), second.IsScalar(), ValueKind6.Value, ValueKind4.Function, false);
	}

	/// <summary>
	/// Counts how many numbers of args[0] fall into each bin of args[1]. The bin limits are filled
	/// densely, and FillDense returns their count. counts has one more slot than there are limits,
	/// for numbers above the last limit.
	/// </summary>
	public static FormulaValue2 EvaluateFrequency(FormulaValue2[] args, EvalContext3 context)
	{
		FormulaValue2 value = args[0];
		if (value.IsNull())
		{
			return ErrorValue.ValueError;
		}
		Cursor2 data = value.CreateView(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value));
		if (ArrayFormulaHelpers.IsErrorCursor(data))
		{
			data.IsReversed(true);
			return data.GetElement(0, 0);
		}
		value = args[1];
		if (value.IsNull())
		{
			data.IsReversed(true);
			return ErrorValue.ValueError;
		}
		Cursor2 bins = value.CreateView(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value));
		if (ArrayFormulaHelpers.IsErrorCursor(bins))
		{
			data.IsReversed(true);
			bins.IsReversed(true);
			return bins.GetElement(0, 0);
		}
		bins = ArrayOperandBase.CreateOperand(bins, context);
		double[] limits = new double[bins.LastIndex() + 1];
		bins.Reset();
		GraphicStyleFlags style = new GraphicStyleFlags();
		style.SetStyle(ConversionMode.None);
		style.SetLocked(true);
		value = bins.FillDense(limits, context, style);
		bins.IsReversed(true);
		bins = null;
		data = ArrayOperandBase.CreateOperand(data, context);
		// When reading the bins fails, an error found in the data takes precedence over the bins'
		// error.
		if (value.IsError())
		{
			data.Reset();
			while (data.MoveNext())
			{
				FormulaValue2 element = data.CurrentElement().Evaluate(context);
				if (element.IsError())
				{
					data.IsReversed(true);
					return element;
				}
			}
			data.IsReversed(true);
			return value;
		}
		int limitCount = (int)((NumberValue)value).GetDouble();
		int[] permutation = null;
		if (limitCount > 0)
		{
			// Limits are sorted only if some neighbouring pair is out of order, checked from the
			// end; permutation records the sort so the counts can be rearranged afterwards.
			for (int i = limitCount - 2; i > -1; i--)
			{
				if (limits[i] > limits[i + 1])
				{
					permutation = new int[limitCount];
					SortHelper.SortWithPermutation(limits, 0, limitCount, permutation, 0);
					break;
				}
			}
		}
		int[] counts = new int[limitCount + 1];
		data.Reset();
		while (data.MoveNext())
		{
			FormulaValue2 element = data.CurrentElement().Evaluate(context);
			// Only numbers are counted; an error stops the scan and is returned, and other kinds
			// are ignored.
			if (element.GetValueKind() == ValueKind4.Double)
			{
				if (limitCount < 1)
				{
					counts[0]++;
				}
				else
				{
					// A number goes to the first limit not below it: an exact hit returns that
					// index, and a miss returns the complement of the insertion point. Example:
					// with limits {10,20}, 15 misses with -2 and lands in slot 1, 25 lands in slot
					// 2 (the overflow), and 10 hits slot 0.
					int slot = Array.BinarySearch(limits, 0, limitCount, ((NumberValue)element).GetDouble());
					if (slot < 0)
					{
						counts[-slot - 1]++;
					}
					else
					{
						counts[slot]++;
					}
				}
			}
			else if (element.GetValueKind() == ValueKind4.Error)
			{
				data.IsReversed(true);
				return element;
			}
		}
		data.IsReversed(true);
		data = null;
		// The counts are rearranged through permutation, and the overflow slot stays last.
		if (permutation != null)
		{
			int[] ordered = new int[counts.Length];
			ordered[limitCount] = counts[limitCount];
			for (int j = limitCount - 1; j > -1; j--)
			{
				ordered[permutation[j]] = counts[j];
			}
			counts = ordered;
		}
		return new ArrayRangeView(new IntArray(counts), true, ValueKind6.Value, ValueKind4.Function, false);
	}

	/// <summary>
	/// Pairs the elements of two arguments of equal count and passes each pair to a
	/// RangeWeightAccumulator built from one or two numeric bounds taken from args[2] onwards.
	/// Unequal counts give #N/A.
	/// </summary>
	internal static FormulaValue2 EvaluateTrendFit(FormulaValue2[] args, EvalContext3 context)
	{
		Cursor2[] cursors = new Cursor2[2];
		FormulaValue2 result = ValueConverter2.CollectLazyArguments(args, context, 0, cursors, ErrorValue.NotAvailable, ArrayFormulaHelpers.ToFlags(ValueKind6.Value));
		if (result != null)
		{
			if (cursors[0] != null)
			{
				cursors[0].IsReversed(true);
			}
			if (cursors[1] != null)
			{
				cursors[1].IsReversed(true);
			}
			return result;
		}
		Cursor2 first = cursors[0];
		Cursor2 second = cursors[1];
		int count = first.Count();
		if (count != second.Count())
		{
			first.IsReversed(true);
			second.IsReversed(true);
			return ErrorValue.NotAvailable;
		}
		double[] bounds = new double[args.Length - 2];
		result = ValueConverter2.CollectNumbers(args, context, 2, bounds, ConversionMode.All);
		// If the bounds fail to convert, an error element found by NextIndex in the first cursor,
		// then in the second, replaces the conversion error as the result.
		if (result != null)
		{
			count = first.NextIndex(context, true);
			if (count > -1)
			{
				result = first.ElementAt(count);
			}
			else
			{
				count = second.NextIndex(context, true);
				if (count > -1)
				{
					result = second.ElementAt(count);
				}
			}
			first.IsReversed(true);
			second.IsReversed(true);
			return result;
		}
		// pair is shared by the BinaryChoice and the accumulator; Combine pairs first and second
		// through that choice, and Iterate feeds the combined cursor to the accumulator.
		FormulaValue2[] pair = new FormulaValue2[2];
		BinaryChoice choice = new BinaryChoice(pair);
		Cursor2 combined = ArrayFormulaHelpers.Combine(ValueKind6.Value, ValueKind4.Function, first, second, context, choice);
		RangeWeightAccumulator accumulator = ((bounds.Length <= 1) ? new RangeWeightAccumulator(bounds[0], pair) : new RangeWeightAccumulator(bounds[0], bounds[1], pair));
		FormulaValue2 error = ArrayFormulaHelpers.Iterate(combined, accumulator, context, true);
		if (error != null && error.IsError())
		{
			return error;
		}
		return accumulator.Take();
	}

	/// <summary>
	/// Compounds a principal through a schedule: each rate r multiplies the value by 1 + r.
	/// Example: 1000 with {0.1, 0.2} gives 1000 * 1.1 * 1.2 = 1320. A null argument gives #N/A, and
	/// a rate that ToNumber cannot convert gives #VALUE!.
	/// </summary>
	public static FormulaValue2 EvaluateFutureValueSchedule(FormulaValue2[] args, EvalContext3 context)
	{
		if (args[0].IsNull() || args[1].IsNull())
		{
			return ErrorValue.NotAvailable;
		}
		double[] principal = new double[1];
		FormulaValue2 error = ValueConverter2.CollectNumbers(args, context, 0, principal, ConversionMode.All);
		if (error != null)
		{
			return error;
		}
		Cursor2 schedule = args[1].CreateView(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value));
		if (ArrayFormulaHelpers.IsErrorCursor(schedule))
		{
			schedule.IsReversed(true);
			return schedule.GetElement(0, 0);
		}
		double value = principal[0];
		schedule = ArrayOperandBase.CreateOperand(schedule, context);
		schedule.Reset();
		while (schedule.MoveNext())
		{
			NumberValue rate = schedule.CurrentElement().ToNumber(context, ConversionMode.NumbersOnly);
			if (rate == null)
			{
				schedule.IsReversed(true);
				return ErrorValue.ValueError;
			}
			value *= 1.0 + rate.GetDouble();
		}
		schedule.IsReversed(true);
		return new NumberValue(value);
	}

	/// <summary>
	/// Turns a criteria value into a CellAccumulator through builder, which sets the operator and
	/// operand. Numbers, Booleans and errors become equality tests (operator 11) on that value, and
	/// a null criterion is equality with 0. Text is scanned for a leading comparison: '&gt;=' gives
	/// 12, '&gt;' 13, '&lt;=' 10, '&lt;&gt;' 14, '&lt;' 9, and '=' or no prefix 11; the rest is
	/// parsed by ParseCriteriaText. Example: "&gt;=5" becomes operator 12 applied to the parsed
	/// "5".
	/// </summary>
	internal static CellAccumulator ParseCriteria(FormulaValue2 criteria, EvalContext3 context, ArrayBuilderBase builder)
	{
		FormulaValue2 value = criteria.Evaluate(context);
		switch (value.GetValueKind())
		{
		case ValueKind4.Double:
			return builder.CreateFromNumber(11, ((NumberValue)value).GetDouble(), context);
		case ValueKind4.String:
			if (((StringValue2)value).IsEmptyText())
			{
				return builder.CreateFromText(11, StringValue2.Empty, context);
			}
			break;
		case ValueKind4.Boolean:
			return builder.CreateFromBoolean(11, ((BoolValue)value).IsTrue(), context);
		case ValueKind4.Error:
			return builder.CreateFromError(11, (ErrorValue)value, context);
		case ValueKind4.Null:
			return builder.CreateFromNumber(11, 0.0, context);
		}
		// Text from the String case is non-empty here, since empty text returned above, so text[0]
		// exists for it.
		string text = value.GetValue().ToString();
		byte op;
		switch (text[0])
		{
		case '>':
			if (text.Length > 1 && text[1] == '=')
			{
				op = 12;
				text = text.Substring(2);
			}
			else
			{
				op = 13;
				text = text.Substring(1);
			}
			break;
		case '<':
			if (text.Length > 1)
			{
				if (text[1] == '=')
				{
					op = 10;
					text = text.Substring(2);
				}
				else if (text[1] == '>')
				{
					// A bare "<>" and a bare "=" become CreateEmpty tests with no operand, while a
					// bare "<" compares against empty text.
					op = 14;
					if (text.Length == 2)
					{
						return builder.CreateEmpty(op, context);
					}
					text = text.Substring(2);
				}
				else
				{
					op = 9;
					text = text.Substring(1);
				}
			}
			else
			{
				return builder.CreateFromText(9, StringValue2.Empty, context);
			}
			break;
		case '=':
			op = 11;
			if (text.Length == 1)
			{
				return builder.CreateEmpty(op, context);
			}
			text = text.Substring(1);
			break;
		default:
			op = 11;
			break;
		}
		return builder.CreateFromValue(op, ValueConverter2.ParseCriteriaText(text, context), context);
	}

	/// <summary>
	/// Sums or averages numbers chosen by one criterion, for SUMIF, SUMIFS, AVERAGEIF and
	/// AVERAGEIFS; FinishConditionalAggregate turns sum and count into the result. args[0], and the
	/// optional sum range args[2], must resolve to references; otherwise the resolved value is
	/// returned. Without a distinct sum range the criteria cells themselves are tested and added.
	/// With one, a criteria cell decides whether the sum cell at the same cursor row and column is
	/// added.
	/// </summary>
	public static FormulaValue2 EvaluateConditionalAggregate(WorksheetFunctionCode code, FormulaValue2[] args, EvalContext3 context)
	{
		FormulaValue2 value = ValueConverter2.ResolveErrorChain(args[0], context);
		if (value.GetValueKind() != ValueKind4.Reference)
		{
			return value;
		}
		ReferenceExpression range = (ReferenceExpression)value;
		CellAccumulator criteria = ParseCriteria(args[1], context, new CellValueFactory2());
		Cursor2 sumCursor = null;
		bool separateSumRange = false;
		FormulaValue2 element;
		if (args.Length > 2)
		{
			CellRange criteriaArea = range.GetArea();
			value = ValueConverter2.ResolveErrorChain(args[2], context);
			if (value.GetValueKind() != ValueKind4.Reference)
			{
				return value;
			}
			separateSumRange = true;
			CellRange sumArea = ((ReferenceExpression)value).GetArea();
			// A sum range with the same top-left cell is treated as the criteria range itself when
			// both name the same sheet. That holds for the same info object, for one info missing
			// while the other names only the current sheet of the current workbook, or for two
			// infos with the same workbook and sheet span.
			if (criteriaArea.GetFirstRow() == sumArea.GetFirstRow() && criteriaArea.GetFirstColumn() == sumArea.GetFirstColumn())
			{
				if ((object)criteriaArea.GetSheetInfo() != (object)sumArea.GetSheetInfo())
				{
					ArrayCellInfo info = null;
					if (criteriaArea.GetSheetInfo() == null)
					{
						info = sumArea.GetSheetInfo();
					}
					else if (sumArea.GetSheetInfo() == null)
					{
						info = criteriaArea.GetSheetInfo();
					}
					if (info != null)
					{
						if (context.Host.IsCurrentWorkbook((int)info.WorkbookIndex) && info.FirstSheet == info.LastSheet && info.FirstSheet == context.SheetIndex)
						{
							separateSumRange = false;
						}
					}
					else
					{
						info = criteriaArea.GetSheetInfo();
						ArrayCellInfo otherInfo = sumArea.GetSheetInfo();
						if (info.WorkbookIndex == otherInfo.WorkbookIndex && info.FirstSheet == otherInfo.FirstSheet && info.LastSheet == otherInfo.LastSheet)
						{
							separateSumRange = false;
						}
					}
				}
				else
				{
					separateSumRange = false;
				}
			}
			if (separateSumRange)
			{
				int columns = criteriaArea.GetColumnCount();
				int rows = criteriaArea.GetRowCount();
				// A sum range of a different size is #VALUE! for SUMIFS and AVERAGEIFS. For the
				// other codes it is reshaped to the criteria size from its own top-left cell,
				// clipped to the host's last row and column. Example: criteria of 3 rows by 2
				// columns with a sum range starting at C5 becomes C5:D7.
				if (sumArea.GetRowCount() != rows || sumArea.GetColumnCount() != columns)
				{
					if (code == WorksheetFunctionCode.SUMIFS || code == WorksheetFunctionCode.AVERAGEIFS)
					{
						return ErrorValue.ValueError;
					}
					value = new ReferenceExpression(((ReferenceExpression)value).GetKind(), sumArea.CreateArea(sumArea.GetFirstRow(), sumArea.GetFirstColumn(), Math.Min(sumArea.GetFirstRow() + rows - 1, context.Host.GetMaxRow()), Math.Min(sumArea.GetFirstColumn() + columns - 1, context.Host.GetMaxColumn())));
				}
				sumCursor = value.CreateView(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value));
			}
		}
		double sum = 0.0;
		int count = 0;
		if (!separateSumRange)
		{
			Cursor2 cursor = range.GetReference(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value));
			cursor = ArrayOperandBase.CreateOperand(cursor, context);
			// Summing the criteria cells: a numeric criterion uses MatchesNumber and any
			// non-equality criterion uses Matches. An equality test on a non-number does no scan,
			// so the result is built from sum 0 and count 0.
			if (criteria.GetValueKind() == ValueKind4.Double)
			{
				cursor.Reset();
				while (cursor.MoveNext())
				{
					element = cursor.CurrentElement().Evaluate(context);
					if (element.IsNumber() && criteria.MatchesNumber(element))
					{
						count++;
						sum += ((NumberValue)element).GetDouble();
					}
				}
			}
			else if (criteria.GetOperator() != 11)
			{
				cursor.Reset();
				while (cursor.MoveNext())
				{
					element = cursor.CurrentElement().Evaluate(context);
					if (element.IsNumber() && criteria.Matches(element))
					{
						count++;
						sum += ((NumberValue)element).GetDouble();
					}
				}
			}
			cursor.IsReversed(true);
			return FinishConditionalAggregate(code, sum, count);
		}
		sumCursor = ArrayOperandBase.CreateOperand(sumCursor, context);
		sumCursor.Reset();
		// An empty sum range gives sum 0 and count 0.
		if (!sumCursor.MoveNext())
		{
			sumCursor.IsReversed(true);
			return FinishConditionalAggregate(code, 0.0, 0);
		}
		// range.GetOperand may return a cursor over the matching criteria cells; operandMode is 0
		// for an equality test on a non-string criterion and 1 otherwise. When it does, the
		// matches are joined with the sum cursor and reduced by SumAggregator for SUMIF and
		// SUMIFS, or by MeanAccumulator otherwise.
		int operandMode = ((criteria.GetOperator() == 11 && criteria.GetValueKind() != ValueKind4.String) ? 0 : 1);
		Cursor2 matches = range.GetOperand(context, criteria, operandMode);
		if (matches != null)
		{
			ArrayResultNode node = new ArrayResultNode(ValueKind6.Reference, ValueKind4.Reference, matches, sumCursor, new EvalCursorSet(context), context);
			IContentMutator aggregator = ((code != WorksheetFunctionCode.SUMIF && code != WorksheetFunctionCode.SUMIFS) ? ((IContentMutator)new MeanAccumulator(false, false)) : new SumAggregator(false));
			element = ArrayFormulaHelpers.Iterate(node, aggregator, context, true);
			node.IsReversed(true);
			if (element != null && element.IsError())
			{
				return element;
			}
			return aggregator.Take();
		}
		// Fallback: both cursors are walked together by row, then column. Positions the criteria
		// cursor does not visit are treated as blank: matchesBlank, the criterion's verdict on a
		// null value, decides whether their sum cells are added.
		Cursor2 criteriaCursor = range.GetReference(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value));
		criteriaCursor = ArrayOperandBase.CreateOperand(criteriaCursor, context);
		criteriaCursor.Reset();
		bool matchesBlank = criteria.Matches(NullTypeMarker.NullRef);
		if (criteriaCursor.MoveNext())
		{
			int criteriaRow = criteriaCursor.CurrentRow();
			int criteriaColumn = criteriaCursor.CurrentColumn();
			int sumRow = sumCursor.CurrentRow();
			int sumColumn = sumCursor.CurrentColumn();
			while (true)
			{
				// Same position: the criteria cell is tested, the sum cell is added if it is a
				// number or returned if it is an error, and both cursors advance.
				if (criteriaRow == sumRow)
				{
					if (criteriaColumn == sumColumn)
					{
						if (criteria.Matches(criteriaCursor.CurrentElement().Evaluate(context)))
						{
							element = sumCursor.CurrentElement().Evaluate(context);
							if (element.IsNumber())
							{
								count++;
								sum += ((NumberValue)element).GetDouble();
							}
							else if (element.IsError())
							{
								criteriaCursor.IsReversed(true);
								sumCursor.IsReversed(true);
								return element;
							}
						}
						if (!sumCursor.MoveNext())
						{
							criteriaCursor.IsReversed(true);
							sumCursor.IsReversed(true);
							return FinishConditionalAggregate(code, sum, count);
						}
						if (!criteriaCursor.MoveNext())
						{
							break;
						}
						criteriaRow = criteriaCursor.CurrentRow();
						criteriaColumn = criteriaCursor.CurrentColumn();
						sumRow = sumCursor.CurrentRow();
						sumColumn = sumCursor.CurrentColumn();
					}
					else if (criteriaColumn < sumColumn)
					{
						// Criteria cursor behind in the same row: HasElement moves it toward the
						// sum position and the loop rereads its row and column; false leaves the
						// loop.
						if (!criteriaCursor.HasElement(sumRow, sumColumn))
						{
							break;
						}
						criteriaRow = criteriaCursor.CurrentRow();
						criteriaColumn = criteriaCursor.CurrentColumn();
					}
					else
					{
						// Sum cursor behind: it is moved toward the criteria position, and if it
						// has nothing left the result is final.
						if (!sumCursor.HasElement(criteriaRow, criteriaColumn))
						{
							criteriaCursor.IsReversed(true);
							sumCursor.IsReversed(true);
							return FinishConditionalAggregate(code, sum, count);
						}
						sumRow = sumCursor.CurrentRow();
						sumColumn = sumCursor.CurrentColumn();
					}
				}
				else if (criteriaRow < sumRow)
				{
					if (!criteriaCursor.HasElement(sumRow, sumColumn))
					{
						break;
					}
					criteriaRow = criteriaCursor.CurrentRow();
					criteriaColumn = criteriaCursor.CurrentColumn();
				}
				else
				{
					// Criteria cursor on a later row, so the current sum cell has no criteria
					// cell. If blanks match, it is added and the sum cursor steps once; otherwise
					// the sum cursor is moved up to the criteria position.
					if (matchesBlank)
					{
						element = sumCursor.CurrentElement().Evaluate(context);
						if (element.IsNumber())
						{
							count++;
							sum += ((NumberValue)element).GetDouble();
						}
						if (!sumCursor.MoveNext())
						{
							criteriaCursor.IsReversed(true);
							sumCursor.IsReversed(true);
							return FinishConditionalAggregate(code, sum, count);
						}
					}
					else if (!sumCursor.HasElement(criteriaRow, criteriaColumn))
					{
						criteriaCursor.IsReversed(true);
						sumCursor.IsReversed(true);
						return FinishConditionalAggregate(code, sum, count);
					}
					sumRow = sumCursor.CurrentRow();
					sumColumn = sumCursor.CurrentColumn();
				}
			}
		}
		// Criteria cells ran out. The current sum cell and every later one lie at blank criteria
		// positions, so they are added only when blanks match.
		criteriaCursor.IsReversed(true);
		if (matchesBlank)
		{
			do
			{
				element = sumCursor.CurrentElement().Evaluate(context);
				if (element.IsNumber())
				{
					count++;
					sum += ((NumberValue)element).GetDouble();
				}
			}
			while (sumCursor.MoveNext());
			sumCursor.IsReversed(true);
			return FinishConditionalAggregate(code, sum, count);
		}
		sumCursor.IsReversed(true);
		return FinishConditionalAggregate(code, sum, count);
	}

	/// <summary>
	/// SUMIF and SUMIFS return the sum, while AVERAGEIF and AVERAGEIFS divide it by count, e.g. 12
	/// over 3 gives 4, or give #DIV/0! when count is 0. Any other code gives 0.
	/// </summary>
	private static FormulaValue2 FinishConditionalAggregate(WorksheetFunctionCode code, double sum, int count)
	{
		switch (code)
		{
		case WorksheetFunctionCode.SUMIF:
		case WorksheetFunctionCode.SUMIFS:
			return new NumberValue(sum);
		}
		if (code == WorksheetFunctionCode.AVERAGEIF || code == WorksheetFunctionCode.AVERAGEIFS)
		{
			if (count == 0)
			{
				return ErrorValue.DivisionByZero;
			}
			return new NumberValue(sum / (double)count);
		}
		return new NumberValue(0.0);
	}

	/// <summary>
	/// Counts the positions of range that match criteria, through a CriteriaSet sized for one pair
	/// and a NodeCounter. With caching on, the set lives in the function's cache entry. The
	/// context's cache kind is reset while the pair is added and then restored, so adding criteria
	/// leaves the caller's kind unchanged.
	/// </summary>
	public static FormulaValue2 EvaluateCriteriaPair(FormulaFunction function, FormulaValue2 range, FormulaValue2 criteria, EvalContext3 context)
	{
		CriteriaSet criteriaSet = null;
		CacheKind savedKind = context.CurrentCacheKind;
		if (context.UseCache)
		{
			CalcCache cache = function.Cache();
			context.ResetCacheKind();
			if (cache == null)
			{
				cache = new CalcCache();
				criteriaSet = new CriteriaSet(1);
				cache.Entry = criteriaSet;
			}
			else if (cache.Entry == null)
			{
				criteriaSet = new CriteriaSet(1);
				cache.Entry = criteriaSet;
			}
			else
			{
				criteriaSet = (CriteriaSet)cache.Entry;
			}
		}
		else
		{
			criteriaSet = new CriteriaSet(1);
		}
		// A non-null result from AddCriteria is an error; it is returned after the cache kind has
		// been restored.
		FormulaValue2 result = criteriaSet.AddCriteria(range, criteria, context);
		if (context.UseCache)
		{
			context.SetCacheKind(savedKind);
		}
		if (result != null)
		{
			return result;
		}
		NodeCounter counter = new NodeCounter(BoolValue.TrueInstance);
		Cursor2 cursor = criteriaSet.CreateMatchCursor(context);
		result = ArrayFormulaHelpers.Iterate(cursor, counter, context, true);
		cursor.IsReversed(true);
		if (result != null && result.IsError())
		{
			return result;
		}
		return counter.Take();
	}

	/// <summary>
	/// Works like EvaluateCriteriaPair for several pairs: args alternates range and criteria as
	/// args[i] and args[i + 1], and the set is sized args.Length / 2. The saved cache kind is
	/// restored on the error exit and on the normal path.
	/// </summary>
	public static FormulaValue2 EvaluateMultiCriteria(FormulaFunction function, FormulaValue2[] args, EvalContext3 context)
	{
		CacheKind savedKind = context.CurrentCacheKind;
		CriteriaSet criteriaSet = null;
		if (context.UseCache)
		{
			CalcCache cache = function.Cache();
			context.ResetCacheKind();
			if (cache == null)
			{
				cache = new CalcCache();
				criteriaSet = new CriteriaSet(args.Length / 2);
				cache.Entry = criteriaSet;
			}
			else if (cache.Entry == null)
			{
				criteriaSet = new CriteriaSet(args.Length / 2);
				cache.Entry = criteriaSet;
			}
			else
			{
				criteriaSet = (CriteriaSet)cache.Entry;
			}
		}
		else
		{
			criteriaSet = new CriteriaSet(args.Length / 2);
		}
		for (int i = 0; i < args.Length; i += 2)
		{
			FormulaValue2 error = criteriaSet.AddCriteria(args[i], args[i + 1], context);
			if (error != null)
			{
				if (context.UseCache)
				{
					context.SetCacheKind(savedKind);
				}
				return error;
			}
		}
		if (context.UseCache)
		{
			context.SetCacheKind(savedKind);
		}
		NodeCounter counter = new NodeCounter(BoolValue.TrueInstance);
		Cursor2 cursor = criteriaSet.CreateMatchCursor(context);
		FormulaValue2 result = ArrayFormulaHelpers.Iterate(cursor, counter, context, true);
		cursor.IsReversed(true);
		if (result != null && result.IsError())
		{
			return result;
		}
		return counter.Take();
	}

	/// <summary>
	/// Reduces the cells of args[0] selected by the criteria pairs from args[1] onward with the
	/// supplied reducer. The CriteriaSet is sized from the target area's rows and columns. The
	/// match cursor and a view of the target are joined in an ArrayResultNode and iterated; an
	/// error is returned, and otherwise reducer.Take() gives the result.
	/// </summary>
	public static FormulaValue2 EvaluateConditionalReduction(FormulaFunction function, FormulaValue2[] args, EvalContext3 context, IContentMutator reducer)
	{
		CriteriaSet criteriaSet = null;
		FormulaValue2 value = ValueConverter2.ResolveErrorChain(args[0], context);
		if (value.GetValueKind() != ValueKind4.Reference)
		{
			return value;
		}
		CacheKind savedKind = context.CurrentCacheKind;
		if (context.UseCache)
		{
			CalcCache cache = function.Cache();
			context.ResetCacheKind();
			if (cache == null)
			{
				cache = new CalcCache();
				CellRange area = ((ReferenceExpression)value).GetArea();
				criteriaSet = new CriteriaSet(args.Length / 2, area.GetRowCount(), area.GetColumnCount());
				cache.Entry = criteriaSet;
			}
			else if (cache.Entry == null)
			{
				CellRange area = ((ReferenceExpression)value).GetArea();
				criteriaSet = new CriteriaSet(args.Length / 2, area.GetRowCount(), area.GetColumnCount());
				cache.Entry = criteriaSet;
			}
			else
			{
				criteriaSet = (CriteriaSet)cache.Entry;
			}
		}
		else
		{
			CellRange area = ((ReferenceExpression)value).GetArea();
			criteriaSet = new CriteriaSet(args.Length / 2, area.GetRowCount(), area.GetColumnCount());
		}
		// Criteria are added only to an empty set, so a cached set filled by an earlier cell is
		// reused as it is.
		if (!criteriaSet.HasCriteria())
		{
			for (int i = 1; i < args.Length; i += 2)
			{
				FormulaValue2 error = criteriaSet.AddCriteria(args[i], args[i + 1], context);
				if (error != null)
				{
					if (context.UseCache)
					{
						context.SetCacheKind(savedKind);
					}
					return error;
				}
			}
		}
		if (context.UseCache)
		{
			context.SetCacheKind(savedKind);
		}
		ArrayResultNode node = new ArrayResultNode(ValueKind6.Reference, ValueKind4.Reference, criteriaSet.CreateMatchCursor(context), value.CreateView(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value)), new EvalCursorSet(context), context);
		FormulaValue2 result = ArrayFormulaHelpers.Iterate(node, reducer, context, true);
		node.IsReversed(true);
		if (result != null && result.IsError())
		{
			return result;
		}
		return reducer.Take();
	}

	/// <summary>
	/// Counts blanks as the area size minus the cells holding something. Null values and empty text
	/// are both blank, and positions the cursor never visits count as blank. Example: a 3-by-2
	/// range with 4 filled cells gives 6 - 4 = 2.
	/// </summary>
	public static FormulaValue2 EvaluateCountBlank(FormulaValue2 range, EvalContext3 context)
	{
		range = ValueConverter2.ResolveErrorChain(range, context);
		if (range.GetValueKind() != ValueKind4.Reference)
		{
			return range;
		}
		Cursor2 cursor = ArrayOperandBase.CreateOperand(range.CreateView(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value)), context);
		cursor.Reset();
		int filled = 0;
		while (cursor.MoveNext())
		{
			FormulaValue2 element = cursor.CurrentElement().Evaluate(context);
			if (element.GetValueKind() != ValueKind4.Null && (element.GetValueKind() != ValueKind4.String || !((StringValue2)element).IsEmptyText()))
			{
				filled++;
			}
		}
		cursor.IsReversed(true);
		return new NumberValue(cursor.Rows() * cursor.Columns() - filled);
	}

	/// <summary>
	/// Sums coefficient[i] * x^(n + i*m), taking x, n and m from the first three arguments and the
	/// coefficients from args[3], with i counting the coefficients read. Example: x 2, n 1, m 2 and
	/// coefficients {1, 1} give 2^1 + 2^3 = 10. A null coefficient argument is #N/A, and a
	/// coefficient that is not a number is #VALUE!.
	/// </summary>
	public static FormulaValue2 EvaluateSeriesSum(FormulaValue2[] args, EvalContext3 context)
	{
		double[] parameters = new double[3];
		FormulaValue2 error = ValueConverter2.CollectNumbers(args, context, 0, parameters, ConversionMode.All);
		if (error != null)
		{
			return error;
		}
		if (args[3].IsNull())
		{
			return ErrorValue.NotAvailable;
		}
		Cursor2 coefficients = args[3].CreateView(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value));
		if (ArrayFormulaHelpers.IsErrorCursor(coefficients))
		{
			coefficients.IsReversed(true);
			return coefficients.GetElement(0, 0);
		}
		coefficients = ArrayOperandBase.CreateOperand(coefficients, context);
		double sum = 0.0;
		double x = parameters[0];
		double power = parameters[1];
		double step = parameters[2];
		double term = 1.0;
		int index = 0;
		coefficients.Reset();
		while (coefficients.MoveNext())
		{
			NumberValue coefficient = coefficients.CurrentElement().ToNumber(context, ConversionMode.NumbersOnly);
			if (coefficient == null)
			{
				coefficients.IsReversed(true);
				return ErrorValue.ValueError;
			}
			term = Math.Pow(x, power + (double)index * step);
			sum += coefficient.GetDouble() * term;
			index++;
		}
		coefficients.IsReversed(true);
		return new NumberValue(sum);
	}

	/// <summary>
	/// Reads two sample arrays, then tails (1 or 2) and a test type (1, 2 or 3), both truncated to
	/// integers, before calling DistributionFunctions.TTest. Other tails or types are #NUM!, and
	/// type 1 also needs samples of equal length, else #N/A.
	/// </summary>
	public static FormulaValue2 EvaluateDistributionTail(FormulaValue2[] args, EvalContext3 context)
	{
		if (args[0].IsNull() || args[1].IsNull())
		{
			return ErrorValue.NotAvailable;
		}
		double[][] samples = new double[2][];
		GraphicStyleFlags style = new GraphicStyleFlags();
		style.SetStyle(ConversionMode.None);
		style.SetBorder(true, null);
		FormulaValue2 error = ValueConverter2.CollectArrayArguments(args, context, 0, samples, style, 0.0);
		if (error != null)
		{
			return error;
		}
		double[] options = new double[2];
		error = ValueConverter2.CollectNumbers(args, context, 2, options, ConversionMode.All);
		if (error != null)
		{
			return error;
		}
		int tails = (int)options[0];
		if (tails != 1 && tails != 2)
		{
			return ErrorValue.NumError;
		}
		int testType = (int)options[1];
		switch (testType)
		{
		case 1:
			if (samples[0].Length != samples[1].Length)
			{
				return ErrorValue.NotAvailable;
			}
			break;
		case 2:
		case 3:
			break;
		default:
			return ErrorValue.NumError;
		}
		return DistributionFunctions.TTest(samples[0], samples[1], (int)options[0], (int)options[1]);
	}

	/// <summary>
	/// Discounts payments on irregular dates: a payment p on day d adds p / (1 + rate)^((d - d0) /
	/// 365), where d0 is the first date and days are truncated to integers. Example: rate 0.1 with
	/// payments {-1000, 1100} on days 0 and 365 gives -1000 + 1100 / 1.1 = 0. A rate not above zero
	/// is #NUM!.
	/// </summary>
	public static FormulaValue2 EvaluateXnpv(FormulaValue2[] args, EvalContext3 context)
	{
		if (args[0].IsNull())
		{
			return ErrorValue.NotAvailable;
		}
		double[] rateValue = new double[1];
		FormulaValue2 value = ValueConverter2.CollectNumbers(args, context, 0, rateValue, ConversionMode.All);
		if (value != null)
		{
			return value;
		}
		double rate = rateValue[0];
		if (rate <= 0.0)
		{
			return ErrorValue.NumError;
		}
		value = args[1];
		if (value.IsNull())
		{
			return ErrorValue.NotAvailable;
		}
		if (value.IsError())
		{
			return value;
		}
		Cursor2 payments = value.CreateView(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value));
		if (ArrayFormulaHelpers.IsErrorCursor(payments))
		{
			payments.IsReversed(true);
			return payments.GetElement(0, 0);
		}
		value = args[2];
		if (value.IsNull())
		{
			payments.IsReversed(true);
			return ErrorValue.NotAvailable;
		}
		if (value.IsError())
		{
			payments.IsReversed(true);
			return value;
		}
		Cursor2 dates = value.CreateView(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value));
		if (ArrayFormulaHelpers.IsErrorCursor(dates))
		{
			payments.IsReversed(true);
			dates.IsReversed(true);
			return dates.GetElement(0, 0);
		}
		// Both ranges must hold the same number of cells. The walk then requires each cursor to
		// visit every linear position in order, so a skipped cell in either gives #NUM!.
		int count = payments.Rows() * payments.Columns();
		if (dates.Rows() * dates.Columns() != count)
		{
			payments.IsReversed(true);
			dates.IsReversed(true);
			return ErrorValue.NumError;
		}
		rate += 1.0;
		int processed = 0;
		payments = ArrayOperandBase.CreateOperand(payments, context);
		dates = ArrayOperandBase.CreateOperand(dates, context);
		payments.Reset();
		dates.Reset();
		int firstDate = 0;
		double total = 0.0;
		while (dates.MoveNext())
		{
			if (!payments.MoveNext())
			{
				payments.IsReversed(true);
				dates.IsReversed(true);
				return ErrorValue.NumError;
			}
			int position = dates.LinearIndex();
			if (position != processed)
			{
				payments.IsReversed(true);
				dates.IsReversed(true);
				return ErrorValue.NumError;
			}
			position = payments.LinearIndex();
			if (position != processed)
			{
				payments.IsReversed(true);
				dates.IsReversed(true);
				return ErrorValue.NumError;
			}
			processed++;
			value = dates.CurrentElement().Evaluate(context);
			// A date that is not a number passes its error through or gives #VALUE!; a payment
			// that is not a number gives #NUM!.
			if (value.GetValueKind() != ValueKind4.Double)
			{
				payments.IsReversed(true);
				dates.IsReversed(true);
				if (!value.IsError())
				{
					return ErrorValue.ValueError;
				}
				return value;
			}
			int date = (int)((NumberValue)value).GetDouble();
			// No date may precede the first one. firstDate starts at 0, so a negative first date
			// also fails.
			if (date < firstDate)
			{
				payments.IsReversed(true);
				dates.IsReversed(true);
				return ErrorValue.NumError;
			}
			if (position < 1)
			{
				firstDate = date;
			}
			value = payments.CurrentElement().Evaluate(context);
			if (value.GetValueKind() != ValueKind4.Double)
			{
				payments.IsReversed(true);
				dates.IsReversed(true);
				return ErrorValue.NumError;
			}
			double payment = ((NumberValue)value).GetDouble();
			total += payment / Math.Pow(rate, (double)(date - firstDate) / 365.0);
		}
		payments.IsReversed(true);
		dates.IsReversed(true);
		// Visiting fewer positions than there are cells, as when trailing cells are skipped, is
		// #NUM!.
		if (processed != count)
		{
			return ErrorValue.NumError;
		}
		return new NumberValue(total);
	}

	/// <summary>
	/// Builds a reoriented view of args[0]. A null argument gives NullRef, and a scalar or error
	/// view gives its single element. One-row and one-column views are rewindowed with opposite
	/// orientation flags, and any other view goes through AsRowMajor.
	/// </summary>
	public static FormulaValue2 EvaluateTranspose(FormulaValue2[] args, EvalContext3 context)
	{
		if (args[0].IsNull())
		{
			return NullTypeMarker.NullRef;
		}
		Cursor2 cursor = args[0].CreateView(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value));
		if (cursor.IsScalar() || ArrayFormulaHelpers.IsErrorCursor(cursor))
		{
			cursor.IsReversed(true);
			return cursor.GetElement(0, 0);
		}
		if (cursor.IsColumnVector())
		{
			cursor = cursor.WindowWith(0, cursor.Columns(), true, ValueKind6.Value, ValueKind4.Function);
		}
		else if (cursor.IsRowVector())
		{
			cursor = cursor.WindowWith(0, cursor.Rows(), false, ValueKind6.Value, ValueKind4.Function);
		}
		else
		{
			cursor = cursor.AsRowMajor();
			cursor.SetLayoutKind(ValueKind6.Value);
		}
		return new ArrayWrapper(cursor);
	}

	/// <summary>
	/// Solves for a rate from values and dates of the same shape with RateSolver.SolveRate, using a
	/// guess of 0.1 unless args[2] supplies one. Both are filled densely with text skipped. A
	/// single cell is #N/A, a shape mismatch is #NUM!, and every date must pass context.IsValidDate
	/// or the result is #NUM!.
	/// </summary>
	public static FormulaValue2 EvaluateSmoothedSeries(FormulaValue2[] args, EvalContext3 context)
	{
		if (args[0].IsNull() || args[1].IsNull())
		{
			return ErrorValue.NotAvailable;
		}
		Cursor2 valuesCursor = args[0].CreateView(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value));
		if (ArrayFormulaHelpers.IsErrorCursor(valuesCursor))
		{
			valuesCursor.IsReversed(true);
			return valuesCursor.GetElement(0, 0);
		}
		Cursor2 datesCursor = args[1].CreateView(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value));
		if (ArrayFormulaHelpers.IsErrorCursor(datesCursor))
		{
			valuesCursor.IsReversed(true);
			datesCursor.IsReversed(true);
			return datesCursor.GetElement(0, 0);
		}
		if (valuesCursor.Rows() != datesCursor.Rows() || valuesCursor.Columns() != datesCursor.Columns())
		{
			valuesCursor.IsReversed(true);
			datesCursor.IsReversed(true);
			return ErrorValue.NumError;
		}
		if (valuesCursor.IsScalar())
		{
			valuesCursor.IsReversed(true);
			datesCursor.IsReversed(true);
			return ErrorValue.NotAvailable;
		}
		double[] values = new double[valuesCursor.Count()];
		valuesCursor.Reset();
		GraphicStyleFlags style = new GraphicStyleFlags();
		style.SetStyle(ConversionMode.SkipText);
		style.SetBackground(ErrorValue.ValueError);
		style.SetBorder(true, null);
		FormulaValue2 result = valuesCursor.FillDense(values, context, style);
		valuesCursor.IsReversed(true);
		valuesCursor = null;
		if (result.IsError())
		{
			datesCursor.IsReversed(true);
			return result;
		}
		double[] dateValues = new double[values.Length];
		datesCursor.Reset();
		result = datesCursor.FillDense(dateValues, context, style);
		datesCursor.IsReversed(true);
		datesCursor = null;
		if (result.IsError())
		{
			return result;
		}
		int[] dates = new int[dateValues.Length];
		if (!context.IsValidDate(dateValues[0]))
		{
			return ErrorValue.NumError;
		}
		dates[0] = (int)dateValues[0];
		IndexList zeroPositions = new IndexList(Math.Min(4, dateValues.Length - 2));
		for (int i = 1; i < dateValues.Length; i++)
		{
			if (!context.IsValidDate(dateValues[i]))
			{
				return ErrorValue.NumError;
			}
			// Values after the first whose magnitude is below the smallest normal double count as
			// zero; their positions are recorded so they and their dates can be dropped before
			// solving.
			if (values[i] < 2.2250738585072014E-308 && values[i] > -2.2250738585072014E-308)
			{
				zeroPositions.Add(i);
			}
			dates[i] = (int)dateValues[i];
		}
		dateValues = null;
		double guess = 0.1;
		if (args.Length > 2)
		{
			// dateValues is reused as a one-slot buffer for the guess.
			dateValues = new double[1];
			result = ValueConverter2.CollectNumbers(args, context, 2, dateValues, ConversionMode.All);
			if (result != null)
			{
				return result;
			}
			guess = dateValues[0];
			dateValues = null;
		}
		// Zero positions are removed from the back. Each pass copies the segment after a zero to
		// its final place, its old index minus the number of zeros before it. Example: six values
		// with zeros at 2 and 4 copy v5 to 3 and v3 to 2, then v0 and v1, giving {v0, v1, v3, v5}.
		if (zeroPositions.Count() > 0)
		{
			double[] keptValues = new double[values.Length - zeroPositions.Count()];
			int[] keptDates = new int[keptValues.Length];
			int length = values.Length;
			for (int k = zeroPositions.Count() - 1; k > -1; k--)
			{
				int position = zeroPositions[k];
				length -= position + 1;
				if (length > 0)
				{
					Array.Copy(values, position + 1, keptValues, position - k, length);
					Array.Copy(dates, position + 1, keptDates, position - k, length);
				}
				length = position;
			}
			Array.Copy(values, 0, keptValues, 0, length);
			Array.Copy(dates, 0, keptDates, 0, length);
			values = keptValues;
			dates = keptDates;
		}
		zeroPositions = null;
		return RateSolver.SolveRate(values, dates, guess);
	}

	/// <summary>
	/// Removes repeated rows, or repeated columns when byColumn is true, from args[0]; exactlyOnce
	/// asks RemoveDuplicateRows to mark rows that were seen again. A single element is returned as
	/// it is. Some vector shapes, chosen by IsRowVector, IsColumnVector and byColumn, are returned
	/// unchanged as arrays. The other vector cases send each element through an ItemCollection9, or
	/// a PendingRemovalList when exactlyOnce, whose iterator gives the result.
	/// </summary>
	public static FormulaValue2 EvaluateMatrixFill(FormulaValue2[] args, EvalContext3 context)
	{
		Cursor2 cursor = args[0].CreateView(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value));
		if (ArrayFormulaHelpers.IsErrorCursor(cursor))
		{
			cursor.IsReversed(true);
			return cursor.GetElement(0, 0);
		}
		bool byColumn = false;
		bool exactlyOnce = false;
		if (args.Length > 1)
		{
			FlagSet2 flags = FlagSet2.Create(args.Length - 1);
			ErrorValue error = ValueConverter2.CollectBooleans(args, context, 1, flags);
			if (error != null)
			{
				cursor.IsReversed(true);
				return error;
			}
			byColumn = flags[0];
			if (args.Length > 2)
			{
				exactlyOnce = flags[1];
			}
		}
		if (cursor.IsRowVector())
		{
			if (cursor.IsColumnVector())
			{
				cursor.IsReversed(true);
				return cursor.GetElement(0, 0);
			}
			if (byColumn)
			{
				cursor.SetLayoutKind(ValueKind6.Array);
				return new ArrayWrapper(cursor);
			}
		}
		else if (cursor.IsColumnVector())
		{
			if (!byColumn)
			{
				cursor.SetLayoutKind(ValueKind6.Array);
				return new ArrayWrapper(cursor);
			}
		}
		else
		{
			// Two-dimensional input by columns: the AsRowMajor view is deduplicated, and it is
			// turned back with AsRowMajor only if RemoveDuplicateRows built something new. Getting
			// the same object back means nothing was removed, so the original cursor is kept.
			if (byColumn)
			{
				Cursor2 transposed = cursor.AsRowMajor();
				Cursor2 distinct = RemoveDuplicateRows(transposed, exactlyOnce, context);
				if ((object)distinct != (object)transposed)
				{
					cursor = distinct.AsRowMajor();
				}
			}
			else
			{
				cursor = RemoveDuplicateRows(cursor, exactlyOnce, context);
			}
			cursor.SetLayoutKind(ValueKind6.Array);
			return new ArrayWrapper(cursor);
		}
		ItemCollection9 collection;
		if (exactlyOnce)
		{
			collection = new PendingRemovalList();
		}
		else
		{
			collection = new ItemCollection9();
		}
		collection.Resize(cursor.Rows(), cursor.Columns());
		ArrayFormulaHelpers.Iterate(cursor, collection, context, true);
		return collection.CreateIterator(!byColumn);
	}

	/// <summary>
	/// Rebuilds source row by row from a cursor that may skip cells, and keeps each row that
	/// differs, under IsEqualTo, from every row kept so far. Unvisited cells take
	/// source.ZeroElement()'s value, and wholly skipped rows are represented by one blank row
	/// tracked by gapRow. With exactlyOnce, repeated marks each kept row that occurred again. If no
	/// row was dropped, source itself is returned, which callers test for by reference.
	/// </summary>
	private static Cursor2 RemoveDuplicateRows(Cursor2 source, bool exactlyOnce, EvalContext3 context)
	{
		// Kept rows start with room for at most 32 and double whenever full.
		FormulaValue2[][] rows = new FormulaValue2[Math.Min(source.Rows(), 32)][];
		BitList repeated;
		if (exactlyOnce)
		{
			repeated = new BitList(rows.Length);
		}
		else
		{
			repeated = null;
		}
		int rowCount = 0;
		FormulaValue2[] current = new FormulaValue2[source.Columns()];
		int lastRow = -1;
		bool isNew = false;
		int gapRow = -1;
		FormulaValue2 emptyValue = source.ZeroElement().Evaluate(context);
		object[] cells = current;
		ArrayUtil.FillObjects(cells, 0, current.Length, emptyValue);
		source.Reset();
		context.Host.ResetInterrupt();
		int index;
		while (source.MoveNext())
		{
			context.Host.CheckInterrupt(100);
			// A new row has begun. Once a row has been read, the finished row in current is
			// compared with the kept rows from newest to oldest.
			if (source.CurrentRow() > lastRow)
			{
				if (lastRow > -1)
				{
					if (rowCount > 0)
					{
						isNew = false;
						index = rowCount - 1;
						while (true)
						{
							FormulaValue2[] row = rows[index];
							for (int k = row.Length - 1; k > -1; k--)
							{
								if (!row[k].IsEqualTo(current[k]))
								{
									isNew = true;
									break;
								}
							}
							if (!isNew)
							{
								if (exactlyOnce)
								{
									repeated[index] = true;
								}
								break;
							}
							if (index == 0)
							{
								break;
							}
							isNew = false;
							index--;
						}
						if (isNew)
						{
							// A new row is appended and current gets a fresh buffer, since rows
							// now holds the old one. A duplicate's buffer is simply refilled with
							// the empty value and reused.
							if (rowCount == rows.Length)
							{
								FormulaValue2[][] grown = new FormulaValue2[rowCount << 1][];
								Array.Copy(rows, 0, grown, 0, rowCount);
								rows = grown;
							}
							rows[rowCount++] = current;
							if (exactlyOnce)
							{
								repeated.Add(false);
							}
							current = new FormulaValue2[current.Length];
						}
					}
					else
					{
						rows[0] = current;
						if (exactlyOnce)
						{
							repeated.Add(false);
						}
						rowCount = 1;
						current = new FormulaValue2[current.Length];
					}
					cells = current;
					ArrayUtil.FillObjects(cells, 0, current.Length, emptyValue);
				}
				// lastRow advances to the next expected row, and a cursor row beyond it means rows
				// were skipped. Example: lastRow 0 with the next element on row 3 means rows 1 and
				// 2 are blank. The first gap appends one blank row and records it as gapRow; later
				// gaps only mark it repeated.
				index = source.CurrentRow();
				lastRow++;
				if (lastRow < index)
				{
					lastRow = index;
					if (gapRow < 0)
					{
						if (rowCount == rows.Length)
						{
							FormulaValue2[][] grown = new FormulaValue2[rowCount << 1][];
							Array.Copy(rows, 0, grown, 0, rowCount);
							rows = grown;
						}
						rows[rowCount++] = current;
						if (exactlyOnce)
						{
							repeated.Add(false);
						}
						gapRow = rowCount - 1;
						current = new FormulaValue2[current.Length];
						cells = current;
						ArrayUtil.FillObjects(cells, 0, current.Length, emptyValue);
					}
					else if (exactlyOnce)
					{
						repeated[gapRow] = true;
					}
				}
			}
			current[source.CurrentColumn()] = source.CurrentElement().Evaluate(context);
		}
		int totalRows;
		// After the loop, the last row read is compared and kept in the same way.
		if (rowCount > 0)
		{
			isNew = false;
			index = rowCount - 1;
			while (true)
			{
				FormulaValue2[] row = rows[index];
				for (int k = row.Length - 1; k > -1; k--)
				{
					if (!row[k].IsEqualTo(current[k]))
					{
						isNew = true;
						break;
					}
				}
				if (!isNew)
				{
					if (exactlyOnce)
					{
						repeated[index] = true;
					}
					break;
				}
				if (index == 0)
				{
					break;
				}
				isNew = false;
				index--;
			}
			totalRows = source.Rows();
			lastRow++;
			if (isNew)
			{
				if (rowCount == rows.Length)
				{
					// When rows never visited remain, growth leaves an extra slot for the blank
					// row added below.
					FormulaValue2[][] grown = new FormulaValue2[rowCount + ((lastRow < totalRows) ? 2 : 1)][];
					Array.Copy(rows, 0, grown, 0, rowCount);
					rows = grown;
				}
				rows[rowCount++] = current;
				if (exactlyOnce)
				{
					repeated.Add(false);
				}
			}
		}
		else
		{
			totalRows = source.Rows();
			lastRow++;
		}
		// Rows after the last visited one are blank. They add a blank row if no gap added one,
		// reusing current unless it was just kept.
		if (lastRow < totalRows)
		{
			if (gapRow < 0)
			{
				if (rowCount == rows.Length)
				{
					FormulaValue2[][] grown = new FormulaValue2[rowCount + 1][];
					Array.Copy(rows, 0, grown, 0, rowCount);
					rows = grown;
				}
				if (isNew)
				{
					current = new FormulaValue2[current.Length];
				}
				cells = current;
				ArrayUtil.FillObjects(cells, 0, current.Length, emptyValue);
				rows[rowCount++] = current;
				if (exactlyOnce)
				{
					repeated.Add(false);
				}
			}
			else if (exactlyOnce)
			{
				repeated[gapRow] = true;
			}
		}
		// BitList.AllTrue() is true when any row is repeated and AllFalse() when any row is not
		// (FlagSet2.ajta/ajsz), so rows are filtered when some, but not all, are repeated.
		if (exactlyOnce && repeated.AllTrue())
		{
			if (!repeated.AllFalse())
			{
				return new ArrayReference(ErrorValue.ValueError, ValueKind6.Value, ValueKind4.Function, false);
			}
			FormulaValue2[][] kept = new FormulaValue2[rowCount][];
			int keptCount = 0;
			for (int i = 0; i < rowCount; i++)
			{
				if (!repeated[i])
				{
					kept[keptCount++] = rows[i];
				}
			}
			rows = kept;
			rowCount = keptCount;
		}
		else if (rowCount == source.Rows())
		{
			// rowCount equal to source.Rows() means no row was dropped, so source is returned as
			// it is.
			return source;
		}
		// A single remaining row becomes a one-row MatchCursor; otherwise rows is trimmed to
		// rowCount and wrapped in an ArrayCursor.
		if (rowCount == 1)
		{
			return new MatchCursor(ValueKind6.Array, ValueKind4.Function, new TermList(rows[0]), false, 0, current.Length, emptyValue, 0, false, false);
		}
		if (rowCount < rows.Length)
		{
			FormulaValue2[][] trimmed = new FormulaValue2[rowCount][];
			Array.Copy(rows, 0, trimmed, 0, rowCount);
			rows = trimmed;
		}
		return new ArrayCursor(new ArrayCellGrid(rows), false);
	}

	/// <summary>
	/// Picks rows (selectRows) or columns of args[0] by the 1-based positions in args[1] onward;
	/// each selector is a number or a one-dimensional array. Negative positions count from the end:
	/// with 5 rows, 2 picks index 1 and -1 picks index 4, while 0, 6 and -6 give #VALUE!. A
	/// two-dimensional selector is #VALUE! too.
	/// </summary>
	internal static FormulaValue2 EvaluateSelectPositions(FormulaValue2[] args, EvalContext3 context, bool selectRows)
	{
		Cursor2 source = args[0].CreateView(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value) | 1);
		if (ArrayFormulaHelpers.IsErrorCursor(source))
		{
			source.IsReversed(true);
			return source.GetElement(0, 0);
		}
		IndexList positions = new IndexList(args.Length - 1);
		int limit = (selectRows ? source.Rows() : source.Columns());
		int lastPosition = -1;
		// ascending stays true while the positions strictly increase. Strictly increasing
		// positions as many as the dimension can only be 0..n-1, the whole source in order, so in
		// that case no selection view is built.
		bool ascending = true;
		for (int i = 1; i < args.Length; i++)
		{
			Cursor2 selector = args[i].CreateView(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value));
			if (ArrayFormulaHelpers.IsErrorCursor(selector))
			{
				source.IsReversed(true);
				selector.IsReversed(true);
				return selector.GetElement(0, 0);
			}
			if (selector.IsScalar())
			{
				NumberValue number = selector.GetElement(0, 0).Evaluate(context).ToNumber(context, ConversionMode.All);
				if (number == null)
				{
					source.IsReversed(true);
					selector.IsReversed(true);
					return ErrorValue.ValueError;
				}
				int position = number.GetInt();
				position = ((position >= 0) ? (position - 1) : (position + limit));
				if (position < 0 || position >= limit)
				{
					source.IsReversed(true);
					selector.IsReversed(true);
					return ErrorValue.ValueError;
				}
				if (ascending)
				{
					if (position > lastPosition)
					{
						lastPosition = position;
					}
					else
					{
						ascending = false;
					}
				}
				positions.Add(position);
			}
			else if (selector.IsColumnVector() || selector.IsRowVector())
			{
				selector.Reset();
				while (selector.MoveNext())
				{
					NumberValue number = selector.CurrentElement().Evaluate(context).ToNumber(context, ConversionMode.All);
					if (number == null)
					{
						source.IsReversed(true);
						selector.IsReversed(true);
						return ErrorValue.ValueError;
					}
					int position = number.GetInt();
					position = ((position >= 0) ? (position - 1) : (position + limit));
					if (position < 0 || position >= limit)
					{
						source.IsReversed(true);
						selector.IsReversed(true);
						return ErrorValue.ValueError;
					}
					if (ascending)
					{
						if (position > lastPosition)
						{
							lastPosition = position;
						}
						else
						{
							ascending = false;
						}
					}
					positions.Add(position);
				}
			}
			else
			{
				selector.IsReversed(true);
				source.IsReversed(true);
				return ErrorValue.ValueError;
			}
			selector.IsReversed(true);
		}
		// No positions at all is #VALUE!.
		if (positions.Count() < 1)
		{
			source.IsReversed(true);
			return ErrorValue.ValueError;
		}
		if (selectRows)
		{
			if (!ascending || positions.Count() != source.Rows())
			{
				source = source.SelectWith(positions.ToArray(false), !ascending, ValueKind6.Value, ValueKind4.Function);
			}
		}
		else if (!ascending || positions.Count() != source.Columns())
		{
			source = source.SelectColumnsWith(positions.ToArray(false), !ascending, ValueKind6.Value, ValueKind4.Function);
		}
		return ArrayWrapper.Create(source);
	}

	/// <summary>
	/// Flattens args[0] into one row or one column, as asColumn chooses. args[1] is an ignore mode
	/// from 0 to 3, and args[2] is a Boolean that, when true, switches to the AsRowMajor view. Mode
	/// 0 returns a window over every element. Otherwise null values are kept only in mode 2, errors
	/// only in mode 1, and every other value is copied in order into items.
	/// </summary>
	internal static FormulaValue2 EvaluateChooseRows(FormulaValue2[] args, EvalContext3 context, bool asColumn)
	{
		Cursor2 cursor = args[0].CreateView(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value) | 1 | 2);
		if (cursor.IsScalar())
		{
			cursor.IsReversed(true);
			if (ArrayFormulaHelpers.IsErrorCursor(cursor))
			{
				return cursor.GetElement(0, 0);
			}
		}
		int ignoreMode = 0;
		if (args.Length > 1)
		{
			FormulaValue2 option = args[1].Evaluate(context);
			if (option.IsError())
			{
				return option;
			}
			NumberValue ignoreValue = option.ToNumber(context, ConversionMode.All);
			if (args.Length > 2)
			{
				option = args[2].Evaluate(context);
				if (option.IsError())
				{
					return option;
				}
				if (ignoreValue == null)
				{
					return ErrorValue.ValueError;
				}
				ignoreMode = ignoreValue.GetInt();
				if (ignoreMode < 0 || ignoreMode > 3)
				{
					return ErrorValue.ValueError;
				}
				BoolValue scanByColumn = option.ToBoolean(context);
				if (scanByColumn == null)
				{
					return ErrorValue.ValueError;
				}
				if (scanByColumn.IsTrue())
				{
					cursor = cursor.AsRowMajor();
				}
			}
			else
			{
				if (ignoreValue == null)
				{
					return ErrorValue.ValueError;
				}
				ignoreMode = ignoreValue.GetInt();
				if (ignoreMode < 0 || ignoreMode > 3)
				{
					return ErrorValue.ValueError;
				}
			}
		}
		if (cursor.IsScalar())
		{
			return cursor.GetElement(0, 0);
		}
		// The element count must fit in an int, checked by division, so 65536 by 65536 cells
		// exceeds int.MaxValue and gives #NUM!. Single rows and single columns skip the check.
		if (cursor.IsColumnVector() || cursor.IsRowVector() || cursor.Rows() <= int.MaxValue / cursor.Columns())
		{
			if (ignoreMode == 0)
			{
				return new ArrayWrapper(cursor.Window(0, cursor.Count(), !asColumn));
			}
			FormulaValue2[] items = new FormulaValue2[cursor.Count()];
			cursor.Reset();
			FormulaValue2 emptyValue = null;
			bool keepEmpty = true;
			int written = 0;
			int visited = 0;
			while (cursor.MoveNext())
			{
				if (keepEmpty)
				{
					// Positions the cursor skips stand for empty cells and are filled with
					// ZeroElement()'s value, evaluated once. If the mode drops that kind of value,
					// keepEmpty turns off for the rest of the scan.
					int gap = cursor.LinearIndex() - visited;
					if (gap > 0)
					{
						if (emptyValue == null)
						{
							emptyValue = cursor.ZeroElement().Evaluate(context);
							if (emptyValue.IsNull())
							{
								if (ignoreMode != 2)
								{
									keepEmpty = false;
								}
							}
							else if (emptyValue.IsError() && ignoreMode != 1)
							{
								keepEmpty = false;
							}
						}
						if (keepEmpty)
						{
							if (gap == 1)
							{
								items[written++] = emptyValue;
							}
							else
							{
								object[] cells = items;
								ArrayUtil.FillObjects(cells, written, written + gap, emptyValue);
								written += gap;
							}
							visited += gap;
						}
					}
				}
				FormulaValue2 element = cursor.CurrentElement().Evaluate(context);
				if (element.IsNull())
				{
					if (ignoreMode == 2)
					{
						items[written++] = element;
					}
				}
				else if (!element.IsError() || ignoreMode == 1)
				{
					items[written++] = element;
				}
				visited++;
			}
			// Positions after the last visited element are filled by the same rule.
			if (keepEmpty && visited < items.Length)
			{
				if (emptyValue == null)
				{
					emptyValue = cursor.ZeroElement().Evaluate(context);
					if (emptyValue.IsNull())
					{
						if (ignoreMode != 2)
						{
							keepEmpty = false;
						}
					}
					else if (emptyValue.IsError() && ignoreMode != 1)
					{
						keepEmpty = false;
					}
				}
				if (keepEmpty)
				{
					int gap = items.Length - visited;
					if (gap == 1)
					{
						items[written++] = emptyValue;
					}
					else
					{
						object[] cells = items;
						ArrayUtil.FillObjects(cells, written, written + gap, emptyValue);
						written += gap;
					}
				}
			}
			// Only the first written slots are exposed, so dropped values leave no holes.
			return new ArrayRangeView(new TermList(items), !asColumn, 0, written, 0, 1, NullTypeMarker.NullRef, ValueKind6.Value, ValueKind4.Function, false);
		}
		return ErrorValue.NumError;
	}

	/// <summary>
	/// Stacks the arguments into one array. A lone argument is returned as an array, a scalar as a
	/// 1-by-1 array. Otherwise each part's size, Rows() when vertical and Columns() otherwise, is
	/// compared with the largest one (maxSize), and shorter parts are padded with #N/A, scalars
	/// through a CellRange3 of that size. When every argument is scalar, the result is a plain list
	/// of their elements.
	/// </summary>
	internal static FormulaValue2 EvaluateStackArrays(FormulaValue2[] args, EvalContext3 context, bool vertical)
	{
		FormulaValue2 first = args[0];
		int size;
		if (args.Length == 1)
		{
			if (first.IsError())
			{
				return first;
			}
			Cursor2 single = first.CreateView(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value));
			if (single.IsScalar())
			{
				return new ArrayRange(single.GetElement(0, 0), 1, 1, ValueKind6.Array, ValueKind4.Function, false);
			}
			single.SetLayoutKind(ValueKind6.Array);
			return new ArrayWrapper(single);
		}
		int flags = ArrayFormulaHelpers.ToFlags(ValueKind6.Value) | 2 | 1;
		Cursor2 cursor = first.CreateView(context, flags);
		// An error view from the first argument is returned at once unless that argument is a cell
		// reference, or a reference whose chain resolves to one. For any later argument, an error
		// view is returned after the parts opened so far are finished.
		if (cursor.Order() == ValueKind4.Error && !first.IsCellReference() && ((first.GetKind() != ValueKind6.Reference && first.GetResultKind(context) != ValueKind6.Reference) || !ValueConverter2.ResolveReferenceChain(first, context).IsCellReference()))
		{
			cursor.IsReversed(true);
			return cursor.GetElement(0, 0);
		}
		Cursor2[] parts = new Cursor2[args.Length];
		parts[0] = cursor;
		// filler starts as the first part's OneElement() and is cleared once any part's differs by
		// reference. It survives only when all parts share it, and the composite view uses it, or
		// #N/A, as its filler.
		FormulaValue2 filler = cursor.OneElement();
		bool allScalar = cursor.IsScalar();
		int maxSize = ((!allScalar) ? (vertical ? cursor.Rows() : cursor.Columns()) : 1);
		bool needsPadding = false;
		int index;
		for (index = 1; index < parts.Length; index++)
		{
			cursor = args[index].CreateView(context, flags);
			if (cursor.Order() == ValueKind4.Error)
			{
				cursor.IsReversed(true);
				for (index--; index > -1; index--)
				{
					parts[index].IsReversed(true);
				}
				return cursor.GetElement(0, 0);
			}
			if (cursor.IsScalar())
			{
				if (!allScalar)
				{
					needsPadding = true;
				}
			}
			else
			{
				allScalar = false;
				size = (vertical ? cursor.Rows() : cursor.Columns());
				if (size > maxSize)
				{
					maxSize = size;
					needsPadding = true;
				}
				else if (size < maxSize)
				{
					needsPadding = true;
				}
			}
			parts[index] = cursor;
			if (filler != null && (object)filler != (object)cursor.OneElement())
			{
				filler = null;
			}
		}
		if (allScalar)
		{
			FormulaValue2[] items = new FormulaValue2[parts.Length];
			for (size = items.Length - 1; size > -1; size--)
			{
				parts[size].IsReversed(true);
				items[size] = parts[size].GetElement(0, 0);
			}
			return new ArrayRangeView(new TermList(items), !vertical, ValueKind6.Array, ValueKind4.Function, false);
		}
		if (needsPadding)
		{
			for (size = parts.Length - 1; size > -1; size--)
			{
				cursor = parts[size];
				if (vertical)
				{
					if (cursor.Rows() < maxSize)
					{
						if (cursor.IsScalar())
						{
							parts[size] = new CellRange3(ValueKind6.Value, ValueKind4.Function, cursor.GetElement(0, 0), ErrorValue.NotAvailable, maxSize, 1, 0, 0);
						}
						else if (cursor.IsRowVector())
						{
							parts[size] = ArrayFormulaHelpers.ExpandVector(ValueKind6.Value, ValueKind4.Function, cursor, maxSize);
						}
						else
						{
							parts[size] = ArrayFormulaHelpers.PadRows(ValueKind6.Value, ValueKind4.Function, cursor, maxSize);
						}
					}
				}
				else if (cursor.Columns() < maxSize)
				{
					if (cursor.IsScalar())
					{
						parts[size] = new CellRange3(ValueKind6.Value, ValueKind4.Function, cursor.GetElement(0, 0), ErrorValue.NotAvailable, 1, maxSize, 0, 0);
					}
					else if (cursor.IsColumnVector())
					{
						parts[size] = ArrayFormulaHelpers.ExpandVector(ValueKind6.Value, ValueKind4.Function, cursor, maxSize);
					}
					else
					{
						parts[size] = ArrayFormulaHelpers.PadColumns(ValueKind6.Value, ValueKind4.Function, cursor, maxSize);
					}
				}
			}
		}
		if (vertical)
		{
			return new ArrayWrapper(new CompositeRangeIterator(ValueKind6.Array, ValueKind4.Function, parts, filler ?? ErrorValue.NotAvailable));
		}
		return new ArrayWrapper(new MatrixRange(ValueKind6.Array, ValueKind4.Function, parts, filler ?? ErrorValue.NotAvailable));
	}

	/// <summary>
	/// Drops rows and, optionally, columns from args[0]: a positive count removes them from the
	/// start and a negative count from the end. A count whose magnitude reaches the dimension gives
	/// CalcError. Example: from 5 rows by 3 columns, rows 2 and columns -1 call Sub(2, 0, 3, 2),
	/// keeping rows 2 to 4 and columns 0 and 1.
	/// </summary>
	internal static FormulaValue2 EvaluateSubrangeReference(FormulaValue2[] args, EvalContext3 context)
	{
		int flags = ArrayFormulaHelpers.ToFlags(ValueKind6.Value) | 2 | 1;
		Cursor2 cursor = args[0].CreateView(context, flags);
		if (ArrayFormulaHelpers.IsErrorCursor(cursor))
		{
			cursor.IsReversed(true);
			return cursor.GetElement(0, 0);
		}
		double[] counts = new double[args.Length - 1];
		FormulaValue2 error = ValueConverter2.CollectNumbers(args, context, 1, counts, ConversionMode.All);
		if (error != null)
		{
			return error;
		}
		int rows = (int)counts[0];
		if (Math.Abs(rows) >= cursor.Rows())
		{
			return ErrorValue.CalcError;
		}
		int columns = 0;
		if (counts.Length > 1)
		{
			columns = (int)counts[1];
			if (Math.Abs(columns) >= cursor.Columns())
			{
				return ErrorValue.CalcError;
			}
		}
		// Zero rows and zero columns return the whole view.
		if (rows == 0 && columns == 0)
		{
			return ArrayWrapper.Create(cursor);
		}
		if (rows >= 0)
		{
			if (columns >= 0)
			{
				return ArrayWrapper.Create(cursor.Sub(rows, columns, cursor.Rows() - rows, cursor.Columns() - columns));
			}
			return ArrayWrapper.Create(cursor.Sub(rows, 0, cursor.Rows() - rows, cursor.Columns() + columns));
		}
		if (columns >= 0)
		{
			return ArrayWrapper.Create(cursor.Sub(0, columns, cursor.Rows() + rows, cursor.Columns() - columns));
		}
		return ArrayWrapper.Create(cursor.Sub(0, 0, cursor.Rows() + rows, cursor.Columns() + columns));
	}
}
