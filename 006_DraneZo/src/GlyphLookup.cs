/*
 * Maps a string key to a char array. It binary-searches the sorted keys array within the slice for
 * the key's first letter, using per-letter start tables; values holds each result at the same
 * index as its key. All lookups share a one-entry static cache.
 */
using System;

internal sealed class GlyphLookup {
    private static string lastKey;
    private static char[] lastChars;
    private static readonly object cacheLock = new object();
    private static readonly string[] keys;
    private static readonly char[][] values;
    private static readonly int[] upperStarts;
    private static readonly int[] lowerStarts;

    /// <summary>
    /// Only the most recent hit is cached, in static fields guarded by a lock; a miss
    /// leaves the cache as it was. An empty key throws at key[0].
    /// </summary>
    public static bool TryGetChars(string key, out char[] chars) {
        lock (cacheLock) {
            if (key.Equals(lastKey)) {
                chars = lastChars;
                return true;
            }
        }

        char first = key[0];
        // For 'A' to 'Z' or 'a' to 'z', the slice runs from that letter's start to one before the
        // next letter's start, so each start table needs a closing entry after 'Z' or 'z'. For
        // example, starts 10 and 25 give slice 10..24. Any other first character gives start 0 and
        // end 0, so only keys[0] is searched.
        int start = GetRangeStart(first);
        int end = GetRangeEnd(first);
        // Comparison is ordinal, so the keys in each slice must be in ordinal order; because start
        // is passed as the offset, a non-negative index points straight into keys and values.
        int index = Array.BinarySearch(keys, start, end - start + 1, key, KeyComparer.Instance);
        if (index >= 0) {
            chars = values[index];
            lock (cacheLock) {
                lastChars = chars;
                lastKey = key;
            }
            return true;
        }
        chars = null;
        return false;
    }

    private static int GetRangeStart(char c) {
        if (c >= 'A' && c <= 'Z') {
            return upperStarts[c - 65];
        }
        if (c >= 'a' && c <= 'z') {
            return lowerStarts[c - 97];
        }
        return 0;
    }

    private static int GetRangeEnd(char c) {
        if (c >= 'A' && c <= 'Z') {
            return upperStarts[c - 65 + 1] - 1;
        }
        if (c >= 'a' && c <= 'z') {
            return lowerStarts[c - 97 + 1] - 1;
        }
        return 0;
    }

    private sealed class KeyComparer : System.Collections.Generic.IComparer<string> {
        public static readonly System.Collections.Generic.IComparer<string> Instance = new KeyComparer();
        public int Compare(string x, string y) {
            return string.Compare(x, y, System.StringComparison.Ordinal);
        }
    }
}
