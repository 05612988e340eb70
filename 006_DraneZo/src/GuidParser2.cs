/// <summary>
/// Builds a Guid only after the whole text matches a regular expression made from a decoded
/// pattern; null, empty or non-matching input returns false with Guid.Empty.
/// </summary>
internal static class GuidParser2 {
    public static bool TryParseGuid(string text, out System.Guid result) {
        result = System.Guid.Empty;
        if (string.IsNullOrEmpty(text)) {
            return false;
        }
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(StringDecoder2.GetString(1579552227));
        if (regex.Match(text).Success) {
            result = new System.Guid(text);
            return true;
        }
        return false;
    }
}
