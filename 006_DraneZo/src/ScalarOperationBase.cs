/// <summary>
/// Abstract operation that combines two doubles and can write a double at an index into a cxf
/// target.
/// </summary>
internal abstract class ScalarOperationBase
{
    public abstract double Compute(double left, double right);

    public abstract void Apply(cxf target, int index, double value);
}
