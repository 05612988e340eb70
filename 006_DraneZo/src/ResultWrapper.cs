/// <summary>
/// Name entry built with fixed base arguments 1 and 19 that carries an InnerResult.
/// </summary>
internal sealed class ResultWrapper : NameBase3
{
    private InnerResult inner;
    public ResultWrapper(InnerResult labels) : base(1, 19) { inner = labels; }

    public InnerResult GetInner()
    {
        return inner;
    }
}
