/// <summary>
/// Sealed pair of a double scale and an sxt reference.
/// </summary>
internal sealed class ScaledValue
{
    public double Scale;

    public sxt Reference;
}
