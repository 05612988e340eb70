internal sealed partial class ScaledStyle
{
    /// <summary>
    /// Pairs an rrs style with a float scale, and neither value can change after construction.
    /// </summary>
    private readonly rrs style;
    private readonly float scale;

    internal ScaledStyle(rrs a, float b)
    {
        style = a;
        scale = b;
    }

    internal rrs GetStyle()
    {
        return this.style;
    }

    internal float GetScale()
    {
        return this.scale;
    }
}
