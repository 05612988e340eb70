using System.Collections.Generic;

/// <summary>
/// Platform ID to encoding name conversion.
/// </summary>
internal sealed class CodeDescriptions : EnumValueInterpreter<int>
{
    /// <summary>
    /// Platform ID to encoding name conversion.
    /// </summary>
    private static readonly Dictionary<int, string> EncodingNames = new Dictionary<int, string>()
                                                              {
                                                                  { 0, "UTF-16BE" },
                                                                  { 1, "US-ASCII" },
                                                                  { 2, "iso-8859-1" },
                                                                  { 3, "UNICODE-1-1" },
                                                                  { 4, "iso-10646-ucs-4" },
                                                                  { 9, "UTF-16" },
                                                                  { 10, "UTF-16" },
                                                                  { 11, "UTF-16" },
                                                                  { 12, "UTF-16" },
                                                                  { 13, "Shift_JIS" },
                                                                  { 14, "Big5" },
                                                                  { 15, "EUC-CN" },
                                                                  { 16, "EUC-KR" },
                                                                  { 17, "Johab" },
                                                                  { 18, "EUC-TW" },
                                                                  { 19, "ISO-2022-JP" },
                                                                  { 20, "ISO-2022-CN" },
                                                                  { 21, "ISO-2022-KR" },
                                                                  { 22, "ISO-2022-CN-EXT" },
                                                                  { 23, "Big5-HKSCS" },
                                                                  { 24, "EUC-JP" },
                                                                  { 255, "UTF-8" }
                                                              };
}
