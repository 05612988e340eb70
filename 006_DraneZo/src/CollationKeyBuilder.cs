/*
 * Builds a normalized key from a string in three passes. Decompose expands each char: Hangul
 * syllables become jamo, and every other char goes through a compatibility mapping. Reorder then
 * sorts each run of combining marks by combining class. Compose merges each starter with the
 * following jamo or marks where a composite exists. These are the same three steps as Unicode NFKC
 * normalization, with all character data taken from UnicodeComposition.
 */
using System.Text;

internal sealed class CollationKeyBuilder
{
	
	public static string BuildKey(string spec) {
		// Null and empty input return early, which also keeps Reorder from reading str[0] of an
		// empty buffer.
		if (null == spec || spec.Length == 0)
			return string.Empty;
		return CollationKeyBuilder.Compose(CollationKeyBuilder.Reorder(CollationKeyBuilder.Decompose(new StringBuilder(spec)))).ToString();
	}

	private static StringBuilder Decompose(StringBuilder buffer) {
		StringBuilder result = new StringBuilder();
		for (int i = 0; i < buffer.Length; i++) {
			char chr = buffer[i];
			if (UnicodeComposition.IsHangulSyllable(chr)) {
				result.Append(UnicodeComposition.DecomposeHangul(chr));
			} else {
				result.Append(UnicodeComposition.ToCompatibilityString(chr));
			}
		}
		return result;
	}

	/// <summary>
	/// Сортировка.
	/// </summary>
	private static StringBuilder Reorder(StringBuilder str) {
		int i, j;
		int x, y;
		bool noswaps = false;
		// Passes repeat until one makes no swap; x holds the combining class of the char just
		// before index j+1.
		while (!noswaps) {
			x = UnicodeComposition.GetCombiningClass(str[0]);
			noswaps = true;
			for (j = 0; j < str.Length - 1; j++) {
				y = UnicodeComposition.GetCombiningClass(str[j + 1]);
				// A mark (class not 0) whose class is below its predecessor's moves left by
				// adjacent swaps until it meets a char of equal or lower class, so starters (class
				// 0) always stop it; e.g. classes [0, 230, 220] become [0, 220, 230].
				if (y != 0 && x > y) {
					bool containerFound = false;
					for (i = j + 1; i > 0 && !containerFound; i--) {
						if (UnicodeComposition.GetCombiningClass(str[i - 1]) <= y) {
							containerFound = true;
						}
						else {
							char t = str[i];
							str[i] = str[i - 1];
							str[i - 1] = t;
							noswaps = false;
						}
					}
					// After the move, index j+1 holds the char that was at j, so its class x
					// becomes the predecessor class for the next comparison.
					y = x;
				}
				x = y;
			}
		}
		return str;
	}

	/// <summary>
	/// Слияние.
	/// </summary>
	private static StringBuilder Compose(StringBuilder str) {
		int i;
		// currentPos is the index of the last starter, the target of any composition;
		// lastNonSpaceClass is the class of the char just before i.
		int lastNonSpaceClass = 0;
		int currentPos = 0;
		for (i = 0; i < str.Length; i++) {
			int currentClass = UnicodeComposition.GetCombiningClass(str[i]);
			// A char may join the starter only when nothing blocks it: the previous char is a
			// starter or has a lower class than this one.
			if (i > 0 && (lastNonSpaceClass == 0 || lastNonSpaceClass < currentClass)) {
				char first = str[currentPos];
				char second = str[i];
				// Jamo pairs are tried first, then general pairs; -1 from either means no
				// composite exists.
				int composed = UnicodeComposition.ComposeJamo(first, second);
				if (composed == -1)
					composed = UnicodeComposition.ComposePair(first, second);
				if (composed != -1) {
					str[currentPos] = (char)composed;
					// The merged char is removed and i steps back so the next char, now at this
					// index, is examined; the predecessor class is reset to 0 when the starter
					// itself is now adjacent.
					str.Remove(i--, 1);
					if (i == currentPos)
						lastNonSpaceClass = 0;
					else
						lastNonSpaceClass = UnicodeComposition.GetCombiningClass(str[i - 1]);
					continue;
				}
			}
			// Only starters become the new composition target; marks that found no partner stay in
			// place.
			if (currentClass == 0)
				currentPos = i;
			lastNonSpaceClass = currentClass;
		}
		return str;
	}
}
