/// <summary>
/// Bare holder of seven fields with no behaviour; every field starts as null or zero.
/// </summary>
internal sealed class CellFormat {
    internal string key;
    internal string text;
    internal long size;
    internal string kind;
    internal string format;
    internal string source;
    internal string note;
    public CellFormat() {
    }
}
