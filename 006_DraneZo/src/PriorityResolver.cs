/*
 * Picks the winner of two property ids by a fixed rank, and throws ArgumentException for any id
 * outside the five listed.
 */
using System;

internal sealed class PriorityResolver {
	private static int GetRank(int id) {
		switch ((PropertyId)id) {
			case PropertyId.FO_CHANGE_BAR_END:
				return 0;
			case PropertyId.FO_INDEX_PAGE_NUMBER_SUFFIX:
				return 1;
			case PropertyId.PR_FONT_SIZE_ADJUST:
				return 2;
			case PropertyId.FO_MARKER:
				return 3;
			case PropertyId.PR_FONT:
				return 3;
			default:
				throw new ArgumentException(StringDecoder2.GetString(1579538352) + id.ToString());
		}
	}

	public static int HigherPriority(int first, int second) {
		int firstRank = GetRank(first);
		int secondRank = GetRank(second);
		// Ties go to first. For example, FO_MARKER and PR_FONT both rank 3, so the first argument
		// is returned.
		if (firstRank >= secondRank)
			return first;
		return second;
	}
}
