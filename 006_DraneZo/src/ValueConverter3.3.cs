/// <summary>
/// Abstract integer-to-integer computation.
/// </summary>
internal abstract class ValueConverter3
{
    public abstract int Compute(int value);
}
