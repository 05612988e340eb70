internal sealed class ClosedValueHandler : ValueParserBase
{
    public override string GetKeyName()
    {
        return "closed";
    }

    public override ValueKind2 GetValueType() => ValueKind2.Closed;

    public override bool __n9d64a99af659c8417d6daca9()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return new CssValueList(new CssValue3[] { ValueCatalog.Palette.Standard2 });
    }

    /// <summary>
    /// Collects one computed value for each step of the Floor chain, stopping at null; null input
    /// gives an empty list.
    /// </summary>
    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
    {
        var values = new CssValueList();
        for (; measurement != null; measurement = measurement.Floor())
        {
            values.AddItem(base.ComputeValue(measurement, engine));
        }

        return values;
    }
}
