/// <summary>
/// Parse result holding a name fixed at construction and a FloatPoint2 target that may be replaced;
/// Accept hands the instance to the context's VisitOmz method.
/// </summary>
internal sealed class TargetBinding : ParseResult
{
    private readonly string name;
    private FloatPoint2 target;

    public TargetBinding(FloatPoint2 lane, string data)
    {
        name = data;
        target = lane;
    }

    public FloatPoint2 GetTarget()
    {
        return target;
    }

    public void SetTarget(FloatPoint2 value)
    {
        target = value;
    }

    public string GetName()
    {
        return name;
    }

    public override void Accept(Context4 simulator)
    {
        simulator.VisitOmz(this);
    }
}
