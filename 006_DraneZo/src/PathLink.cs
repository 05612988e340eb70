/// <summary>
/// Bundles a font handler, an index, a destination and extra conversion options in public fields
/// set by the constructor.
/// </summary>
sealed internal class PathLink
{
    public FontHandler Handler;

    public int Index;

    public Destination Destination;

    public IConversionOptions Extra;

    public PathLink(FontHandler handler, int index, Destination destination, IConversionOptions extra)
    {
        this.Destination = destination;
        this.Handler = handler;
        this.Index = index;
        this.Extra = extra;
    }
}
