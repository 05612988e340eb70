/// <summary>
/// Wraps a private struct holding two readonly strings, which its constructor sets once.
/// </summary>
sealed internal class PairHolder {
  private struct Pair {
    internal readonly string First, Second;
    internal Pair(string first, string second) {
      First = first;
      Second = second;
    }
  }
}
