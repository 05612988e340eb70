/// <summary>
/// Wraps a private struct holding two read-only strings that are set once by its constructor.
/// </summary>
internal sealed class PairHolder {
    private struct StringPair {
        internal readonly string First;
        internal readonly string Second;
        internal StringPair(string first, string second)  {
            this.First = first;
            this.Second = second;
        }
    }
}
