/// <summary>
/// Describes one character encoding: its names, charset, aliases, display name and code page. It
/// also gives char and byte count calculations, code units, a single-byte flag, and a fallback
/// table whose int keys each map to an inner int-to-int dictionary.
/// </summary>
internal interface IEncodingTable
{
    string GetEncodingName();
    string GetCharset();
    System.Collections.Generic.List<string> GetAliases();
    string GetDisplayName();
    maz GetCodePage();
    int GetCharCount(int count);
    int GetByteCount(int count);
    int GetMaxCharCount(int count);
    int GetMaxByteCount(int count);
    int GetMinCount(int count);
    int GetMaxCount(int count);
    int GetPreambleLength(int count);
    int GetMapping(int code, int index);
    int[] GetCodeUnits();
    bool IsSingleByte();
    System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, int>> GetFallbackTable();
}
