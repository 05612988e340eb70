/// <summary>
/// Wraps a single fjd target and passes the fixed arguments 1 and 5 to its base constructor.
/// </summary>
internal sealed class LinkedName : NameBase3
{
    private fjd target;


    public LinkedName(fjd target)
        : base(1, 5)
    {
        this.target = target;
    }


    public fjd GetTarget()
    {
        return this.target;
    }
}
