/// <summary>
/// Maps the private-use character U+F0A7 to '.' and back. NormalizeBullets replaces it in place
/// inside a StringBuilder. GetForwardMap and GetReverseMap build one-entry dictionaries on first
/// call, keep them in static fields, and return the same instances afterward.
/// </summary>
internal sealed class SymbolMapper {
    private static System.Collections.Generic.Dictionary<char, char> forwardMap;
    private static System.Collections.Generic.Dictionary<char, char> reverseMap;
    internal static void NormalizeBullets(System.Text.StringBuilder a) {
        for (int b = 0; b < a.Length; b++) {
            if (a[b] == '\uF0A7') {
                a[b] = '.';
            }
        }
    }
    internal static System.Collections.Generic.Dictionary<char, char> GetForwardMap() {
        if (forwardMap == null) {
            forwardMap = new System.Collections.Generic.Dictionary<char, char>();
            forwardMap.Add('\uF0A7', '.');
        }
        return forwardMap;
    }
    internal static System.Collections.Generic.Dictionary<char, char> GetReverseMap() {
        if (reverseMap == null) {
            reverseMap = new System.Collections.Generic.Dictionary<char, char>();
            reverseMap.Add('.', '\uF0A7');
        }
        return reverseMap;
    }
}
