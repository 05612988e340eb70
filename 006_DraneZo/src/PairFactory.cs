/// <summary>
/// Wraps values in a Pair4; the one-argument form pairs the value with 0 as its second element.
/// </summary>
internal static class PairFactory {
    public static Pair4<T1, int> CreatePair<T1>(T1 first) {
        Pair4<T1, int> pair = new Pair4<T1, int>(first, 0);
        return pair;
    }
    public static Pair4<T1, T2> CreatePair<T1, T2>(T1 first, T2 second) {
        Pair4<T1, T2> pair = new Pair4<T1, T2>(first, second);
        return pair;
    }
}
