/*
 * Multiplies a curve point by a scalar using a precomputed comb table from ResultCache. The scalar
 * is padded to digits × width bits. Each of the digits columns picks a table entry from width bits
 * spaced digits apart and combines it into the result with TwicePlus. The cached transform point
 * is added at the end.
 */
using System;

internal class SecureRandomSource : PointMultiplierBase
{
    public SecureRandomSource() { }

    protected override IPoint MultiplyCore(IPoint point, Org.BouncyCastle.Math.BigInteger scalar)
    {
        Curve curve = point.GetCurve();
        int bitLength = ResultCache.GetBitLength(curve);
        if (scalar.GetBitLength() > bitLength)
        {
            throw new InvalidOperationException(StringTable.GetString(-301853192));
        }
        CellBindingState state = ResultCache.LoadResult(point);
        ICurveMultiplier lookupTable = state.GetFormat();
        int width = state.GetIndex();
        int digits = (bitLength + width - 1) / width;
        int fullBits = digits * width;
        uint[] bits = BinaryArrayEncoder.ToUIntArray(fullBits, scalar);
        IPoint result = curve.GetInfinity();
        // Example: bitLength 256 and width 5 give digits 52 and fullBits 260, so column 1 reads
        // bits 259, 207, 155, 103 and 51. The three index steps reduce to index = (index << 1) ^
        // (word & 1).
        for (int column = 1; column <= digits; column++)
        {
            uint index = 0u;
            for (int bit = fullBits - column; bit >= 0; bit -= digits)
            {
                uint word = bits[bit >> 5] >> (bit & 31);
                index ^= word >> 1;
                index <<= 1;
                index ^= word;
            }
            IPoint entry = lookupTable.Lookup((int)index);
            result = result.TwicePlus(entry);
        }
        return result.Add(state.GetTransform());
    }
}
