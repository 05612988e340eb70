/// <summary>
/// Static lookup tables keyed by MarkerKind. Every accessor reads slot (int)kind + 1, so kind -1
/// reads index 0 and kind n reads index n + 1.
/// </summary>
internal sealed class TokenTables {
    private static int[] arities;
    private static int[] flags;
    private static string[] names;
    private static int[] kinds;
    private static int[] counts;
    public static int GetArity(MarkerKind kind) {return arities[((int)kind + 1)];}
    public static int GetFlags(MarkerKind kind) {return flags[((int)kind + 1)];}
    public static string GetName(MarkerKind kind) {return names[((int)kind + 1)];}
    public static int GetKind(MarkerKind kind) {return kinds[((int)kind + 1)];}
    public static int GetCount(MarkerKind kind) {return counts[((int)kind + 1)];}
}
