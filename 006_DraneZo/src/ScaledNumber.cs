/*
 * An unsigned 64-bit significand paired with a binary exponent, representing Significand ×
 * 2^Exponent, with subtraction, rounded multiplication and normalization.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Auto)]
internal struct ScaledNumber
{
    internal ScaledNumber(ulong a, int b)
    {
        this.Significand = a;
        this.Exponent = b;
    }

    internal static ScaledNumber Subtract(ScaledNumber a, ScaledNumber b)
    {
        // Operands must share an exponent and a must be at least b; the result keeps a's exponent.
        return new ScaledNumber(a.Significand - b.Significand, a.Exponent);
    }

    internal static ScaledNumber Multiply(ScaledNumber a, ScaledNumber b)
    {
        ulong aHigh = a.Significand >> 32;
        ulong aLow = a.Significand & 4294967295UL;
        ulong bHigh = b.Significand >> 32;
        ulong bLow = b.Significand & 4294967295UL;
        ulong highHigh = aHigh * bHigh;
        ulong lowHigh = aLow * bHigh;
        ulong highLow = aHigh * bLow;
        // The product is built from 32-bit halves and keeps only the high 64 bits of the 128-bit
        // result. Adding 2^31 rounds away the dropped half, and the exponent grows by 64 to match.
        ulong lowLow = aLow * bLow >> 32;
        ulong middle = (ulong)((uint)lowHigh) + (ulong)((uint)highLow) + lowLow;
        middle += 2147483648UL;
        return new ScaledNumber(highHigh + (lowHigh >> 32) + (highLow >> 32) + (middle >> 32), a.Exponent + b.Exponent + 64);
    }

    internal static ScaledNumber Normalize(ulong a, int b)
    {
        // a must be non-zero; the mask covers the top ten bits. Example: 1 with exponent 0 shifts
        // by 10 six times to 2^60 with exponent -60, then by 1 three times to 2^63 with exponent
        // -63.
        while ((a & 18428729675200069632UL) == 0UL)
        {
            a <<= 10;
            b -= 10;
        }
        while ((a & 9223372036854775808UL) == 0UL)
        {
            a <<= 1;
            b--;
        }
        return new ScaledNumber(a, b);
    }

    public override string ToString()
    {
        string[] parts = new string[5];
        parts[0] = StringDecoder2.GetString(1579509113);
        parts[1] = this.Significand.ToString();
        parts[2] = StringDecoder2.GetString(1579509001);
        parts[3] = this.Exponent.ToString();
        parts[4] = StringDecoder2.GetString(1580709332);
        return string.Concat(parts);
    }

    public readonly ulong Significand;

    public readonly int Exponent;
}
