internal sealed class Options
{
    public string Name = string.Empty;

    public string Description = string.Empty;

    public string Tag = string.Empty;

    public FontStyle2 Style;

    /// <summary>
    /// These defaults are static and writable, so a change affects every later reader.
    /// </summary>
    public static float DefaultWidth = 500f;

    public static float DefaultHeight = 500f;

    public Options()
    {
    }
}
