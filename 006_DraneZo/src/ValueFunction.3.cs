/// <summary>
/// Abstract function with an applicability test on its input and a double computation from a value
/// and two inputs.
/// </summary>
internal abstract class ValueFunction
{
    public abstract bool CanCompute(sxi input);

    public abstract double Compute(double value, sxi first, sxi second);
}
