/// <summary>
/// Stores an operator name and target element; both overrides do nothing, so running it has no
/// effect.
/// </summary>
internal sealed class StubOperation : ModelBase
{
    public StubOperation(string name, ReportElement element)
    {
        operatorName = name;
        target = element;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void Run()
    {
    }
}
