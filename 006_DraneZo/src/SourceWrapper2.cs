/// <summary>
/// A `Pair6` built with 1 and 3 that also keeps the given `aatf`, which `GetSource` returns.
/// </summary>
internal sealed class SourceWrapper2 : Pair6
{
    private aatf source;

    public SourceWrapper2(aatf driver)
		: base(1, 3)
    {
        source = driver;
    }

    public aatf GetSource()
    {
        return source;
    }
}
