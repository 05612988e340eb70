/*
 * Evaluates two array-indexing formula functions. One filters a source array by a condition
 * argument. The other resolves a reference and axis arguments, optionally filters and sorts the
 * resulting rows, and reshapes them into a two-dimensional view. Both paths call CollectIndices to
 * turn a filter cursor into a list of matching positions. IndexWithAxes then evaluates a
 * ChartSeriesLayout and orders its rows, either with one CollapseRangeIndexes call or through
 * BuildSortedRows, which uses the recursive SortGroups and InsertGroupHeaders. BuildResultView
 * then lays out the grid with SplitRow, SplitRowWithHeader and ExpandHeader. Every error return in
 * IndexWithAxes calls reference.ReleaseCache, and once the axes have been parsed it also calls
 * axes.bktg().
 */
using Aspose.Cells.FunctionsCalculation;
using System;
using System.Collections;

namespace Aspose.Cells
{
	internal sealed class IndexingOps
	{
		/// <summary>
		/// The private constructor keeps the class from being instantiated; every member is static
		/// and state only travels through arguments and the objects they point to.
		/// </summary>
		private IndexingOps()
		{
		}

		/// <summary>
		/// Returns the source unchanged, one cell, one row or column, or a subset of rows or
		/// columns, depending on which filter positions match. An optional args[2] is returned in
		/// place of an error when nothing matches.
		/// </summary>
		public static FormulaValue2 IndexWithArguments(FormulaValue2[] args, EvalContext3 context)
		{
			// A source for which bqoc holds is answered with its own (0,0) value. This happens
			// before the filter is even read, so a failing source takes precedence over any filter
			// problem.
			Cursor2 source = args[0].nql(context, ArrayFormulaHelpers.bqoc(ValueKind6.Array) | 1);
			if (ArrayFormulaHelpers.bqoc(source))
			{
				source.moa(true);
				return source.loz(0, 0);
			}
			Cursor2 filter = args[1].nql(context, ArrayFormulaHelpers.bqoc(ValueKind6.Array) | 1);
			if (ArrayFormulaHelpers.bqoc(filter))
			{
				source.moa(true);
				filter.moa(true);
				return filter.loz(0, 0);
			}
			// When the filter satisfies mof() it must match the source by moc(). Otherwise it must
			// satisfy mog() and match by mob(). Any mismatch returns agsc.
			if (filter.mof())
			{
				// A filter satisfying both mof() and mog() acts as one condition. Its single value
				// selects between the whole source, args[2] and agsc, and no index list is built.
				if (filter.mog())
				{
					filter.moa(true);
					source.moa(true);
					// Even for a single condition, the source itself must satisfy mof() or mog();
					// otherwise agsc is returned.
					if (!source.mof() && !source.mog())
					{
						return ErrorValue.agsc;
					}
					FormulaValue2 value = filter.loz(0, 0).nql(context);
					// A value for which nqn() holds is returned as is, before any conversion to
					// BoolValue is tried.
					if (value.nqn())
					{
						return value;
					}
					BoolValue condition = value.uzr(context);
					// A value that uzr cannot turn into a BoolValue (null result) gives agsc
					// rather than being treated as false.
					if (condition == null)
					{
						return ErrorValue.agsc;
					}
					if (condition.IsTrue())
					{
						return ArrayWrapper.Create(source);
					}
					if (args.Length > 2)
					{
						return args[2];
					}
					return ErrorValue.agsc;
				}
				if (filter.moc() != source.moc())
				{
					source.moa(true);
					filter.moa(true);
					return ErrorValue.agsc;
				}
			}
			else if (!filter.mog() || filter.mob() != source.mob())
			{
				source.moa(true);
				filter.moa(true);
				return ErrorValue.agsc;
			}
			IndexList indexes = new IndexList(Math.Min(16, filter.mod()));
			// CollectIndices returns either a value for which nqn() holds or one of the BoolValue
			// singletons. TrueInstance together with an empty list means every position matched
			// without being listed.
			FormulaValue2 result = IndexingOps.CollectIndices(filter, context, indexes);
			filter.moa(true);
			if (result.nqn())
			{
				source.moa(true);
				return result;
			}
			if (indexes.lxt() < 1)
			{
				// The cast holds because a result without nqn() from CollectIndices is always
				// TrueInstance or FalseInstance.
				if (((BoolValue)result).IsTrue())
				{
					return ArrayWrapper.Create(source);
				}
				source.moa(true);
				if (args.Length > 2)
				{
					return args[2];
				}
				// A filter with no matches gives agse when args[2] is absent, unlike shape
				// mismatches, which give agsc.
				return ErrorValue.agse;
			}
			else
			{
				// When every filter position matched, the whole source is wrapped instead of
				// copying each row or column.
				if (indexes.lxt() == filter.mod())
				{
					return ArrayWrapper.Create(source);
				}
				if (indexes.lxt() == 1)
				{
					// For a single match, a source satisfying mof() yields the cell loz(0, index)
					// itself. Otherwise the column moc(index) is wrapped. The row branch mirrors
					// this with mog(), loz(index, 0) and mob(index).
					if (filter.mof())
					{
						if (source.mof())
						{
							return source.loz(0, indexes[0]);
						}
						return new ArrayWrapper(source.moc(indexes[0]));
					}
					else
					{
						if (source.mog())
						{
							return source.loz(indexes[0], 0);
						}
						return new ArrayWrapper(source.mob(indexes[0]));
					}
				}
				else
				{
					// The collected positions are converted once to an int array. They go to lpg
					// when the filter satisfies mof() and to loz otherwise.
					int[] selected = indexes.lxu(false);
					if (filter.mof())
					{
						return new ArrayWrapper(source.lpg(selected, false, ValueKind6.Array, ValueKind4.Function));
					}
					return new ArrayWrapper(source.loz(selected, false, ValueKind6.Array, ValueKind4.Function));
				}
			}
		}

		/// <summary>
		/// Walks the cursor's entries and appends each position whose value converts to a true
		/// BoolValue, relying on lpa() growing from entry to entry. Positions between entries are
		/// never visited. They all share the single pcs() value, which is evaluated once, at the
		/// first gap; if that value is true, every gap position is added in order. The method
		/// returns the first value for which nqn() holds, or TrueInstance when there are no entries
		/// and the pcs() value is true, or FalseInstance.
		/// </summary>
		internal static FormulaValue2 CollectIndices(Cursor2 cursor, EvalContext3 context, IndexList indexes)
		{
			cursor.lpd();
			int next = 0;
			bool fillGaps = false;
			bool first = true;
			next = 0;
			context.alwv.abaj();
			while (cursor.lpe())
			{
				context.alwv.abai(100);
				// While first stays true the entries seen so far are contiguous from position 0
				// and next counts them. first turns false at the first entry that leaves a gap.
				if (first)
				{
					int position = cursor.lpa();
					if (position > next)
					{
						first = false;
						// The shared gap value is evaluated only here and in the trailing-gap
						// branch below, never once per gap.
						FormulaValue2 zeroValue = cursor.pcs().nql(context);
						if (zeroValue.nqn())
						{
							return zeroValue;
						}
						BoolValue zeroMatch = zeroValue.uzr(context);
						if (zeroMatch != null && zeroMatch.IsTrue())
						{
							fillGaps = true;
							// Gap positions are appended before the current entry's own position
							// is tested, so the list stays in ascending order.
							while (next < position)
							{
								indexes.lxu(next);
								next++;
							}
						}
					}
					// After the gap fill, next points one past the current entry; for an entry at
					// position 0 it becomes 1.
					next++;
				}
				else if (fillGaps)
				{
					int position = cursor.lpa();
					if (position > next)
					{
						while (next < position)
						{
							indexes.lxu(next);
							next++;
						}
					}
					next++;
				}
				// Each stored entry is evaluated through pcp(). An nqn() value aborts the walk,
				// leaving any positions already appended in the list.
				FormulaValue2 currentValue = cursor.pcp().nql(context);
				if (currentValue.nqn())
				{
					return currentValue;
				}
				BoolValue currentMatch = currentValue.uzr(context);
				if (currentMatch != null && currentMatch.IsTrue())
				{
					indexes.lxu(cursor.lpa());
				}
			}
			// Example: mod() is 6, entries at 0 (true) and 3 (false), and the gap value is true.
			// Entry 0 is appended and next becomes 1. At entry 3 the gap fill adds 1 and 2 and
			// next becomes 4. The trailing loop then adds 4 and 5, giving 0, 1, 2, 4, 5.
			if (!first)
			{
				if (fillGaps && next < cursor.mod())
				{
					if (next == 0)
					{
						return BoolValue.TrueInstance;
					}
					int count = cursor.mod();
					for (int i = next; i < count; i++)
					{
						indexes.lxu(i);
					}
				}
			}
			else if (next < cursor.mod())
			{
				FormulaValue2 zeroValue = cursor.pcs().nql(context);
				if (zeroValue.nqn())
				{
					return zeroValue;
				}
				BoolValue zeroMatch = zeroValue.uzr(context);
				if (zeroMatch != null && zeroMatch.IsTrue())
				{
					// next is 0 only when the cursor had no entries at all. Every position then
					// matched, which is reported as TrueInstance with an empty list instead of
					// listing mod() positions.
					if (next == 0)
					{
						return BoolValue.TrueInstance;
					}
					int count = cursor.mod();
					for (int i = next; i < count; i++)
					{
						indexes.lxu(i);
					}
				}
			}
			return BoolValue.FalseInstance;
		}

		/// <summary>
		/// Resolves args[0] into a reference and args[1] to args[3] into axes. It then applies the
		/// optional arguments in order: args[4] through TryCheckIndex, args[5] through
		/// TryResolveRange, args[6] as a row filter and args[7] as a mode of 0 or 1. Rows come from
		/// a ChartSeriesLayout. They are sorted here when the mode is 1, otherwise arranged by
		/// BuildSortedRows, and BuildResultView shapes the result.
		/// </summary>
		public static FormulaValue2 IndexWithAxes(FormulaValue2[] args, EvalContext3 context)
		{
			RangeReference2 reference = new RangeReference2();
			// A negative count marks failure; reference.aipe then holds the value to return.
			int rowCount = reference.ResolveIndex(args[0], context);
			if (rowCount < 0)
			{
				reference.ReleaseCache();
				return reference.aipe;
			}
			AxisState axes = new AxisState();
			// The calls short-circuit, so a later axis argument is not parsed once an earlier one
			// fails. args[3] is passed as null when it is missing or when uzr() holds for it.
			if (!axes.bktg(args[1], context, rowCount) || !axes.bktg(args[2], context, false) || !axes.bktg((args.Length < 4 || args[3].uzr()) ? null : args[3], context))
			{
				reference.ReleaseCache();
				axes.bktg();
				return axes.bktd;
			}
			// When bkth() holds the axis carries one extra leading row, so rowCount drops by one
			// before the filter's height is checked.
			if (axes.bkth())
			{
				rowCount--;
				reference.AdvanceAxis(axes.bkte, context);
				axes.bkth(context);
			}
			bool sortRows = false;
			if (args.Length > 4)
			{
				if (!reference.TryCheckIndex(args[4], context))
				{
					reference.ReleaseCache();
					axes.bktg();
					return reference.aipe;
				}
				if (args.Length > 5)
				{
					if (!reference.TryResolveRange(args[5], context, axes.bksu.moc()))
					{
						reference.ReleaseCache();
						axes.bktg();
						return reference.aipe;
					}
					if (args.Length > 6)
					{
						FormulaValue2 filterArg = args[6];
						if (!filterArg.uzr())
						{
							Cursor2 filter = filterArg.nql(context, ArrayFormulaHelpers.bqoc(ValueKind6.Array) | 1);
							if (ArrayFormulaHelpers.bqoc(filter))
							{
								reference.ReleaseCache();
								axes.bktg();
								filter.moa(true);
								return filter.loz(0, 0);
							}
							// The filter must have rowCount rows. When bkth() held, a filter one
							// row taller is also accepted and its first row is dropped. Example:
							// with rowCount 5 and a 6-row filter, loz(1, 0, 5, 1) keeps rows 1 to
							// 5.
							if (filter.mob() != rowCount)
							{
								if (!axes.bkth() || filter.mob() != rowCount + 1)
								{
									reference.ReleaseCache();
									axes.bktg();
									filter.moa(true);
									return ErrorValue.agsc;
								}
								filter = filter.loz(1, 0, rowCount, 1);
							}
							IndexList indexes = new IndexList(Math.Min(16, rowCount));
							// Only the filter's first column, moc(0), is scanned for matches.
							FormulaValue2 filterResult = IndexingOps.CollectIndices(filter.moc(0), context, indexes);
							filter.moa(true);
							if (filterResult.nqn())
							{
								reference.ReleaseCache();
								axes.bktg();
								return filterResult;
							}
							// An empty list with FalseInstance means nothing matched, which gives
							// agsc. An empty list with TrueInstance means all rows match, so the
							// reference and axes stay as they are.
							if (indexes.lxt() < 1)
							{
								if (!((BoolValue)filterResult).IsTrue())
								{
									reference.ReleaseCache();
									axes.bktg();
									return ErrorValue.agsc;
								}
							}
							else if (indexes.lxt() < rowCount)
							{
								int[] selected = indexes.lxu(false);
								reference.StoreIndices(selected, context);
								axes.bksu = axes.bksu.loz(selected, false, ValueKind6.Array, ValueKind4.Reference);
								rowCount = selected.Length;
							}
						}
						if (args.Length > 7)
						{
							FormulaValue2 modeValue = args[7].nql(context);
							if (modeValue.nqn())
							{
								reference.ReleaseCache();
								axes.bktg();
								return modeValue;
							}
							NumberValue mode = modeValue.nqj(context, ConversionMode.Number);
							if (mode == null)
							{
								reference.ReleaseCache();
								axes.bktg();
								return ErrorValue.agsc;
							}
							int modeNumber = mode.aiuk();
							// Only 0 and 1 are accepted. Mode 1 also requires reference.aiox of at
							// most 1 and turns on the sorting path below.
							if (modeNumber != 1)
							{
								if (modeNumber != 0)
								{
									reference.ReleaseCache();
									axes.bktg();
									return ErrorValue.agsc;
								}
							}
							else
							{
								if (reference.aiox > 1)
								{
									reference.ReleaseCache();
									axes.bktg();
									return ErrorValue.agsc;
								}
								sortRows = true;
							}
						}
					}
				}
			}
			int headerWidth = reference.aiow;
			int columnCount = axes.bksu.moc();
			Cursor2[] valueCursors = axes.bktk();
			StringValue2 blank = new StringValue2(string.Empty);
			// The same empty StringValue2 instance goes to the layout and is later used by
			// BuildResultView to fill unused cells.
			ChartSeriesLayout layout = new ChartSeriesLayout(reference, axes, valueCursors, false, true, context, blank);
			layout.Evaluate(context);
			// The header row is null when axes.bkte is below 2, and BuildResultView then writes no
			// header line.
			FormulaValue2[] headerRow = IndexingOps.BuildHeaderRow(reference, axes, context, true);
			if (sortRows)
			{
				ArrayList rows = layout.RowResults;
				FormulaValue2[] totals = layout.atby;
				int[] order = null;
				// With aipa set there is a single sort key, column |indexValues[0]|-1 of each row.
				// When hasNegative holds, bit 4 is added to reference.aipd itself, so the change
				// stays on the reference.
				if (reference.aipa)
				{
					if (reference.hasNegative)
					{
						reference.aipd |= 4;
					}
					Cursor2[] keys = new Cursor2[1];
					keys[0] = new RangeCursor(ValueKind6.ArrayResult, ValueKind4.Function, new ArrayListDataSource(rows), 0, Math.Abs(reference.indexValues[0]) - 1, null, true, rows.Count, NullTypeMarker.NullRef, 0, 0, false, false, headerWidth + columnCount, false);
					order = ArrayFormulaFunctions.CollapseRangeIndexes(null, keys, context, null, reference.aipd);
					return IndexingOps.BuildResultView(new ListResult(rows), axes.bkti(), headerWidth, reference.aioy, headerRow, (reference.aiox > 0) ? totals : null, axes.bktc, valueCursors.Length, order, blank, 0);
				}
				// Sorting is skipped when the sort columns are exactly 1, 2, …, n in absolute
				// value, such as [1, 2] or [-1, 2], and no row has an nqk() cell in those first n
				// columns. Sorting is also skipped when there is one row or no index values.
				bool needsSort = reference.indexValues != null && rows.Count > 1;
				if (needsSort)
				{
					needsSort = false;
					int[] sortColumns = reference.indexValues;
					for (int i = 0; i < sortColumns.Length; i++)
					{
						if (Math.Abs(sortColumns[i]) != i + 1)
						{
							needsSort = true;
							break;
						}
					}
					if (!needsSort)
					{
						for (int j = rows.Count - 1; j > -1; j--)
						{
							FormulaValue2[] row = (FormulaValue2[])rows[j];
							for (int k = sortColumns.Length - 1; k > -1; k--)
							{
								bool isNull = row[k].nqk();
								if (isNull)
								{
									needsSort = true;
									break;
								}
							}
							if (needsSort)
							{
								break;
							}
						}
					}
				}
				if (needsSort)
				{
					FlagSet2 descending = null;
					int[] sortColumns = reference.indexValues;
					// Per-column descending flags are built only when signs are mixed. When every
					// column is negative, descending stays null and bits 12 are added to the flags
					// instead.
					if (reference.hasNegative && reference.hasPositive)
					{
						descending = FlagSet2.ajss(sortColumns.Length);
					}
					else
					{
						descending = null;
					}
					Cursor2[] sortCursors = new Cursor2[sortColumns.Length];
					ArrayListDataSource dataSource = new ArrayListDataSource(rows);
					if (sortColumns.Length > 1)
					{
						for (int m = sortColumns.Length - 1; m > -1; m--)
						{
							int sortColumn = sortColumns[m];
							if (sortColumn < 0)
							{
								if (descending != null)
								{
									descending[m] = true;
								}
								sortColumn = -sortColumn;
							}
							// Each cursor reads column |sortColumns[m]|-1 from the shared row
							// list. The row width is aiow plus the column count of axes.bksu.
							sortCursors[m] = new RangeCursor(ValueKind6.ArrayResult, ValueKind4.Function, dataSource, 0, sortColumn - 1, null, true, rows.Count, StringValue2.bzhp, 0, 0, false, false, reference.aiow + axes.bksu.moc(), false);
						}
					}
					else
					{
						sortCursors[0] = new RangeCursor(ValueKind6.ArrayResult, ValueKind4.Function, dataSource, 0, Math.Abs(sortColumns[0]) - 1, null, true, rows.Count, StringValue2.bzhp, 0, 0, false, false, reference.aiow + axes.bksu.moc(), false);
					}
					order = ArrayFormulaFunctions.CollapseRangeIndexes(null, sortCursors, context, descending, reference.hasNegative ? (reference.aipd | 12) : reference.aipd);
				}
				return IndexingOps.BuildResultView(new ListResult(rows), axes.bkti(), headerWidth, reference.aioy, headerRow, (reference.aiox > 0) ? layout.atby : null, axes.bktc, valueCursors.Length, order, blank, 0);
			}
			// Example: indexValues[0] of -2 with hasNegative gives column -(-2)-1 = 1. Without
			// aipa, column 0 is passed.
			return IndexingOps.BuildResultView(IndexingOps.BuildSortedRows(reference, layout, reference.aipa ? ((reference.hasNegative ? (-reference.indexValues[0]) : reference.indexValues[0]) - 1) : 0, context), axes.bkti(), headerWidth, reference.aioy, headerRow, (reference.aiox > 0) ? layout.atby : null, axes.bktc, valueCursors.Length, null, blank, 0);
		}

		/// <summary>
		/// When reference.aipa is set and there are several rows, orders layout.RowResults by one
		/// key column: flat when aiow is at most 1, otherwise through SortGroups. When aioy or aipa
		/// is set with aiox above 1, group header lines are then interleaved by InsertGroupHeaders.
		/// Otherwise the sorted rows, or the original rows as a ListResult, are returned.
		/// </summary>
		private static ObjectListBase2 BuildSortedRows(RangeReference2 reference, ChartSeriesLayout layout, int column, EvalContext3 context)
		{
			System.Collections.ArrayList rows = layout.RowResults;
			ObjectListBase2 result = null;
			ObjectListBase2[] groups = null;
			if (reference.aipa && rows.Count > 1)
			{
				if (reference.hasNegative)
				{
					reference.aipd |= 4;
				}
				Cursor2[] cursors = new Cursor2[1];
				FormulaValue2[][] sorted = new FormulaValue2[rows.Count][];
				FormulaValue2[] keys = new FormulaValue2[sorted.Length];
				TermList terms = new TermList(keys);
				// For a flat sort, a null order from CollapseRangeIndexes leaves result null, so
				// the unsorted rows are used further down.
				if (reference.aiow <= 1)
				{
					for (int j = keys.Length - 1; j > -1; j--)
					{
						keys[j] = ((FormulaValue2[])rows[j])[column];
					}
					cursors[0] = new MatchCursor(ValueKind6.ArrayResult, ValueKind4.Function, terms, true, 0, keys.Length, NullTypeMarker.NullRef, 0, false, false);
					int[] order = ArrayFormulaFunctions.CollapseRangeIndexes(null, cursors, context, null, reference.aipd);
					if (order != null)
					{
						for (int k = sorted.Length - 1; k > -1; k--)
						{
							sorted[k] = (FormulaValue2[])rows[order[k]];
						}
						result = new ObjectArrayList(sorted);
					}
				}
				else
				{
					// positions and labels get one slot per group at each level. Their fill counts
					// start at zero in the new int array passed to SortGroups.
					IndexList[] buckets = layout.Buckets;
					ArrayList[] bucketLists = layout.BucketLists;
					int[][] positions = new int[buckets.Length][];
					FormulaValue2[][] labels = new FormulaValue2[positions.Length][];
					for (int l = positions.Length - 1; l > -1; l--)
					{
						positions[l] = new int[buckets[l].lxt()];
						labels[l] = new FormulaValue2[bucketLists[l].Count];
					}
					if (IndexingOps.SortGroups(buckets, bucketLists, 0, reference.aiow, column, rows, 0, rows.Count, positions, labels, new int[positions.Length], sorted, 0, cursors, terms, reference.aipd, context))
					{
						result = new ObjectArrayList(sorted);
						// groups covers aiox-1 levels. Each level's slot in the buckets array read
						// from layout.Buckets is replaced with the reordered group ends.
						groups = new ObjectListBase2[reference.aiox - 1];
						for (int m = reference.aiox - 2; m > -1; m--)
						{
							buckets[m] = new IndexList(positions[m]);
							groups[m] = new ObjectArrayList(labels[m]);
						}
					}
				}
			}
			if ((reference.aioy || reference.aipa) && reference.aiox > 1)
			{
				IndexList[] groupBuckets = layout.Buckets;
				ArrayList[] groupLists = layout.BucketLists;
				if (result == null)
				{
					result = new ListResult(rows);
					groups = new ObjectListBase2[groupBuckets.Length];
					for (int n = groupBuckets.Length - 1; n > -1; n--)
					{
						groups[n] = new ListResult(groupLists[n]);
					}
				}
				// The output holds every data row plus layout.ProcessedCount extra lines.
				// levelPositions starts at -1 so that InsertGroupHeaders begins at group 0 on
				// every level.
				FormulaValue2[][] output = new FormulaValue2[rows.Count + layout.ProcessedCount][];
				int[] levelPositions = new int[groupBuckets.Length];
				ArrayUtil.FillInts(levelPositions, 0, levelPositions.Length, -1);
				IndexingOps.InsertGroupHeaders(groupBuckets, groups, reference.aiox - 1, 0, reference.aiow, result, levelPositions, rows.Count, output, 0, reference.aioy);
				return new ObjectArrayList(output);
			}
			if (result != null)
			{
				return result;
			}
			return new ListResult(rows);
		}

		/// <summary>
		/// Builds the final grid from rows, an optional header, optional totals and the value
		/// labels; the first offset slots of the grid are left unset. layoutKind above 0 splits
		/// each row into labelCount lines, using SplitRowWithHeader when it is above 1 and a header
		/// exists. A layoutKind of 0 puts a label row above the rows, and a negative one copies
		/// rows unchanged. When order is given it lists source row indices in output order.
		/// </summary>
		private static ArrayViewBase BuildResultView(ObjectListBase2 rows, int layoutKind, int headerWidth, bool totalsFirst, FormulaValue2[] header, FormulaValue2[] totals, FormulaValue2[] labels, int labelCount, int[] order, StringValue2 blank, int offset)
		{
			FormulaValue2[][] output;
			int position;
			if (layoutKind > 0)
			{
				if (header != null)
				{
					// A header slot is reserved only when headerWidth is above 0. Example: offset
					// 0, headerWidth 1, 3 rows with totals and labelCount 2 gives 1 + (3 + 1) × 2
					// = 9 slots.
					position = offset + ((headerWidth > 0) ? 1 : 0);
					output = new FormulaValue2[position + (rows.twi() + ((totals != null) ? 1 : 0)) * labelCount][];
					if (layoutKind > 1)
					{
						// totalsFirst writes totals straight after the header. Otherwise totals,
						// when present, fill the last labelCount slots, which were reserved by the
						// size calculation.
						if (totalsFirst)
						{
							position = IndexingOps.SplitRowWithHeader(totals, headerWidth, header, labels, labelCount, output, position);
						}
						else if (totals != null)
						{
							IndexingOps.SplitRowWithHeader(totals, headerWidth, header, labels, labelCount, output, output.Length - labelCount);
						}
						if (order != null)
						{
							for (int k = 0; k < order.Length; k++)
							{
								position = IndexingOps.SplitRowWithHeader((FormulaValue2[])rows[order[k]], headerWidth, header, labels, labelCount, output, position);
							}
						}
						else
						{
							foreach (object item in ((System.Collections.IEnumerable)rows))
							{
								FormulaValue2[] row = (FormulaValue2[])item;
								position = IndexingOps.SplitRowWithHeader(row, headerWidth, header, labels, labelCount, output, position);
							}
						}
						if (headerWidth > 0)
						{
							// The header line takes the length of the last line written. It keeps
							// the first headerWidth header cells, and the rest are set to blank.
							FormulaValue2[] headerLine = new FormulaValue2[output[position - 1].Length];
							Array.Copy(header, 0, headerLine, 0, headerWidth);
							object[] cells = headerLine;
							ArrayUtil.FillObjects(cells, headerWidth, headerLine.Length, blank);
							output[offset] = headerLine;
						}
						return new SubMatrixView(new ArrayCellGrid(output), ValueKind6.ArrayResult, ValueKind4.Function, false);
					}
				}
				else
				{
					output = new FormulaValue2[offset + (rows.twi() + ((totals != null) ? 1 : 0)) * labelCount][];
					position = offset;
				}
				if (totalsFirst)
				{
					position = IndexingOps.SplitRow(totals, headerWidth, labels, labelCount, output, position);
				}
				else if (totals != null)
				{
					IndexingOps.SplitRow(totals, headerWidth, labels, labelCount, output, output.Length - labelCount);
				}
				if (order != null)
				{
					for (int l = 0; l < order.Length; l++)
					{
						position = IndexingOps.SplitRow((FormulaValue2[])rows[order[l]], headerWidth, labels, labelCount, output, position);
					}
				}
				else
				{
					foreach (object item in ((System.Collections.IEnumerable)rows))
					{
						FormulaValue2[] row = (FormulaValue2[])item;
						position = IndexingOps.SplitRow(row, headerWidth, labels, labelCount, output, position);
					}
				}
				if (header != null)
				{
					// The header is repeated across the value columns by ExpandHeader, and the
					// cell at headerWidth, above the label column, is blanked.
					FormulaValue2[] headerLine = new FormulaValue2[output[position - 1].Length];
					IndexingOps.ExpandHeader(header, headerWidth, headerLine);
					headerLine[headerWidth] = blank;
					output[offset] = headerLine;
				}
			}
			else
			{
				if (layoutKind > -1)
				{
					// Example of the label row: for a first row of length 7, headerWidth 1 and
					// labelCount 3, cell 0 is blank and labels fill cells 1–3. The loop then
					// copies them again to cells 4–6 and stops when target falls back to 1.
					FormulaValue2[] firstRow = (FormulaValue2[])rows[0];
					FormulaValue2[] labelRow = new FormulaValue2[firstRow.Length];
					object[] cells = labelRow;
					ArrayUtil.FillObjects(cells, 0, headerWidth, blank);
					Array.Copy(labels, 0, labelRow, headerWidth, labelCount);
					if (firstRow.Length > headerWidth + labelCount)
					{
						int target = firstRow.Length - labelCount;
						do
						{
							Array.Copy(labels, 0, labelRow, target, labelCount);
							target -= labelCount;
						}
						while (target > headerWidth);
					}
					if (header == null)
					{
						output = new FormulaValue2[offset + rows.twi() + ((totals != null) ? 2 : 1)][];
						output[offset] = labelRow;
						position = offset + 1;
					}
					else
					{
						output = new FormulaValue2[offset + rows.twi() + ((totals != null) ? 3 : 2)][];
						output[offset] = labelRow;
						position = offset + 1;
						// A header whose width differs from the row width is expanded into a new
						// line. Otherwise the header array itself is placed in the output.
						if (header.Length != firstRow.Length)
						{
							labelRow = new FormulaValue2[firstRow.Length];
							IndexingOps.ExpandHeader(header, headerWidth, labelRow);
							output[position] = labelRow;
						}
						else
						{
							output[position] = header;
						}
						position++;
					}
				}
				else
				{
					// One row with no totals and no header is returned as an ArrayRangeView over
					// that row instead of a grid.
					if (rows.twi() == 1 && totals == null && header == null)
					{
						return new ArrayRangeView(new TermList((FormulaValue2[])rows[0]), false, ValueKind6.ArrayResult, ValueKind4.Function, false);
					}
					if (header == null)
					{
						output = new FormulaValue2[offset + rows.twi() + ((totals != null) ? 1 : 0)][];
						position = offset;
					}
					else
					{
						output = new FormulaValue2[offset + rows.twi() + ((totals != null) ? 2 : 1)][];
						FormulaValue2[] headerLine = (FormulaValue2[])rows[0];
						if (header.Length != headerLine.Length)
						{
							headerLine = new FormulaValue2[headerLine.Length];
							IndexingOps.ExpandHeader(header, headerWidth, headerLine);
							output[offset] = headerLine;
						}
						else
						{
							output[offset] = header;
						}
						position = offset + 1;
					}
				}
				// Here totals take one slot, either right after the header or in the last slot of
				// the grid.
				if (totalsFirst)
				{
					output[position++] = totals;
				}
				else if (totals != null)
				{
					output[output.Length - 1] = totals;
				}
				if (order != null)
				{
					for (int j = order.Length - 1; j > -1; j--)
					{
						output[position + j] = (FormulaValue2[])rows[order[j]];
					}
				}
				else
				{
					rows.twh(0, output, position, rows.twi());
				}
			}
			return new SubMatrixView(new ArrayCellGrid(output), ValueKind6.ArrayResult, ValueKind4.Function, false);
		}

		/// <summary>
		/// Copies header into the front of target, then repeats header's cells from start onward
		/// backwards from the end of target until the copy would reach header's own cells. Example:
		/// with header length 4, start 1 and a target of 10, cells 1–3 are copied to 7–9 and then
		/// to 4–6. A single value cell is simply filled to the end.
		/// </summary>
		private static void ExpandHeader(FormulaValue2[] header, int start, FormulaValue2[] target)
		{
			Array.Copy(header, 0, target, 0, header.Length);
			if (header.Length - start == 1)
			{
				object[] cells = target;
				ArrayUtil.FillObjects(cells, header.Length, target.Length, header[start]);
				return;
			}
			int length = header.Length - start;
			for (int position = target.Length - length; position >= header.Length; position -= length)
			{
				Array.Copy(header, start, target, position, length);
			}
		}

		/// <summary>
		/// Reorders rows [from, to) into sorted through the group levels. Each level's bucket holds
		/// cumulative group end indices, and bucketLists holds width label cells per group. Groups
		/// are ordered by their label in the key column, and rows inside the deepest groups by
		/// rows[*][column]. shift maps a source index to its output index. positions and labels
		/// receive each level's reordered group ends and labels, and counts tracks their fill.
		/// Returns true when at least one CollapseRangeIndexes call returned an order.
		/// </summary>
		private static bool SortGroups(IndexList[] buckets, System.Collections.ArrayList[] bucketLists, int level, int headerWidth, int column, System.Collections.ArrayList rows, int from, int to, int[][] positions, FormulaValue2[][] labels, int[] counts, FormulaValue2[][] sorted, int shift, Cursor2[] cursors, TermList terms, int flags, EvalContext3 context)
		{
			IndexList bucket = buckets[level];
			int first = (from == 0) ? 0 : (bucket.lxy(from) + 1);
			int last = bucket.lxw(to, first);
			System.Collections.ArrayList bucketList = bucketLists[level];
			int[] levelPositions = positions[level];
			FormulaValue2[] levelLabels = labels[level];
			// width is the number of cells after the header columns. Labels are stored width per
			// group, so group g's labels start at bucketList[g * width].
			int width = ((FormulaValue2[])rows[0]).Length - headerWidth;
			// This level reserves span slots starting at counts[level] before recursing, so calls
			// for later sibling groups write after them.
			int start = counts[level];
			int span = last - first + 1;
			counts[level] = start + span;
			level++;
			FormulaValue2[] keys = terms.GetItems();
			// With a single group the level needs no sorting. Its end and label are recorded, and
			// the work moves to the next level or, at the deepest level, to the rows.
			if (span == 1)
			{
				levelPositions[start] = to + shift;
				if (width == 1)
				{
					levelLabels[start] = (FormulaValue2)bucketList[first];
				}
				else
				{
					bucketList.CopyTo(first * width, levelLabels, start * width, width);
				}
				if (level == buckets.Length)
				{
					// A single-row group needs no sort and counts as not reordered.
					if (to - from == 1)
					{
						sorted[from + shift] = (FormulaValue2[])rows[from];
						return false;
					}
					for (int k = from; k < to; k++)
					{
						keys[k - from] = ((FormulaValue2[])rows[k])[column];
					}
					cursors[0] = new MatchCursor(ValueKind6.ArrayResult, ValueKind4.Function, terms, true, 0, to - from, NullTypeMarker.NullRef, 0, false, false);
					int[] order = ArrayFormulaFunctions.CollapseRangeIndexes(null, cursors, context, null, flags);
					if (order == null)
					{
						// A null order leaves the rows in their source order at the shifted
						// positions.
						rows.CopyTo(from, sorted, from + shift, to - from);
						return false;
					}
					for (int l = from; l < to; l++)
					{
						sorted[l + shift] = (FormulaValue2[])rows[from + order[l - from]];
					}
					return true;
				}
				else
				{
					return IndexingOps.SortGroups(buckets, bucketLists, level, headerWidth, column, rows, from, to, positions, labels, counts, sorted, shift, cursors, terms, flags, context);
				}
			}
			else
			{
				if (width == 1)
				{
					bucketList.CopyTo(first, keys, 0, span);
				}
				else
				{
					// Index of the key cell in the last group's labels, moving back one width per
					// group. Example: with width 3, column - headerWidth 1 and last 4, the indices
					// are 13, 10, 7, and so on.
					int index = last * width + column - headerWidth;
					for (int m = span - 1; m > -1; m--)
					{
						keys[m] = (FormulaValue2)bucketList[index];
						index -= width;
					}
				}
				cursors[0] = new MatchCursor(ValueKind6.ArrayResult, ValueKind4.Function, terms, true, 0, span, NullTypeMarker.NullRef, 0, false, false);
				int[] bucketOrder = ArrayFormulaFunctions.CollapseRangeIndexes(null, cursors, context, null, flags);
				// With a null order the groups keep their order. Only their contents may still be
				// sorted, so result reports whether any of those sorts produced an order.
				if (bucketOrder == null)
				{
					bool result = false;
					if (level == buckets.Length)
					{
						if (shift == 0)
						{
							// With no shift the group ends can be block-copied; otherwise each end
							// is shifted one by one.
							Array.Copy(bucket.lya(), first, levelPositions, start, span);
						}
						else
						{
							for (int n = span - 1; n > -1; n--)
							{
								levelPositions[start + n] = bucket[first + n] + shift;
							}
						}
						bucketList.CopyTo(first * width, levelLabels, start * width, width * span);
						while (first <= last)
						{
							to = bucket[first];
							if (to - from == 1)
							{
								sorted[from + shift] = (FormulaValue2[])rows[from];
								from = to;
							}
							else
							{
								for (int row = from; row < to; row++)
								{
									keys[row - from] = ((FormulaValue2[])rows[row])[column];
								}
								cursors[0] = new MatchCursor(ValueKind6.ArrayResult, ValueKind4.Function, terms, true, 0, to - from, NullTypeMarker.NullRef, 0, false, false);
								bucketOrder = ArrayFormulaFunctions.CollapseRangeIndexes(null, cursors, context, null, flags);
								if (bucketOrder != null)
								{
									result = true;
									for (int row = from; row < to; row++)
									{
										sorted[row + shift] = (FormulaValue2[])rows[from + bucketOrder[row - from]];
									}
								}
								else
								{
									rows.CopyTo(from, sorted, from + shift, to - from);
								}
								from = to;
							}
							first++;
						}
						return result;
					}
					while (first <= last)
					{
						to = bucket[first];
						if (width == 1)
						{
							levelLabels[start] = (FormulaValue2)bucketList[first];
						}
						else
						{
							bucketList.CopyTo(first * width, levelLabels, start * width, width);
						}
						levelPositions[start++] = to + shift;
						if (IndexingOps.SortGroups(buckets, bucketLists, level, headerWidth, column, rows, from, to, positions, labels, counts, sorted, shift, cursors, terms, flags, context))
						{
							result = true;
						}
						from = to;
						first++;
					}
					return result;
				}
				for (int i = 0; i < bucketOrder.Length; i++)
				{
					int groupIndex = first + bucketOrder[i];
					if (width == 1)
					{
						levelLabels[start] = (FormulaValue2)bucketList[groupIndex];
					}
					else
					{
						bucketList.CopyTo(groupIndex * width, levelLabels, start * width, width);
					}
					to = bucket[groupIndex];
					groupIndex = ((groupIndex != 0) ? bucket[groupIndex - 1] : 0);
					// Example: groups end at 3 and 5 (rows 0–2 and 3–4) and the order is [1, 0].
					// The first group moved is rows 3–4, with groupShift 0 - 3 = -3, so its end is
					// recorded as 2. from becomes 2, so rows 0–2 get groupShift 2 and end at 5.
					int groupShift = from - groupIndex + shift;
					levelPositions[start++] = to + groupShift;
					if (level < buckets.Length)
					{
						// The deeper call places this group's rows using groupShift. Only from
						// needs advancing here, by the group's size.
						IndexingOps.SortGroups(buckets, bucketLists, level, headerWidth, column, rows, groupIndex, to, positions, labels, counts, sorted, groupShift, cursors, terms, flags, context);
						from += to - groupIndex;
					}
					else if (to - groupIndex == 1)
					{
						sorted[from + shift] = (FormulaValue2[])rows[groupIndex];
						from += to - groupIndex;
					}
					else
					{
						for (int row = groupIndex; row < to; row++)
						{
							keys[row - groupIndex] = ((FormulaValue2[])rows[row])[column];
						}
						cursors[0] = new MatchCursor(ValueKind6.ArrayResult, ValueKind4.Function, terms, true, 0, to - groupIndex, NullTypeMarker.NullRef, 0, false, false);
						int[] rowOrder = ArrayFormulaFunctions.CollapseRangeIndexes(null, cursors, context, null, flags);
						if (rowOrder != null)
						{
							for (int row = groupIndex; row < to; row++)
							{
								sorted[row + groupShift] = (FormulaValue2[])rows[groupIndex + rowOrder[row - groupIndex]];
							}
						}
						else
						{
							rows.CopyTo(groupIndex, sorted, from + shift, to - groupIndex);
						}
						from += to - groupIndex;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Writes rows into output, adding one header line per group on each level from level up to
		/// lastLevel-1, before or after the group's contents according to headersFirst.
		/// positions[level] keeps the last group index used, so calls for sibling parents continue
		/// where the previous call stopped. Groups are taken from that index through
		/// bucket.lxw(end, index). Returns the next free output index.
		/// </summary>
		private static int InsertGroupHeaders(IndexList[] buckets, ObjectListBase2[] groups, int lastLevel, int level, int headerWidth, ObjectListBase2 rows, int[] positions, int end, FormulaValue2[][] output, int position, bool headersFirst)
		{
			IndexList bucket = buckets[level];
			int index = positions[level] + 1;
			int last = bucket.lxw(end, index);
			int start = (index == 0) ? 0 : bucket[index - 1];
			ObjectListBase2 groupLabels = groups[level];
			positions[level] = last;
			level++;
			for (; index <= last; index++)
			{
				end = bucket[index];
				FormulaValue2[] sample = (FormulaValue2[])rows[end - 1];
				FormulaValue2[] headerLine = new FormulaValue2[sample.Length];
				// After the increment, level cells of the group's last row are kept as the group's
				// key. Key cells up to headerWidth are set to bzhp, and value cells come from this
				// level's labels at index × valueWidth. Example: a level-0 call with headerWidth 3
				// keeps cell 0 and sets cells 1–2 to bzhp.
				Array.Copy(sample, 0, headerLine, 0, level);
				object[] cells = headerLine;
				ArrayUtil.FillObjects(cells, level, headerWidth, StringValue2.bzhp);
				groupLabels.twh(index * (sample.Length - headerWidth), headerLine, headerWidth, sample.Length - headerWidth);
				if (headersFirst)
				{
					output[position++] = headerLine;
				}
				if (level < lastLevel)
				{
					position = IndexingOps.InsertGroupHeaders(buckets, groups, lastLevel, level, headerWidth, rows, positions, end, output, position, headersFirst);
				}
				else
				{
					// At the deepest level the rows from the previous group's end up to this
					// group's end are copied unchanged.
					int length = end - start;
					rows.twh(start, output, position, length);
					start = end;
					position += length;
				}
				if (!headersFirst)
				{
					output[position++] = headerLine;
				}
			}
			return position;
		}

		/// <summary>
		/// Unpivots one row into labelCount lines, each keeping the headerWidth leading cells and
		/// optionally a label cell. When value cells outnumber labels, label l takes every
		/// labelCount-th cell starting at headerWidth + l. Example: headerWidth 1, labelCount 2 and
		/// a row of length 7 give label 0 cells 1, 3, 5 and label 1 cells 2, 4, 6. Returns position
		/// plus labelCount.
		/// </summary>
		private static int SplitRow(FormulaValue2[] row, int headerWidth, FormulaValue2[] labels, int labelCount, FormulaValue2[][] output, int position)
		{
			int length = row.Length - headerWidth;
			if (length == labelCount)
			{
				if (labels != null)
				{
					length = headerWidth + 2;
					for (int j = 0; j < labelCount; j++)
					{
						FormulaValue2[] line = new FormulaValue2[length];
						Array.Copy(row, 0, line, 0, headerWidth);
						line[headerWidth] = labels[j];
						line[headerWidth + 1] = row[headerWidth + j];
						output[position++] = line;
					}
				}
				else
				{
					length = headerWidth + 1;
					for (int k = 0; k < labelCount; k++)
					{
						FormulaValue2[] line = new FormulaValue2[length];
						Array.Copy(row, 0, line, 0, headerWidth);
						line[headerWidth] = row[headerWidth + k];
						output[position++] = line;
					}
				}
			}
			else if (labels != null)
			{
				int perLabel = length / labelCount;
				length = headerWidth + 1 + perLabel;
				for (int l = 0; l < labelCount; l++)
				{
					FormulaValue2[] line = new FormulaValue2[length];
					Array.Copy(row, 0, line, 0, headerWidth);
					line[headerWidth] = labels[l];
					int source = headerWidth + l;
					int target = headerWidth + 1;
					for (int remaining = perLabel; remaining > 0; remaining--)
					{
						line[target++] = row[source];
						source += labelCount;
					}
					output[position++] = line;
				}
			}
			else
			{
				int perLabel = length / labelCount;
				length = headerWidth + perLabel;
				for (int m = 0; m < labelCount; m++)
				{
					FormulaValue2[] line = new FormulaValue2[length];
					Array.Copy(row, 0, line, 0, headerWidth);
					int source = headerWidth + m;
					int target = headerWidth;
					for (int remaining = perLabel; remaining > 0; remaining--)
					{
						line[target++] = row[source];
						source += labelCount;
					}
					output[position++] = line;
				}
			}
			return position;
		}

		/// <summary>
		/// Works like SplitRow but inserts header[headerWidth + l] after the label, so each line
		/// has one more cell. header must therefore reach at least headerWidth + labelCount cells.
		/// </summary>
		private static int SplitRowWithHeader(FormulaValue2[] row, int headerWidth, FormulaValue2[] header, FormulaValue2[] labels, int labelCount, FormulaValue2[][] output, int position)
		{
			int length = row.Length - headerWidth;
			if (length == labelCount)
			{
				if (labels != null)
				{
					length = headerWidth + 3;
					for (int j = 0; j < labelCount; j++)
					{
						FormulaValue2[] line = new FormulaValue2[length];
						Array.Copy(row, 0, line, 0, headerWidth);
						line[headerWidth] = labels[j];
						line[headerWidth + 1] = header[headerWidth + j];
						line[headerWidth + 2] = row[headerWidth + j];
						output[position++] = line;
					}
				}
				else
				{
					length = headerWidth + 2;
					for (int k = 0; k < labelCount; k++)
					{
						FormulaValue2[] line = new FormulaValue2[length];
						Array.Copy(row, 0, line, 0, headerWidth);
						line[headerWidth] = header[headerWidth + k];
						line[headerWidth + 1] = row[headerWidth + k];
						output[position++] = line;
					}
				}
			}
			else if (labels != null)
			{
				int perLabel = length / labelCount;
				length = headerWidth + 2 + perLabel;
				for (int l = 0; l < labelCount; l++)
				{
					FormulaValue2[] line = new FormulaValue2[length];
					Array.Copy(row, 0, line, 0, headerWidth);
					line[headerWidth] = labels[l];
					line[headerWidth + 1] = header[headerWidth + l];
					int source = headerWidth + l;
					int target = headerWidth + 2;
					for (int remaining = perLabel; remaining > 0; remaining--)
					{
						line[target++] = row[source];
						source += labelCount;
					}
					output[position++] = line;
				}
			}
			else
			{
				int perLabel = length / labelCount;
				length = headerWidth + 1 + perLabel;
				for (int m = 0; m < labelCount; m++)
				{
					FormulaValue2[] line = new FormulaValue2[length];
					Array.Copy(row, 0, line, 0, headerWidth);
					line[headerWidth] = header[headerWidth + m];
					int source = headerWidth + m;
					int target = headerWidth + 1;
					for (int remaining = perLabel; remaining > 0; remaining--)
					{
						line[target++] = row[source];
						source += labelCount;
					}
					output[position++] = line;
				}
			}
			return position;
		}

		/// <summary>
		/// Returns null when axes.bkte is below 2. Otherwise it builds one row of aiow plus the
		/// bksu column count cells. When bkte is exactly 2 it is filled from the reference's index
		/// arguments and axes.bktg; for larger values it is filled from reference.aiov and
		/// axes.bksv through bqoc. The reference part is filled only when includeRowHeaders is set.
		/// </summary>
		private static FormulaValue2[] BuildHeaderRow(RangeReference2 reference, AxisState axes, EvalContext3 context, bool includeRowHeaders)
		{
			if (axes.bkte < 2)
			{
				return null;
			}
			int headerWidth = reference.aiow;
			FormulaValue2[] headerRow = new FormulaValue2[headerWidth + axes.bksu.moc()];
			if (axes.bkte == 2)
			{
				if (includeRowHeaders)
				{
					reference.FillIndexArguments(headerRow);
				}
				axes.bktg(headerRow, headerWidth);
			}
			else
			{
				if (includeRowHeaders)
				{
					ArrayFormulaHelpers.bqoc(reference.aiov, 0, headerRow, 0, headerWidth, context, true);
				}
				ArrayFormulaHelpers.bqoc(axes.bksv, 0, headerRow, headerWidth, axes.bksv.moc(), context, true);
			}
			return headerRow;
		}
	}
}
