/// <summary>
/// Holds two public, mutable integers; ToString renders them between text fetched from StringTable2
/// and a literal closing brace.
/// </summary>
internal sealed class IntPair {
    public int First;
    public int Second;
    public IntPair(int first, int second) {
        First = first;
        Second = second;
    }
    public int GetFirst() {
        return First;
    }
    public int GetSecond() {
        return Second;
    }
    public override string ToString() {
        // The builder is seeded with a table string, so that text comes before First.
        System.Text.StringBuilder builder = new System.Text.StringBuilder(StringTable2.GetString2(-1500705035));
        builder.Append(First);
        builder.Append(StringTable2.GetString2(-1500705056));
        builder.Append(Second);
        builder.Append('}');
        return builder.ToString();
    }
}
