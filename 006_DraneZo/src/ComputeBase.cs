/// <summary>
/// Abstract base whose one member, Compute, maps an int to an int; each subclass supplies the
/// mapping.
/// </summary>
internal abstract class ComputeBase
{
    public abstract int Compute(int p0);
}
