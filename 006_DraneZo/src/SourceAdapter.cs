/// <summary>
/// Carries a Direction5 for GetSource and passes the fixed values 5 and 17 to the Pair6 base.
/// </summary>
internal sealed class SourceAdapter : Pair6
{
    private Direction5 direction;

    public SourceAdapter(Direction5 direction) : base(5, 17)
    {
        this.direction = direction;
    }

    public Direction5 GetSource()
    {
        return direction;
    }
}
