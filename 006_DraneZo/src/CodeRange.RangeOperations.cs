internal sealed partial class CodeRange : System.IComparable<CodeRange> {
	/// <summary>
	/// Start and End are both inclusive: Length adds one and Contains accepts either bound, so the
	/// range (5, 7) has length 3 and contains 5, 6 and 7.
	/// </summary>
	public readonly int Start;
	public readonly int End;

	public CodeRange(int start, int end) {
		this.Start = start;
		this.End = end;
	}

	internal int Length() {
		return End - Start + 1;
	}

	public bool Contains(int codePoint) {
		if (Start <= codePoint) {
			return codePoint <= End;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Orders by Start alone, so two ranges with the same Start compare equal whatever their End;
	/// Merge relies on this ordering.
	/// </summary>
	public int CompareTo(CodeRange other) {
		return Start - other.Start;
	}

	/// <summary>
	/// Sorts by Start, then folds each range into the running one when it overlaps or touches it,
	/// and replaces the caller's list with the result. Lists with zero or one entry come back
	/// untouched and unsorted. Example: [1,3], [4,6], [9,9] gives [1,6] because 3 &gt;= 4 - 1, then
	/// 6 &gt;= 8 fails, so [1,6] is stored and [9,9] is added last.
	/// </summary>
	public static void Merge(ref GrowableList<CodeRange> ranges) {
		if(ranges.Count <= 1) {
			return;
		}
		ranges.Sort(null);
		GrowableList<CodeRange> merged = new GrowableList<CodeRange>(ranges.Count);
		CodeRange current = ranges[0];
		for(int i = 1; i < ranges.Count; i++) {
			// After sorting, a range that ends at or before current.End lies wholly inside
			// current, so it is dropped.
			if(ranges[i].End > current.End) {
				// The minus one joins touching ranges as well as overlapping ones, so [1,3] and
				// [4,6] merge.
				if (current.End >= ranges[i].Start - 1) {
					current = new CodeRange(current.Start, ranges[i].End);
				} else {
					merged.Add(current);
					current = ranges[i];
				}
			}
		}
		merged.Add(current);
		ranges = merged;
	}

	/// <summary>
	/// Returns the gaps of [min, max] left by the ranges, which must be sorted, disjoint and
	/// non-touching, as Merge leaves them. Example: [3,5], [8,9] with min 0 and max 12 give [0,2],
	/// [6,7], [10,12]. An empty input yields the whole [min, max].
	/// </summary>
	public static GrowableList<CodeRange> Complement(ArraySlice<CodeRange> ranges, int min, int max) {
		if (ranges.Length() == 0) {
			return new GrowableList<CodeRange>(new CodeRange [] { new CodeRange(min, max) });
		}
		GrowableList<CodeRange> gaps = new GrowableList<CodeRange>();
		if (ranges[0].Start > min) {
			gaps.Add(new CodeRange(min, ranges[0].Start - 1));
		}
		for (int i = 1; i < ranges.Length(); i++) {
			gaps.Add(new CodeRange(ranges[i - 1].End + 1, ranges[i].Start - 1));
		}
		if (ranges[ranges.Length() - 1].End < max) {
			gaps.Add(new CodeRange(ranges[ranges.Length() - 1].End + 1, max));
		}
		return gaps;
	}

	/// <summary>
	/// Each packedStarts entry holds a range start shifted left by 8 with an index into lengths in
	/// the low byte, and the array must be sorted. Searching for codePoint &lt;&lt; 8 hits only a
	/// range starting at codePoint whose index is 0. On a miss, the entry at the insertion point
	/// can still start at codePoint, and the one before it starts earlier. Example: entry 0x4102
	/// with lengths[2] = 5 covers 0x41..0x46, so 0x44 (key 0x4400) is found through the preceding
	/// entry.
	/// </summary>
	internal static bool ContainsCodePoint(int codePoint, int[] packedStarts, int[] lengths) {
		int key = codePoint << 8;
		int index = System.Array.BinarySearch(packedStarts, key);
		if (index < 0) {
			int insertAt = ~index;
			index = insertAt;
			// The second test decrements index to check the entry before the insertion point.
			if (insertAt < packedStarts.Length && FromPacked(packedStarts[index], lengths).Contains(codePoint) || index > 0 && FromPacked(packedStarts[index -= 1], lengths).Contains(codePoint)) {
				return true;
			}
			return false;
		}
		return true;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	private static CodeRange FromPacked(int packed, int[] lengths) {
		int start = (packed >> 8);
		return new CodeRange(start, start + lengths[packed & 255]);
	}

	internal sealed class CategoryRanges {
		private readonly CodeRange[][] cache;
		/// <summary>
		/// Keys 30 to 37 lie past the UnicodeCategory values 0 to 29, so each combined mask gets
		/// its own cache slot. The value has bit n set for category n; for example, 0x7 selects
		/// categories 0, 1 and 2.
		/// </summary>
		internal static readonly System.Collections.Generic.KeyValuePair<int, int> CategoryBits30 = new System.Collections.Generic.KeyValuePair<int, int>(30, 0x1F);
		internal static readonly System.Collections.Generic.KeyValuePair<int, int> CategoryBits31 = new System.Collections.Generic.KeyValuePair<int, int>(31, 0x7);
		internal static readonly System.Collections.Generic.KeyValuePair<int, int> CategoryBits32 = new System.Collections.Generic.KeyValuePair<int, int>(32, 0xE0);
		internal static readonly System.Collections.Generic.KeyValuePair<int, int> CategoryBits33 = new System.Collections.Generic.KeyValuePair<int, int>(33, 0x700);
		internal static readonly System.Collections.Generic.KeyValuePair<int, int> CategoryBits34 = new System.Collections.Generic.KeyValuePair<int, int>(34, 0x1FC0000);
		internal static readonly System.Collections.Generic.KeyValuePair<int, int> CategoryBits35 = new System.Collections.Generic.KeyValuePair<int, int>(35, 0x1E000000);
		internal static readonly System.Collections.Generic.KeyValuePair<int, int> CategoryBits36 = new System.Collections.Generic.KeyValuePair<int, int>(36, 0x3800);
		internal static readonly System.Collections.Generic.KeyValuePair<int, int> CategoryBits37 = new System.Collections.Generic.KeyValuePair<int, int>(37, 0x2003C000);

		/// <summary>
		/// A single category uses its own number as the cache slot and one bit as the mask;
		/// category 9 gives the mask 0x200.
		/// </summary>
		internal CodeRange[] GetRanges(System.Globalization.UnicodeCategory category) {
			return GetRangesForMask(new System.Collections.Generic.KeyValuePair<int, int>((int) category, 1 << (int) category));
		}

		/// <summary>
		/// On a cache miss this scans every code point from 0 to 0x10FFFF with the mask predicate.
		/// </summary>
		internal CodeRange[] GetRangesForMask(System.Collections.Generic.KeyValuePair<int, int> mask) {
			CategoryPredicate predicate = new CategoryPredicate();
			predicate.Entry = mask;
			CodeRange[] ranges = cache[predicate.Entry.Key];
			if (ranges == null) {
				GrowableList<CodeRange> found = new GrowableList<CodeRange>();
				CodeRange.CollectRanges(found, predicate.Matches, 0, 0x10FFFF);
				int count;
				found.TakeBuffer(out ranges, out count);
				// TakeBuffer returns the backing array, which can be longer than count, so it is
				// trimmed to the ranges actually found.
				System.Array.Resize(ref ranges, count);
			}
			return ranges;
		}

		internal sealed class CategoryPredicate {
			public System.Collections.Generic.KeyValuePair<int, int> Entry;

			internal bool Matches(int codePoint) {
				// True when the bit for the code point's category is set in the mask.
				return (Entry.Value & (1 << (int) TextExtensions2.GetCharCategory(codePoint))) != 0;
			}
		}
	}
}
