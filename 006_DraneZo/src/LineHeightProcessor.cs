/// <summary>
/// Element that reads a LineInfo and the line-height value from a ChainedScope when
/// __n19edaee0f04be08430b5e527 runs. It forwards only one attribute name to bpcn.
/// </summary>
internal sealed class LineHeightProcessor : ElementBase4, IRenderTarget
{

    public FrameResult GetLineHeight() => lineHeight;

    internal override void ApplyAttribute(IRange range, string name, string value)
    {
        if (StringTable5.Lookup(-844714396).Equals(name))
        {
            bpcn(range, name, value);
        }
    }

    public override string AttributeName() => StringTable5.Lookup(-844679036);

    public override int TypeCode() => 34;

    public LineInfo Canvas() => canvas;

    public override void __n19edaee0f04be08430b5e527(ChainedScope scope)
    {
        // The base runs first; canvas and lineHeight stay null until this method has been called.
        base.__n19edaee0f04be08430b5e527(scope);
        canvas = LineInfo.ekxa(scope);
        lineHeight = scope.Lookup(PropertyId.PR_LINE_HEIGHT).__n656b461799f83e89c8a90cbd();
    }

	private LineInfo canvas;
	private FrameResult lineHeight;
}
