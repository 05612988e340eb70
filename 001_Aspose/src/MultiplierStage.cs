/// <summary>
/// Multiplies two word arrays into a scratch product, reduces it into z through the reduction step,
/// then passes the scratch buffer to FillWords with 0.
/// </summary>
internal sealed class MultiplierStage : PolynomialMultiplier
{
	internal MultiplierStage(int size, PolynomialMultiplier.IReductionStep step) : base(size, step)
	{
	}

    public override void Multiply(
        ulong[] x,
        int xOffset,
        ulong[] y,
        int yOffset,
        ulong[] z,
        int zOffset)
    {
        // A new local scratch array on each call, so separate calls share no buffer.
        ulong[] tmp = new ulong[ProductLength];

        LongPolynomial.MultiplyWords(Words, x, xOffset, y, yOffset, tmp, 0);

        kernel.ReduceInto(tmp, 0, z, zOffset);

        BitSetHelper.FillWords(ProductLength, tmp, 0);
    }
}
