/// <summary>
/// Holds three helpers. The first appends a char slice to a StringBuilder through its string form.
/// The second adds a dictionary entry only when the key is non-null and absent, returning whether
/// it did, so a duplicate key keeps its first value. The third gives a code point's Unicode
/// category, going through a surrogate-pair string above 65535 because a single char cannot hold
/// such a code point.
/// </summary>
internal static class TextExtensions2 {
    public static System.Text.StringBuilder AppendChars(this System.Text.StringBuilder builder, ArraySlice<char> chars) {
        return builder.Append(chars.ToString());
    }
    public static bool TryAddEntry<TKey, TValue>(this System.Collections.Generic.Dictionary<TKey, TValue> dictionary, TKey key, TValue value) {
        if (key != null && !dictionary.ContainsKey(key)) {
            dictionary.Add(key, value);
            return true;
        }
        return false;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static System.Globalization.UnicodeCategory GetCharCategory(int codePoint) {
        if (codePoint > 65535) {
            return System.Globalization.CharUnicodeInfo.GetUnicodeCategory(char.ConvertFromUtf32(codePoint), 0);
        }
        return System.Globalization.CharUnicodeInfo.GetUnicodeCategory((char)codePoint);
    }
}
