/// <summary>
/// Abstract ScalingBase subclass whose one abstract Process call takes a gradient factory, a render
/// style and a graphics context.
/// </summary>
internal abstract class ProcessorBase : ScalingBase
{
    public abstract void Process(IGradientFactory p0, IRenderStyle p1, IGraphicsContext2 p2);
}
