/// <summary>
/// String helpers for measuring and encoding text, supplying a GUID when text is blank, forcing
/// file extensions and replacing characters. The two extension helpers rely on StripExtension,
/// which cuts a name at its last dot.
/// </summary>
internal static class StringExtensions3 {
    internal static double GetUnicodeByteSize(this string text) {
        return GetByteSize(text, System.Text.Encoding.Unicode);
    }
    /// <summary>
    /// Null arguments throw, and empty text returns 0 without touching the encoding. Otherwise the
    /// encoding's byte count goes to CommonHelpers.BytesToMegabytes; with Encoding.Unicode, which
    /// is UTF-16, "abc" counts as 6 bytes.
    /// </summary>
    internal static double GetByteSize(this string text, System.Text.Encoding encoding) {
        if (encoding == null) {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1581079659));
        }
        if (text == null) {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1581079676));
        }
        if (string.IsNullOrEmpty(text)) {
            return 0d;
        }
        return CommonHelpers.BytesToMegabytes(encoding.GetByteCount(text));
    }
    internal static byte[] ToUtf8Bytes(this string text) {
        return ToBytes(text, System.Text.Encoding.UTF8);
    }
    internal static byte[] ToBytes(this string text, System.Text.Encoding encoding) {
        if (encoding == null) {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1581079665));
        }
        if (text == null) {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1581079562));
        }
        return encoding.GetBytes(text);
    }
    /// <summary>
    /// Null, empty or whitespace-only text becomes a fresh GUID in its default 36-character
    /// hyphenated form.
    /// </summary>
    internal static string OrNewId(this string text) {
        if (string.IsNullOrWhiteSpace(text)) {
            return System.Guid.NewGuid().ToString();
        }
        return text;
    }
    /// <summary>
    /// String concatenation treats a null text or suffix as empty, so this never returns null.
    /// </summary>
    internal static string AppendText(this string text, string suffix) {
        return text + suffix;
    }
    internal static string EnsureDocExtension(this string fileName) {
        // The comparison ignores case, so a name that already ends in the extension in any casing
        // is kept as it is. Otherwise any last extension is stripped and this one is appended.
        if (fileName.EndsWith(StringDecoder2.GetString(1580285691), System.StringComparison.OrdinalIgnoreCase)) {
            return fileName;
        }
        return StripExtension(fileName) + StringDecoder2.GetString(1580285691);
    }
    internal static string EnsureTextExtension(this string fileName) {
        if (fileName.EndsWith(StringDecoder2.GetString(1580280408), System.StringComparison.OrdinalIgnoreCase)) {
            return fileName;
        }
        return StripExtension(fileName) + StringDecoder2.GetString(1580280408);
    }
    internal static string StripExtension(this string fileName) {
        if (string.IsNullOrEmpty(fileName)) {
            return fileName;
        }
        int dotIndex = fileName.LastIndexOf('.');
        // Requiring dotIndex to be above zero keeps a name like ".profile" whole, while
        // "report.final.txt" becomes "report.final".
        if (dotIndex > 0) {
            return fileName.Substring(0, dotIndex);
        }
        return fileName;
    }
    public static string RemoveSeparators(this string text) {
        if (string.IsNullOrEmpty(text)) {
            return text;
        }
        System.Text.StringBuilder builder = new System.Text.StringBuilder(text);
        // The replacements run one after another on the builder, so removing one substring can
        // join text that a later replacement then matches.
        return builder.Replace(StringDecoder2.GetString(1580694430), string.Empty).Replace(StringDecoder2.GetString(1580706482), string.Empty).Replace(StringDecoder2.GetString(1580706464), string.Empty).ToString();
    }
    internal static string SanitizeChars(this string text) {
        if (string.IsNullOrEmpty(text)) {
            return text;
        }
        System.Text.StringBuilder builder = new System.Text.StringBuilder(text.Length);
        // Works per UTF-16 code unit and puts a space in place of each rejected char, so the
        // result always has the same length as the input.
        for (int i = 0; i < text.Length; i++) {
            char ch = text[i];
            if (PdfUtility.IsXmlChar(ch)) {
                builder.Append(ch);
            } else {
                builder.Append(' ');
            }
        }
        return builder.ToString();
    }
}
