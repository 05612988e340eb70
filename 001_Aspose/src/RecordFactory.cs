/// <summary>
/// Returns a MultiplierStage when BitSetHelper.WordCount(size) is below 8, otherwise a
/// ButterflyTransform, passing size and step to either.
/// </summary>
internal static class RecordFactory
{
    internal static BinaryField Create(int size, PolynomialMultiplier.IReductionStep step)
    {
        if (BitSetHelper.WordCount(size) < 8)
        {
            return new MultiplierStage(size, step);
        }
        return new ButterflyTransform(size, step);
    }
}
