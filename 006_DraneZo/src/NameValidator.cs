/// <summary>
/// Checks a key against a fixed set of eleven decoded strings, and NormalizeKey maps any key
/// outside that set to the first of them.
/// </summary>
internal static class NameValidator {
    public static bool IsValidKey(string key) {
        return key == StringDecoder2.DecodeString(1581168505)
            || key == StringDecoder2.DecodeString(1580673972)
            || key == StringDecoder2.DecodeString(1580925961)
            || key == StringDecoder2.DecodeString(1580727752)
            || key == StringDecoder2.DecodeString(1580925976)
            || key == StringDecoder2.DecodeString(1580925993)
            || key == StringDecoder2.DecodeString(1580926009)
            || key == StringDecoder2.DecodeString(1580926153)
            || key == StringDecoder2.DecodeString(1580926174)
            || key == StringDecoder2.DecodeString(1580926191)
            || key == StringDecoder2.DecodeString(1580926204);
    }

    public static string NormalizeKey(string key) {
        // The first accepted key is the default, so an unrecognized key is replaced by it rather
        // than passed through.
        string result = StringDecoder2.DecodeString(1581168505);
        if (IsValidKey(key)) {
            result = key;
        }

        return result;
    }
}
