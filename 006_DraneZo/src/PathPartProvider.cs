/// <summary>
/// Reads a value from a canvas's surface: ReadValue returns the surface's current value and
/// ReadBaseValue returns its base value.
/// </summary>
internal sealed class PathPartProvider : ObjectValueParser {
    
    internal override string GetTypeName()
    {
        return StringDecoder2.GetString(1580378945);
    }
    
    internal override Quantity2 ReadValue(Canvas canvas)
    {
        return canvas.GetSurface().GetCurrentValue();
    }
    
    internal override Quantity2 ReadBaseValue(Canvas canvas)
    {
        return canvas.GetSurface().GetBaseValue();
    }
}
