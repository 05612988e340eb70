/// <summary>
/// Creates glyph runs from text
/// </summary>
internal sealed class RunFactory : IRunFactory
{
    /// <summary>
    /// Font context
    /// </summary>
    private FontContext2 font;

    /// <summary>
    /// Content mode
    /// </summary>
    private ContentMode mode;

    /// <summary>
    /// Name passed to created runs
    /// </summary>
    private string file;

    /// <summary>
    /// Object constructor
    /// </summary>
    public RunFactory(FontContext2 context, string fileName, ContentMode contentMode)
    {
        font = context;
        this.file = fileName;
        mode = contentMode;
    }

    /// <summary>
    /// Creates run of glyphs for text
    /// </summary>
    /// <param name="input">Text</param>
    /// <param name="list">Font descriptor</param>
    /// <returns>List of the glyphs</returns>
    public ItemCollection2 CreateRun(string input, FontDescriptor2 list)
    {
        System.Collections.Generic.List<GlyphInfo> points = new System.Collections.Generic.List<GlyphInfo>();

        int index = 0;
        while (index < input.Length)
        {
            GlyphInfo pointGlyph = new GlyphInfo(font.GetFont().Encoding.DecodeToGid(input[index]));
            pointGlyph.linkIndex = index;
            points.Add(pointGlyph);
            index++;
        }

        return new ItemCollection2(points, list, this.file, mode, this);
    }

    /// <summary>
    /// Checks whether a code is supported
    /// </summary>
    /// <param name="input">Code</param>
    /// <param name="result">Text</param>
    /// <param name="defaultValue">Character map table</param>
    /// <returns>Always true</returns>
    public bool IsSupported(int input, string result, CMapTable defaultValue)
    {
        return true;
    }
}
