/// <summary>
/// Pairs an ExportMode with a TrueType FontFile2 over the given source; GetFont returns that mode.
/// </summary>
internal sealed class FontRequest : FontFile2
{
    private ExportMode mode;

    public
    FontRequest (ExportMode mode, StreamSource2 source) : base(FontFormat.TrueType, source)
    {
        this.mode = mode;
    }

    public ExportMode
    GetFont()
    {
        return mode;
    }
}
