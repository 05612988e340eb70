/// <summary>
/// Passes 5 and 11 to its base and keeps the ips target for GetTarget.
/// </summary>
internal sealed class TargetHolder3 : NameBase3
{
    private ips target;

    public TargetHolder3(ips target)
        : base(5, 11)
    {
        this.target = target;
    }

    public ips GetTarget()
    {
        return target;
    }
}
