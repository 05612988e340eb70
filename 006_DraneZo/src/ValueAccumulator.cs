/// <summary>
/// Stores a LineBox source. Accumulate passes the argument to the base first, then stores this
/// object's numeric value plus the argument's through anuq.
/// </summary>
internal sealed class ValueAccumulator : NodeBase
{
    private LineBox source;
    public void SetSource(LineBox value)
    {
        this.source = value;
    }


    public LineBox GetSource()
    {
        var qw = this;
        return qw.source;
    }

    public override void Accumulate(LineBox attr)
    {
        base.__n920053d342909e1a38b493d7(attr);
        this.anuq(this.__n0a773f2aafa6813bb3dbea3d() + attr.__n0a773f2aafa6813bb3dbea3d());
    }
}
