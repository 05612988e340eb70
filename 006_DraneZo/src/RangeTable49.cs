/*
 * Supplies a fixed table of integer spans for a RangeTableBase subclass. The single override
 * builds and returns an array of ResolvedBinding entries. Each entry pairs a span with an
 * EntryFlags value and, for most entries, an array of one or two mapped integers. A span is
 * written either as a RangeValidator start and end pair or as one IndexComparer value. Taking each
 * pair as inclusive, the entries run in ascending order and cover 64388 through 64574 with no gap
 * and no overlap.
 */
using global::System;
using global::System.Collections;
using global::System.Collections.Generic;

/// <summary>
/// Passes itself as the type argument to RangeTableBase and adds no fields of its own. Its only
/// member is the override below, so the table's whole content is the array that override returns.
/// </summary>
internal sealed class RangeTable49 : RangeTableBase<RangeTable49>
{
	/// <summary>
	/// Builds the array inside the method body rather than keeping it in a field, so every call
	/// allocates a new array and new entries. Whether repeated calls are avoided is left to the
	/// caller. Entries are kept in ascending order of their start value. A new entry must go at its
	/// place in that sequence, and its neighbours must be trimmed so the spans stay contiguous and
	/// non-overlapping.
	/// </summary>
	protected override ResolvedBinding[] __n82bae9c6fbde1dd25cf41f2f()
	{
		// Three entry shapes appear. Mapped entries carry an int array, and every value inside one
		// span is bound to that same array. For example, 64399 lies in the 64398–64401 span and
		// shares {1705} with 64398, 64400 and 64401. The span 64434–64449 is flagged None and
		// carries JoiningType2.NonJoining in place of an array. The span 64450–64466 is flagged
		// Unassigned and carries no extra data. Two-element arrays first appear at 64477, and
		// again run from 64490 through 64507. 64508–64511 then returns to a single value. From
		// 64512 to the end, each entry covers exactly one value through IndexComparer, so each of
		// those values has its own pair.
		ResolvedBinding[] ranges = new ResolvedBinding[]
		{
			new ResolvedBinding(new RangeValidator(64388, 64389), EntryFlags.Mapped, new int[]{1676}),
			new ResolvedBinding(new RangeValidator(64390, 64391), EntryFlags.Mapped, new int[]{1678}),
			new ResolvedBinding(new RangeValidator(64392, 64393), EntryFlags.Mapped, new int[]{1672}),
			new ResolvedBinding(new RangeValidator(64394, 64395), EntryFlags.Mapped, new int[]{1688}),
			new ResolvedBinding(new RangeValidator(64396, 64397), EntryFlags.Mapped, new int[]{1681}),
			new ResolvedBinding(new RangeValidator(64398, 64401), EntryFlags.Mapped, new int[]{1705}),
			new ResolvedBinding(new RangeValidator(64402, 64405), EntryFlags.Mapped, new int[]{1711}),
			new ResolvedBinding(new RangeValidator(64406, 64409), EntryFlags.Mapped, new int[]{1715}),
			new ResolvedBinding(new RangeValidator(64410, 64413), EntryFlags.Mapped, new int[]{1713}),
			new ResolvedBinding(new RangeValidator(64414, 64415), EntryFlags.Mapped, new int[]{1722}),
			new ResolvedBinding(new RangeValidator(64416, 64419), EntryFlags.Mapped, new int[]{1723}),
			new ResolvedBinding(new RangeValidator(64420, 64421), EntryFlags.Mapped, new int[]{1728}),
			new ResolvedBinding(new RangeValidator(64422, 64425), EntryFlags.Mapped, new int[]{1729}),
			new ResolvedBinding(new RangeValidator(64426, 64429), EntryFlags.Mapped, new int[]{1726}),
			new ResolvedBinding(new RangeValidator(64430, 64431), EntryFlags.Mapped, new int[]{1746}),
			new ResolvedBinding(new RangeValidator(64432, 64433), EntryFlags.Mapped, new int[]{1747}),
			new ResolvedBinding(new RangeValidator(64434, 64449), EntryFlags.None, (JoiningType2?)JoiningType2.NonJoining),
			new ResolvedBinding(new RangeValidator(64450, 64466), EntryFlags.Unassigned),
			new ResolvedBinding(new RangeValidator(64467, 64470), EntryFlags.Mapped, new int[]{1709}),
			new ResolvedBinding(new RangeValidator(64471, 64472), EntryFlags.Mapped, new int[]{1735}),
			new ResolvedBinding(new RangeValidator(64473, 64474), EntryFlags.Mapped, new int[]{1734}),
			new ResolvedBinding(new RangeValidator(64475, 64476), EntryFlags.Mapped, new int[]{1736}),
			new ResolvedBinding(new IndexComparer(64477), EntryFlags.Mapped, new int[]{1735, 1652}),
			new ResolvedBinding(new RangeValidator(64478, 64479), EntryFlags.Mapped, new int[]{1739}),
			new ResolvedBinding(new RangeValidator(64480, 64481), EntryFlags.Mapped, new int[]{1733}),
			new ResolvedBinding(new RangeValidator(64482, 64483), EntryFlags.Mapped, new int[]{1737}),
			new ResolvedBinding(new RangeValidator(64484, 64487), EntryFlags.Mapped, new int[]{1744}),
			new ResolvedBinding(new RangeValidator(64488, 64489), EntryFlags.Mapped, new int[]{1609}),
			new ResolvedBinding(new RangeValidator(64490, 64491), EntryFlags.Mapped, new int[]{1574, 1575}),
			new ResolvedBinding(new RangeValidator(64492, 64493), EntryFlags.Mapped, new int[]{1574, 1749}),
			new ResolvedBinding(new RangeValidator(64494, 64495), EntryFlags.Mapped, new int[]{1574, 1608}),
			new ResolvedBinding(new RangeValidator(64496, 64497), EntryFlags.Mapped, new int[]{1574, 1735}),
			new ResolvedBinding(new RangeValidator(64498, 64499), EntryFlags.Mapped, new int[]{1574, 1734}),
			new ResolvedBinding(new RangeValidator(64500, 64501), EntryFlags.Mapped, new int[]{1574, 1736}),
			new ResolvedBinding(new RangeValidator(64502, 64504), EntryFlags.Mapped, new int[]{1574, 1744}),
			new ResolvedBinding(new RangeValidator(64505, 64507), EntryFlags.Mapped, new int[]{1574, 1609}),
			new ResolvedBinding(new RangeValidator(64508, 64511), EntryFlags.Mapped, new int[]{1740}),
			new ResolvedBinding(new IndexComparer(64512), EntryFlags.Mapped, new int[]{1574, 1580}),
			new ResolvedBinding(new IndexComparer(64513), EntryFlags.Mapped, new int[]{1574, 1581}),
			new ResolvedBinding(new IndexComparer(64514), EntryFlags.Mapped, new int[]{1574, 1605}),
			new ResolvedBinding(new IndexComparer(64515), EntryFlags.Mapped, new int[]{1574, 1609}),
			new ResolvedBinding(new IndexComparer(64516), EntryFlags.Mapped, new int[]{1574, 1610}),
			new ResolvedBinding(new IndexComparer(64517), EntryFlags.Mapped, new int[]{1576, 1580}),
			new ResolvedBinding(new IndexComparer(64518), EntryFlags.Mapped, new int[]{1576, 1581}),
			new ResolvedBinding(new IndexComparer(64519), EntryFlags.Mapped, new int[]{1576, 1582}),
			new ResolvedBinding(new IndexComparer(64520), EntryFlags.Mapped, new int[]{1576, 1605}),
			new ResolvedBinding(new IndexComparer(64521), EntryFlags.Mapped, new int[]{1576, 1609}),
			new ResolvedBinding(new IndexComparer(64522), EntryFlags.Mapped, new int[]{1576, 1610}),
			new ResolvedBinding(new IndexComparer(64523), EntryFlags.Mapped, new int[]{1578, 1580}),
			new ResolvedBinding(new IndexComparer(64524), EntryFlags.Mapped, new int[]{1578, 1581}),
			new ResolvedBinding(new IndexComparer(64525), EntryFlags.Mapped, new int[]{1578, 1582}),
			new ResolvedBinding(new IndexComparer(64526), EntryFlags.Mapped, new int[]{1578, 1605}),
			new ResolvedBinding(new IndexComparer(64527), EntryFlags.Mapped, new int[]{1578, 1609}),
			new ResolvedBinding(new IndexComparer(64528), EntryFlags.Mapped, new int[]{1578, 1610}),
			new ResolvedBinding(new IndexComparer(64529), EntryFlags.Mapped, new int[]{1579, 1580}),
			new ResolvedBinding(new IndexComparer(64530), EntryFlags.Mapped, new int[]{1579, 1605}),
			new ResolvedBinding(new IndexComparer(64531), EntryFlags.Mapped, new int[]{1579, 1609}),
			new ResolvedBinding(new IndexComparer(64532), EntryFlags.Mapped, new int[]{1579, 1610}),
			new ResolvedBinding(new IndexComparer(64533), EntryFlags.Mapped, new int[]{1580, 1581}),
			new ResolvedBinding(new IndexComparer(64534), EntryFlags.Mapped, new int[]{1580, 1605}),
			new ResolvedBinding(new IndexComparer(64535), EntryFlags.Mapped, new int[]{1581, 1580}),
			new ResolvedBinding(new IndexComparer(64536), EntryFlags.Mapped, new int[]{1581, 1605}),
			new ResolvedBinding(new IndexComparer(64537), EntryFlags.Mapped, new int[]{1582, 1580}),
			new ResolvedBinding(new IndexComparer(64538), EntryFlags.Mapped, new int[]{1582, 1581}),
			new ResolvedBinding(new IndexComparer(64539), EntryFlags.Mapped, new int[]{1582, 1605}),
			new ResolvedBinding(new IndexComparer(64540), EntryFlags.Mapped, new int[]{1587, 1580}),
			new ResolvedBinding(new IndexComparer(64541), EntryFlags.Mapped, new int[]{1587, 1581}),
			new ResolvedBinding(new IndexComparer(64542), EntryFlags.Mapped, new int[]{1587, 1582}),
			new ResolvedBinding(new IndexComparer(64543), EntryFlags.Mapped, new int[]{1587, 1605}),
			new ResolvedBinding(new IndexComparer(64544), EntryFlags.Mapped, new int[]{1589, 1581}),
			new ResolvedBinding(new IndexComparer(64545), EntryFlags.Mapped, new int[]{1589, 1605}),
			new ResolvedBinding(new IndexComparer(64546), EntryFlags.Mapped, new int[]{1590, 1580}),
			new ResolvedBinding(new IndexComparer(64547), EntryFlags.Mapped, new int[]{1590, 1581}),
			new ResolvedBinding(new IndexComparer(64548), EntryFlags.Mapped, new int[]{1590, 1582}),
			new ResolvedBinding(new IndexComparer(64549), EntryFlags.Mapped, new int[]{1590, 1605}),
			new ResolvedBinding(new IndexComparer(64550), EntryFlags.Mapped, new int[]{1591, 1581}),
			new ResolvedBinding(new IndexComparer(64551), EntryFlags.Mapped, new int[]{1591, 1605}),
			new ResolvedBinding(new IndexComparer(64552), EntryFlags.Mapped, new int[]{1592, 1605}),
			new ResolvedBinding(new IndexComparer(64553), EntryFlags.Mapped, new int[]{1593, 1580}),
			new ResolvedBinding(new IndexComparer(64554), EntryFlags.Mapped, new int[]{1593, 1605}),
			new ResolvedBinding(new IndexComparer(64555), EntryFlags.Mapped, new int[]{1594, 1580}),
			new ResolvedBinding(new IndexComparer(64556), EntryFlags.Mapped, new int[]{1594, 1605}),
			new ResolvedBinding(new IndexComparer(64557), EntryFlags.Mapped, new int[]{1601, 1580}),
			new ResolvedBinding(new IndexComparer(64558), EntryFlags.Mapped, new int[]{1601, 1581}),
			new ResolvedBinding(new IndexComparer(64559), EntryFlags.Mapped, new int[]{1601, 1582}),
			new ResolvedBinding(new IndexComparer(64560), EntryFlags.Mapped, new int[]{1601, 1605}),
			new ResolvedBinding(new IndexComparer(64561), EntryFlags.Mapped, new int[]{1601, 1609}),
			new ResolvedBinding(new IndexComparer(64562), EntryFlags.Mapped, new int[]{1601, 1610}),
			new ResolvedBinding(new IndexComparer(64563), EntryFlags.Mapped, new int[]{1602, 1581}),
			new ResolvedBinding(new IndexComparer(64564), EntryFlags.Mapped, new int[]{1602, 1605}),
			new ResolvedBinding(new IndexComparer(64565), EntryFlags.Mapped, new int[]{1602, 1609}),
			new ResolvedBinding(new IndexComparer(64566), EntryFlags.Mapped, new int[]{1602, 1610}),
			new ResolvedBinding(new IndexComparer(64567), EntryFlags.Mapped, new int[]{1603, 1575}),
			new ResolvedBinding(new IndexComparer(64568), EntryFlags.Mapped, new int[]{1603, 1580}),
			new ResolvedBinding(new IndexComparer(64569), EntryFlags.Mapped, new int[]{1603, 1581}),
			new ResolvedBinding(new IndexComparer(64570), EntryFlags.Mapped, new int[]{1603, 1582}),
			new ResolvedBinding(new IndexComparer(64571), EntryFlags.Mapped, new int[]{1603, 1604}),
			new ResolvedBinding(new IndexComparer(64572), EntryFlags.Mapped, new int[]{1603, 1605}),
			new ResolvedBinding(new IndexComparer(64573), EntryFlags.Mapped, new int[]{1603, 1609}),
			new ResolvedBinding(new IndexComparer(64574), EntryFlags.Mapped, new int[]{1603, 1610})
		};
		// Hands back the array itself, not a copy. A caller that writes into it, or into an
		// entry's int array, changes only the result of this call, because the next call builds
		// fresh arrays.
		return ranges;
	}
}
