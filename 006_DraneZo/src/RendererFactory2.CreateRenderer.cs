internal sealed partial class RendererFactory2 : AccessorBase
{
    /// <summary>
    /// Factory entry point that just calls the constructor with both arguments.
    /// </summary>
    internal static RendererFactory2 Create(Device2 device, ByteBuffer buffer)
    {
        return new RendererFactory2(device, buffer);
    }

    /// <summary>
    /// Ignores the cursor and returns a new ElementBase6 on each call, built from the base
    /// accessors.
    /// </summary>
    protected override ElementResult CreateRenderer(ElementCursor cursor)
    {
        return new ElementBase6(GetDevice(), GetBuffer());
    }
}
