/*
 * Defines a closed set of encoding modes, each carrying a name, a token and a numeric rank. The
 * five instances are shared and built once, in the static initializers. The constructor is
 * private, so these are the only instances that exist, and callers can compare them by reference.
 * FromCode maps three PixelCategory values onto existing modes, and the other getters return the
 * instances directly.
 */
using System;

sealed class EncodingMode
{
    private readonly string name;
    private readonly string token;
    private readonly int rank;

    private EncodingMode(string a, string b, int c)
    {
        name = a;
        token = b;
        rank = c;
    }

    private static readonly EncodingMode low = new EncodingMode(StringDecoder2.DecodeString(1580633118), StringDecoder2.DecodeString(1580565818), 1);
    private static readonly EncodingMode medium = new EncodingMode(StringDecoder2.DecodeString(1580633129), StringDecoder2.DecodeString(1580292625), 3);
    private static readonly EncodingMode high = new EncodingMode(StringDecoder2.DecodeString(1580633103), StringDecoder2.DecodeString(1580292651), 4);
    /// <summary>
    /// Store has the same rank, 1, as low, so the rank alone cannot tell these two apart.
    /// </summary>
    private static readonly EncodingMode store = new EncodingMode(StringDecoder2.DecodeString(1580292668), StringDecoder2.DecodeString(1580727643), 1);
    /// <summary>
    /// None is the only mode with an empty token, and its rank of 0 is the lowest of the five.
    /// </summary>
    private static readonly EncodingMode none = new EncodingMode(StringDecoder2.DecodeString(1580292658), string.Empty, 0);

    internal static EncodingMode FromCode(PixelCategory a)
    {
        switch (a)
        {
            case PixelCategory.Detect:
                return GetMedium();
            case PixelCategory.Stream:
                return GetStore();
            case PixelCategory.Frame:
                return GetLow();
        }

        // Any PixelCategory other than Detect, Stream or Frame throws here. FromCode never returns
        // the high or none modes.
        throw new InvalidOperationException(StringDecoder2.DecodeString(1580292800));
    }

    internal static EncodingMode GetLow()
    {
        return low;
    }

    internal static EncodingMode GetMedium()
    {
        return medium;
    }

    internal static EncodingMode GetHigh()
    {
        return high;
    }

    internal static EncodingMode GetStore()
    {
        return store;
    }

    internal static EncodingMode GetNone()
    {
        return none;
    }

    internal string GetName()
    {
        return name;
    }

    internal string GetToken()
    {
        return token;
    }

    internal int GetRank()
    {
        return rank;
    }
}
