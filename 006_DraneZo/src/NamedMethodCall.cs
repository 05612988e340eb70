/// <summary>
/// A color value built from four primitive components that also keeps a unit string and returns it
/// unchanged from GetUnit.
/// </summary>
internal class NamedMethodCall : CssColorValue
{
    private readonly string unit;
    internal NamedMethodCall(CssPrimitiveValue red, CssPrimitiveValue green, CssPrimitiveValue blue, CssPrimitiveValue alpha, string unit) :
        base(red, green, blue, alpha)
    {
        this.unit = unit;
    }
    public override string GetUnit()
    {
        return unit;
    }
}
