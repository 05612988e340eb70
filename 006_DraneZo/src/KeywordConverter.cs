/// <summary>
/// Converts ContextInfo values to keyword strings and back. One parser matches exactly and the
/// other lowercases its input first. ToKeyword returns null for Unspecified, while both parsers
/// accept their own separate string for Unspecified. Converting Unspecified to a keyword therefore
/// gives nothing that parses back.
/// </summary>
internal static class KeywordConverter {
    public static string ToKeyword(ContextInfo value) {
        switch (value) {
        case ContextInfo.Default:
            return StringDecoder2.GetString(1580708682);
        case ContextInfo.Primary:
            return StringDecoder2.GetString(1580719241);
        case ContextInfo.Secondary:
            return StringDecoder2.GetString(1580719262);
        case ContextInfo.Unspecified:
            return null;
        default:
            // Any value outside the four named members throws, for example an out-of-range integer
            // cast to ContextInfo.
            throw new System.ArgumentException(StringDecoder2.GetString(1580446610));
        }
    }
    public static bool TryParseKeyword(string text, out ContextInfo result) {
        if (text == StringDecoder2.GetString(1580708682)) {
            result = ContextInfo.Default;
            return true;
        }
        if (text == StringDecoder2.GetString(1580719241)) {
            result = ContextInfo.Primary;
            return true;
        }
        if (text == StringDecoder2.GetString(1580719262)) {
            result = ContextInfo.Secondary;
            return true;
        }
        if (text == StringDecoder2.GetString(1580666726)) {
            result = ContextInfo.Unspecified;
            return true;
        }
        // On failure the out value is still Default, so callers must test the return value and not
        // the result.
        result = ContextInfo.Default;
        return false;
    }
    public static bool TryParseKeywordIgnoreCase(string text, out ContextInfo result) {
        // ToLower uses the current culture, and a null text throws here instead of returning
        // false.
        string lower = text.ToLower();
        if (lower == StringDecoder2.GetString(1580708682)) {
            result = ContextInfo.Default;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580296975)) {
            result = ContextInfo.Primary;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580719262)) {
            result = ContextInfo.Secondary;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580666726)) {
            result = ContextInfo.Unspecified;
            return true;
        }
        result = ContextInfo.Default;
        return false;
    }
}
