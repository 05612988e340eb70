/// <summary>
/// Exposes four float coordinates of an svr element (X, Y, X1, Y1) to script as read-write
/// properties; each getter passes the value to elfy and each setter converts the incoming CssValue
/// to float.
/// </summary>
internal sealed class LineCoordinateBindings : StylePropertyGroupBase<svr>
{
    public override string ElementName
    {
        get { return ResourceStrings.yfi(990701791); }
    }

    public override string NamespaceUri
    {
        get { return ResourceStrings.yfi(990702064); }
    }

    protected override void BuildBindings(PropertyCollectionBase<svr>.PropertyRegistrar registrar)
    {
        registrar.elgc(ResourceStrings.yfi(990437358), ValueKind.ReadWrite, new PropertyGetter<svr, CssValue>(GetX), new PropertySetter<svr, CssValue>(SetX));
        registrar.elgc(ResourceStrings.yfi(990437339), ValueKind.ReadWrite, new PropertyGetter<svr, CssValue>(GetY), new PropertySetter<svr, CssValue>(SetY));
        registrar.elgc(ResourceStrings.yfi(990679284), ValueKind.ReadWrite, new PropertyGetter<svr, CssValue>(GetX1), new PropertySetter<svr, CssValue>(SetX1));
        registrar.elgc(ResourceStrings.yfi(990679293), ValueKind.ReadWrite, new PropertyGetter<svr, CssValue>(GetY1), new PropertySetter<svr, CssValue>(SetY1));
    }

    private CssValue GetX(svr line)
    {
        return elfy(line.X);
    }

    private void SetX(svr line, CssValue value)
    {
        // Convert.ChangeType rounds a double such as 2.675 to the nearest float and parses strings
        // with the current culture, so "2,5" and "2.5" read differently across locales; null
        // throws InvalidCastException and non-numeric text throws FormatException.
        line.X = (float)System.Convert.ChangeType(value.ajoz(), typeof(float));
    }

    private CssValue GetY(svr line)
    {
        return elfy(line.Y);
    }

    private void SetY(svr line, CssValue value)
    {
        // Y, X1 and Y1 use the same conversion, so each rejects null and accepts any IConvertible
        // numeric value.
        line.Y = (float)System.Convert.ChangeType(value.ajoz(), typeof(float));
    }

    private CssValue GetX1(svr line)
    {
        return elfy(line.X1);
    }

    private void SetX1(svr line, CssValue value)
    {
        line.X1 = (float)System.Convert.ChangeType(value.ajoz(), typeof(float));
    }

    private CssValue GetY1(svr line)
    {
        return elfy(line.Y1);
    }

    private void SetY1(svr line, CssValue value)
    {
        line.Y1 = (float)System.Convert.ChangeType(value.ajoz(), typeof(float));
    }
}
