/// <summary>
/// Wraps one MarkerShape target and passes the fixed values 5 and 6 to the Pair6 base.
/// </summary>
internal sealed class LayerCommand : Pair6
{
    private MarkerShape target;

    public LayerCommand(MarkerShape target) : base(5, 6)
    {
        this.target = target;
    }

    public MarkerShape Target()
    {
        return target;
    }
}
