internal abstract class NamedResolver : TypedValueReader
{
    public abstract Registry2<CssValue3> GetValueRegistry();

    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
    {
        if (measurement.GetInt16() != 35) {
            return base.ComputeValue(measurement, engine);
        }
        CssValue3 value = GetValueRegistry().fauk(measurement.GetLabel());
        if (value == null) {
            throw PropertyHandlerBase.CreateIdent(measurement.GetLabel());
        }
        return value;
    }
}
