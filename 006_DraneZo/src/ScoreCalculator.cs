/// <summary>
/// Abstract integer-to-integer calculation that each concrete subclass must supply.
/// </summary>
internal abstract class ScoreCalculator
{
    public abstract int Calculate(int value);
}
