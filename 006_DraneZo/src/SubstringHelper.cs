/// <summary>
/// Returns the text between two indices, with the end index excluded.
/// </summary>
internal static class SubstringHelper {
    internal static string Slice(string text, int start, int end) {
        // Slice("hello", 1, 3) takes 3 - 1 = 2 characters, giving "el".
        return text.Substring(start, end - start);
    }
}
