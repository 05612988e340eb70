/*
 * Cached cell entries, each keyed by sheet index, context index and cell area, with a bit field of
 * flags. FindEntryInArea looks in the context's FilterList for an entry on the same sheet and
 * context whose area is the same as the request or lies within it. It returns a direct match whose
 * flags cover those the options require; otherwise it rebuilds from a deferred PendingEntry or
 * stores a new one. ComputeValuesInArea and ResolveInArea then call the found entry with offsets
 * taken relative to its area's top-left cell. The same options integer carries both the lookup
 * bits (1, 2, 8) and the resolve bits (4, 0x10 to 0x80).
 */
using System;
using System.Collections;
using System.Collections.Generic;

abstract partial class CellEntry2
{
	/// <summary>
	/// Bits 1, 2, 4 and 8 are read by the HasFlag methods; a lookup matches only when all of its
	/// required bits are set here.
	/// </summary>
	internal readonly int Flags;

	internal readonly int SheetIndex;

	internal readonly int ContextIndex;

	internal readonly Aspose.Cells.CellArea Area;

	internal abstract int ComputeKind();

	internal abstract Cursor2 ResolveDefault(CellAccumulator accumulator, EvalContext3 context, int rowOffset, int columnOffset, int rowCount, int columnCount);

	internal abstract Cursor2 ResolveAppend(CellAccumulator accumulator, EvalContext3 context, int rowOffset, int columnOffset, int rowCount, int columnCount);

	internal abstract Cursor2 ResolveMerge(CellAccumulator accumulator, EvalContext3 context, int rowOffset, int columnOffset, int rowCount, int columnCount);

	internal abstract Cursor2 ResolveReplace(CellAccumulator accumulator, EvalContext3 context, int rowOffset, int columnOffset, int rowCount, int columnCount);

	internal abstract Cursor2 ResolveClear(CellAccumulator accumulator, EvalContext3 context, int rowOffset, int columnOffset, int rowCount, int columnCount);

	internal abstract int[] ComputeValues(EvalContext3 context, int rowOffset, int columnOffset, int rowCount, int columnCount, int[] values, int options);

	protected CellEntry2(int sheetIndex, int contextIndex, Aspose.Cells.CellArea area, int flags)
	{
		SheetIndex = sheetIndex;
		ContextIndex = contextIndex;
		Area = area;
		Flags = flags;
	}

	/// <summary>
	/// The lookup treats an entry returning true as a candidate to rebuild from and casts it to
	/// PendingEntry.
	/// </summary>
	internal virtual bool IsDeferred()
	{
		return false;
	}

	internal bool HasFlag2()
	{
		return (Flags & 2) != 0;
	}

	internal bool HasFlag1()
	{
		return (Flags & 1) != 0;
	}

	internal bool HasFlag4()
	{
		return (Flags & 4) != 0;
	}

	internal bool HasFlag8()
	{
		return (Flags & 8) != 0;
	}

	/// <summary>
	/// True only when the cursor's mom() is negative and the accumulator's rxf() differs from the
	/// cursor's pcs().nqj(); ResolveWith uses it with option 4 to skip work.
	/// </summary>
	internal static bool NeedsRefresh(CellAccumulator accumulator, Cursor2 cursor)
	{
		return cursor.mom() < 0 && !(accumulator.rxf() == cursor.pcs().nqj());
	}

	/// <summary>
	/// Tests bits 4 to 7 only: a mask of 0x0F gives true, 0x10 gives false.
	/// </summary>
	internal static bool IsEmptyMask(int mask)
	{
		return (mask & 240) == 0;
	}

	/// <summary>
	/// When the range carries array cell info, its bfth and bfti supply the sheet and context
	/// indexes; otherwise the context's own current indexes are used.
	/// </summary>
	internal static CellEntry2 FindEntry(EvalContext3 context, CellRange range, int options)
	{
		ArrayCellInfo info = range.wst(context);
		if (info != null)
		{
			return FindEntryInArea(context, (int)info.bfth, (int)info.bfti, range.wtu(), range, options);
		}
		return FindEntryInArea(context, context.alwv.aayw, context.alwt, range.wtu(), range, options);
	}

	internal static CellEntry2 FindEntryAt(EvalContext3 context, int sheetIndex, int contextIndex, Aspose.Cells.CellArea area, int options)
	{
		return FindEntryInArea(context, sheetIndex, contextIndex, area, CellRange.wst(area), options);
	}

	/// <summary>
	/// Returns a usable entry or null; null can also mean that a PendingEntry was just stored, so a
	/// later call for the same area may succeed.
	/// </summary>
	internal static CellEntry2 FindEntryInArea(EvalContext3 context, int sheetIndex, int contextIndex, Aspose.Cells.CellArea area, CellRange range, int options)
	{
		// When this check holds for the requested area, a request that covers the whole range
		// gives null; otherwise the area is widened to the full range and checked again, and a
		// widened area that passes continues below.
		if (context.alwv.abau(sheetIndex) && context.alwv.abai(contextIndex, area))
		{
			if (range.wsu(area))
			{
				return null;
			}
			area = range.wtu();
			if (context.alwv.abai(contextIndex, area))
			{
				return null;
			}
		}
		PendingEntry pending;
		// Bit 1 selects flag 2 over flag 1 and bit 8 selects flag 4 over flag 8, so options 9 need
		// Flags bits 2 and 4 (6), and options 0 need bits 1 and 8 (9).
		bool useFlag1 = (options & 1) != 0;
		bool createPending = (options & 2) != 0;
		bool useFlag8 = (options & 8) != 0;
		bool coversWhole = range.wsu(area);
		int requiredFlags = (useFlag1 ? 2 : 1) | (useFlag8 ? 4 : 8);
		Cursor2 cursor = null;
		// In this mode the cursor is built before the search; when pco() reports true for it, no
		// entry is produced.
		if (context.alwv.aazg)
		{
			if (coversWhole)
			{
				cursor = FilterRule.bzfg(context, sheetIndex, contextIndex, area, range, createPending);
				cursor.moa(true);
				if (cursor.pco())
				{
					return null;
				}
				if (!createPending && context.alwm)
				{
					createPending = true;
				}
			}
			else
			{
				cursor = FilterRule.bzfg(context, sheetIndex, contextIndex, area, range.wsw(area.StartRow, area.StartColumn, area.EndRow, area.EndColumn), createPending);
				cursor.moa(true);
				// If the sub-range cursor is rejected, the code retries with the whole range,
				// after which the request is treated as covering the whole range and no pending
				// entry is forced.
				if (cursor.pco())
				{
					area = range.wtu();
					cursor = FilterRule.bzfg(context, sheetIndex, contextIndex, area, range, createPending);
					cursor.moa(true);
					if (cursor.pco())
					{
						return null;
					}
					createPending = false;
					coversWhole = true;
				}
				else if (!createPending && context.alwm)
				{
					createPending = true;
				}
			}
		}
		// buvh is applied to an entry just before it is returned, and buvc adds entries, so a hit
		// is marked as used before the caller receives it.
		FilterList entries = context.alwv.abaq();
		if (!entries.buvg())
		{
			IEnumerator enumerator = entries.buvi();
			ArrayList related = new ArrayList(4);
			Aspose.Cells.CellArea fullArea = range.wtu();
			CellEntry2 best = null;
			while (enumerator.MoveNext())
			{
				CellEntry2 candidate = (CellEntry2)enumerator.Current;
				// Only entries on the same sheet and context are considered; the relation is taken
				// between the full range area and the candidate's area.
				if (candidate.SheetIndex == sheetIndex && candidate.ContextIndex == contextIndex)
				{
					AreaRelation relation = fullArea.cblm(candidate.Area);
					// A deferred entry with the same area replaces any earlier best; a
					// non-deferred one is returned at once when its flags cover requiredFlags, and
					// otherwise is kept in related.
					if (relation == AreaRelation.Same)
					{
						if (candidate.IsDeferred())
						{
							best = candidate;
						}
						else
						{
							if ((candidate.Flags & requiredFlags) == requiredFlags)
							{
								entries.buvh(candidate);
								return candidate;
							}
							related.Add(candidate);
						}
					}
					else if (relation == AreaRelation.Within)
					{
						// Among deferred entries inside the range, the choice depends on coverage:
						// for whole-range requests the one whose area compares lower per cblq
						// wins; otherwise one satisfying cblo with the requested area is
						// preferred.
						if (candidate.IsDeferred())
						{
							if (best == null)
							{
								best = candidate;
							}
							else if (coversWhole)
							{
								if (candidate.Area.cblq(best.Area) < 0)
								{
									best = candidate;
								}
							}
							else if (candidate.Area.cblo(area))
							{
								if (best.Area.cblo(area) && candidate.Area.cblq(best.Area) >= 0)
								{
									continue;
								}
								best = candidate;
							}
							else if (!best.Area.cblo(candidate.Area) && candidate.Area.cblq(best.Area) < 0)
							{
								best = candidate;
							}
						}
						else if ((candidate.Flags & requiredFlags) == requiredFlags)
						{
							entries.buvh(candidate);
							return candidate;
						}
					}
					else if (relation == AreaRelation.Encloses)
					{
						related.Add(candidate);
					}
				}
			}
			if (best != null)
			{
				// The cast requires every deferred candidate to be a PendingEntry.
				pending = (PendingEntry)best;
				if (pending.Source is CellRangeBase)
				{
					pending.IsActive = true;
					// A source of type CellRangeBase is always reactivated; when the range covers
					// the pending area in this mode, the entry takes the fresh cursor before
					// rebuilding.
					if (context.alwv.aazg && range.wsu(pending.Area))
					{
						pending.Source = cursor;
						best = pending.appi(context, useFlag1, useFlag8);
					}
					else
					{
						best = pending.appi(context, range, useFlag1, useFlag8);
					}
					if (best == null)
					{
						pending.IsActive = false;
						entries.buvh(pending);
						return null;
					}
				}
				else if (pending.IsActive)
				{
					best = pending.appi(context, range, useFlag1, useFlag8);
					if (best == null)
					{
						pending.IsActive = false;
						entries.buvh(pending);
						return null;
					}
				}
				else
				{
					// An inactive entry blocks the request when the range covers it or exceeds
					// half its size both ways: with a pending area of 10 rows by 4 columns, a
					// range of 6 by 3 gives 6 > 4 and 12 > 10, so null is returned; otherwise a
					// new pending entry is made below.
					if (range.wsu(pending.Area) || (range.wtr() << 1 > pending.Area.cbls() && range.wts() << 1 > pending.Area.cblr()))
					{
						entries.buvh(pending);
						return null;
					}
					best = null;
				}
				if (best != null)
				{
					// As in the creation path below, the pending entry is handled separately from
					// the result depending on cbll between their areas.
					if (pending.Area.cbll(best.Area))
					{
						entries.buvb(pending);
					}
					entries.buvc(best);
					// When the result's area does not match the full range, related is rebuilt
					// from entries within the result's area; a result with Flags 3 accepts any
					// flags, others need equal flags.
					if (!fullArea.cbll(best.Area))
					{
						related.Clear();
						enumerator = entries.buvi();
						// Otherwise the related entries that were gathered earlier are kept, minus
						// those whose flags differ from a result whose Flags are not 3.
						bool anyFlags = best.Flags == 3;
						while (enumerator.MoveNext())
						{
							CellEntry2 other = (CellEntry2)enumerator.Current;
							if (other != best && other.SheetIndex == sheetIndex && other.ContextIndex == contextIndex && best.Area.cblo(other.Area) && (anyFlags || best.Flags == other.Flags))
							{
								related.Add(other);
							}
						}
					}
					else if (related.Count > 0 && best.Flags != 3)
					{
						for (int index = related.Count - 1; index > -1; index--)
						{
							if (((CellEntry2)related[index]).Flags != best.Flags)
							{
								related.RemoveAt(index);
							}
						}
					}
					if (related.Count > 0)
					{
						entries.buvc(related);
					}
					return best;
				}
			}
		}
		// The new PendingEntry is built at once; on failure it is still stored, inactive, so later
		// lookups can use the size test above to refuse similar ranges.
		if (createPending)
		{
			if (!context.alwv.aazg)
			{
				cursor = FilterRule.bzfg(context, sheetIndex, contextIndex, area, coversWhole ? range : range.wsw(area.StartRow, area.StartColumn, area.EndRow, area.EndColumn), true);
				cursor.moa(true);
			}
			PendingEntry created = new PendingEntry(cursor, sheetIndex, contextIndex, area);
			CellEntry2 result = created.appi(context, range, useFlag1, useFlag8);
			if (result != null)
			{
				// When the result's area matches the requested area, only the result is stored;
				// otherwise both the inactive pending entry and the result are added.
				if (area.cbll(result.Area))
				{
					entries.buvc(result);
				}
				else
				{
					created.IsActive = false;
					entries.buvc(created);
					entries.buvc(result);
				}
				return result;
			}
			created.IsActive = false;
			entries.buvc(created);
			return null;
		}
		// Without the create bit, a PendingEntry is only recorded for later, and this call returns
		// null.
		if (!context.alwv.aazg)
		{
			cursor = FilterRule.bzfg(context, sheetIndex, contextIndex, area, coversWhole ? range : range.wsw(area.StartRow, area.StartColumn, area.EndRow, area.EndColumn), false);
			cursor.moa(true);
		}
		entries.buvc(new PendingEntry(cursor, sheetIndex, contextIndex, area));
		return null;
	}

	internal static int[] ComputeValuesFor(EvalContext3 context, CellRange range, int[] values, int options, int valueOptions)
	{
		ArrayCellInfo info = range.wst(context);
		if (info != null)
		{
			return ComputeValuesInArea(context, (int)info.bfth, (int)info.bfti, range.wtu(), values, options, valueOptions);
		}
		return ComputeValuesInArea(context, context.alwv.aayw, context.alwt, range.wtu(), values, options, valueOptions);
	}

	/// <summary>
	/// Null means no entry was found; an entry that gives a null array yields an empty array
	/// instead.
	/// </summary>
	internal static int[] ComputeValuesInArea(EvalContext3 context, int sheetIndex, int contextIndex, Aspose.Cells.CellArea area, int[] values, int options, int valueOptions)
	{
		CellEntry2 entry = FindEntryInArea(context, sheetIndex, contextIndex, area, CellRange.wst(area.StartRow, area.StartColumn, area.EndRow, area.EndColumn), options);
		if (entry == null)
		{
			return null;
		}
		// Offsets are relative to the entry's area: a requested start row of 5 with an entry
		// starting at row 2 gives rowOffset 3.
		int[] array = entry.ComputeValues(context, area.StartRow - entry.Area.StartRow, area.StartColumn - entry.Area.StartColumn, area.cblr(), area.cbls(), values, valueOptions);
		if (array == null)
		{
			return new int[0];
		}
		return array;
	}

	internal static Cursor2 ResolveAt(CellAccumulator accumulator, EvalContext3 context, int sheetIndex, int contextIndex, Aspose.Cells.CellArea area, int options)
	{
		return ResolveInArea(accumulator, context, sheetIndex, contextIndex, area, CellRange.wst(area), options);
	}

	internal static Cursor2 ResolveFor(CellAccumulator accumulator, EvalContext3 context, CellRange range, int options)
	{
		ArrayCellInfo info = range.wst(context);
		if (info != null)
		{
			return ResolveInArea(accumulator, context, (int)info.bfth, (int)info.bfti, range.wtu(), range, options);
		}
		return ResolveInArea(accumulator, context, context.alwv.aayw, context.alwt, range.wtu(), range, options);
	}

	internal static Cursor2 ResolveInArea(CellAccumulator accumulator, EvalContext3 context, int sheetIndex, int contextIndex, Aspose.Cells.CellArea area, CellRange range, int options)
	{
		CellEntry2 entry = FindEntryInArea(context, sheetIndex, contextIndex, area, range, options);
		if (entry == null)
		{
			return null;
		}
		// The rows and columns passed are wts() and wtr(), in the order the Resolve methods
		// expect.
		return entry.ResolveWith(accumulator, context, range.wtb() - entry.Area.StartRow, range.wtc() - entry.Area.StartColumn, range.wts(), range.wtr(), options);
	}

	private Cursor2 ResolveWith(CellAccumulator accumulator, EvalContext3 context, int rowOffset, int columnOffset, int rowCount, int columnCount, int options)
	{
		// With bit 4, a trial ResolveAppend against a fresh gah accumulator runs first, and null
		// is returned unless NeedsRefresh holds for its cursor.
		if ((options & 4) != 0)
		{
			CellAccumulator probe = new gah();
			if (!NeedsRefresh(probe, ResolveAppend(probe, context, rowOffset, columnOffset, rowCount, columnCount)))
			{
				return null;
			}
		}
		// The first set bit in order 0x10, 0x20, 0x40, 0x80 picks the operation, so options 0x30
		// append rather than merge; with none set, ResolveDefault runs.
		if ((options & 0x10) != 0)
		{
			return ResolveAppend(accumulator, context, rowOffset, columnOffset, rowCount, columnCount);
		}
		if ((options & 0x20) != 0)
		{
			return ResolveMerge(accumulator, context, rowOffset, columnOffset, rowCount, columnCount);
		}
		if ((options & 0x40) != 0)
		{
			return ResolveReplace(accumulator, context, rowOffset, columnOffset, rowCount, columnCount);
		}
		if ((options & 0x80) != 0)
		{
			return ResolveClear(accumulator, context, rowOffset, columnOffset, rowCount, columnCount);
		}
		return ResolveDefault(accumulator, context, rowOffset, columnOffset, rowCount, columnCount);
	}
}
