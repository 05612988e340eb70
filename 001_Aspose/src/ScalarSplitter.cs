/*
 * Splits a scalar into two values built from rounded products with the values in PairParameters.
 * Materialize gets a value for a point from the point's accw() holder under a fixed key.
 */
using Org.BouncyCastle.Math;

internal abstract class ScalarSplitter
{
    public static readonly string LookupKey = "PoinTchevAL";

    public static BigInteger[] ComputeScalarPair(PairParameters parameters, BigInteger scalar)
    {
        // Both rounded products use the same level as their bit count.
        int level = parameters.GetLevel();
        BigInteger first = ScalarSplitter.RoundedProduct(scalar, parameters.GetBaseValue(), level);
        BigInteger second = ScalarSplitter.RoundedProduct(scalar, parameters.GetExtraValue(), level);
        // The first part combines the scalar with first and second using GetFirstA and GetFirstB.
        // The second part uses GetSecondA and GetSecondB and ends with cjle().
        BigInteger part1 = scalar.cjlp(first.cjln(parameters.GetFirstA()).cjky(second.cjln(parameters.GetFirstB())));
        BigInteger part2 = first.cjln(parameters.GetSecondA()).cjky(second.cjln(parameters.GetSecondB())).cjle();
        return new BigInteger[]
        {
            part1,
            part2
        };
    }

    public static IPoint Materialize(IPointCodec codec, IPoint point)
    {
        // lfd receives the point, the key and a ValueBuilder that carries the codec and the point.
        // Its result must be an icf, or the cast throws.
        icf result = (icf)point.accw().lfd(point, ScalarSplitter.LookupKey, new ScalarSplitter.ValueBuilder(codec, point));
        return result.blte();
    }

    private static BigInteger RoundedProduct(BigInteger value, BigInteger factor, int bits)
    {
        bool negative = factor.cjlm() < 0;
        BigInteger product = value.cjln(factor.cjky());
        // The rounding bit is read before cjlj(bits) replaces product. For a negative factor,
        // cjle() is applied at the end.
        bool roundUp = product.cjlh(bits - 1);
        product = product.cjlj(bits);
        if (roundUp)
        {
            product = product.cjky(BigInteger.cjkc);
        }
        if (!negative)
        {
            return product;
        }
        return product.cjle();
    }

    private sealed class ValueBuilder : IMapper
    {
        private readonly IPointCodec codec;

        private readonly IPoint point;

        internal ValueBuilder(IPointCodec codec, IPoint point)
        {
            this.codec = codec;
            this.point = point;
        }
    }
}
