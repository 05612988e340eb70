/// <summary>
/// Groups comparer helpers. IntListComparer treats two integer lists as equal when they have the
/// same count and the same values in the same order.
/// </summary>
internal sealed class ListComparers : ComparerBase, IHashProvider, IComparerSource {
    public sealed class IntListComparer : System.Collections.Generic.IEqualityComparer<System.Collections.Generic.List<int>> {
        public bool Equals(System.Collections.Generic.List<int> first, System.Collections.Generic.List<int> second) {
            // Calling Count on a null list throws NullReferenceException, so neither argument may
            // be null.
            if (first.Count != second.Count) {
                return false;
            }
            for (int i = 0; i < first.Count; i++) {
                if (first[i] != second[i]) {
                    return false;
                }
                continue;
            }
            return true;
        }
        public int GetHashCode(System.Collections.Generic.List<int> list) {
            int hash = 17;
            int i = 0;
            while (i < list.Count) {
                // Example: [1, 2] hashes as 17 * 23 + 1 = 392, then 392 * 23 + 2 = 9018. Long
                // lists can overflow, which wraps in C#'s default unchecked context.
                hash = hash * 23 + list[i];
                i++;
            }
            return hash;
        }
    }
}
