/// <summary>
/// Holds a font description and its runs. Style starts as Regular and runs starts as an empty list,
/// while name, size and font stay unset.
/// </summary>
internal sealed class FontWidthCacheEntry {
    internal string name;
    internal float size;
    internal System.Drawing.FontStyle style;
    internal Aspose.Cells.Font font;
    internal System.Collections.ArrayList runs;
    internal FontWidthCacheEntry() {
        style = System.Drawing.FontStyle.Regular;
        runs = new System.Collections.ArrayList();
    }
}
