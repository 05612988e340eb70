/// <summary>
/// Stores a class name and a report element in the inherited name and target fields. Both
/// overridden operations do nothing.
/// </summary>
internal sealed class NamedHandler3 : ModelBase
{
    public override void __nf63639a1497252807e5ada94(ReportElement schema)
    {
    }

    /// <summary>
    /// This implementation does nothing.
    /// </summary>
    public override void Execute()
    {
    }

    public NamedHandler3(string className, ReportElement meta)
    {
        name = className;
        target = meta;
    }
}
