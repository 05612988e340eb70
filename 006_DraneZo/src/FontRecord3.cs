/// <summary>
/// Holds a layout position, font bounds and raw bytes for one font command result; after
/// construction, only the layout can be reassigned. GetScaledBounds builds new bounds from the
/// layout's two fields and two values of the stored bounds, and Accept passes this record to the
/// visitor.
/// </summary>
internal sealed class FontRecord3 : CommandResult
{
    private PointCoord layout;
    private readonly FontBounds bounds;
    private readonly byte[] rawData;

    public FontRecord3(PointCoord layout, FontBounds bounds, byte[] rawData)
    {
        this.layout = layout;
        this.bounds = bounds;
        this.rawData = rawData;
    }

    public PointCoord GetLayout()
    {
        return (layout);
    }

    public void SetLayout(PointCoord value)
    {
        layout = value;
    }

    public FontBounds GetBounds()
    {
        return (bounds);
    }

    public FontBounds GetScaledBounds()
    {
        FontBounds scaled = new FontBounds(layout.ggjk, layout.ggjl, bounds.ctcs(), bounds.ctcr());
        return scaled;
    }

    public byte[] GetRawData()
    {
        return (rawData);
    }

	public override void Accept(IFontVisitor visitor)
	{
		visitor.__n23b308215a8c2ac6b4aed4e9(this);
	}
}
