/// <summary>
/// Holds the MarkerShape2 target given at construction; the base class receives the values 5 and 6.
/// </summary>
internal sealed class OwnedBinding : NameBase3
{
    private MarkerShape2 target;
    public OwnedBinding(MarkerShape2 target) : base(5, 6)
    {
        this.target = target;
    }
    public MarkerShape2 GetTarget()
    {
        return this.target;
    }
}
