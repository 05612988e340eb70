/// <summary>
/// Returns the primary source's value if it is a ResultValue with faej set, or if ValueChecker.aqny
/// accepts it. Otherwise it queries the fallback and returns that, so the fallback is evaluated
/// only when the primary is rejected. Both sources are built from config in the constructor.
/// </summary>
internal sealed class FallbackSelector : ValueSource2
{
    private readonly ValueSource2 primary;
    private readonly ValueSource2 fallback;
    public FallbackSelector(SourceConfig config) : base(config)
    {
        primary = ValueSource2.fbcp(config.clmb());
        fallback = ValueSource2.fbcp(config.clmd());
    }

    protected override object SelectValue(QueryContext context)
    {
        ArrayDimension value = primary.__n85d06b0286da354e233fcb2b(context);
        ResultValue result = value as ResultValue;
        if (result != null && result.faej)
        {
            return result;
        }
        if (ValueChecker.aqny(value))
        {
            return value;
        }
        return fallback.__n85d06b0286da354e233fcb2b(context);
    }
}
