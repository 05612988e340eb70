using DraneZo;

internal sealed class DuplexConverter
{
    /// <summary>
    /// Unknown values are written as simplex.
    /// </summary>
    public static string ToDuplexName(PrintDuplex duplex)
    {
        switch (duplex)
        {
            case PrintDuplex.Simplex:
                return StringDecoder2.GetString(1580943244);
            case PrintDuplex.DuplexFlipShortEdge:
                return StringDecoder2.GetString(1580943234);
            case PrintDuplex.DuplexFlipLongEdge:
                return StringDecoder2.GetString(1580943268);
            default:
                return StringDecoder2.GetString(1580943244);
        }
    }

    /// <summary>
    /// Unrecognised or null names parse as simplex, so the round trip is lossy for invalid input.
    /// </summary>
    public static PrintDuplex ParseDuplex(string name)
    {
        if (name == StringDecoder2.GetString(1580943244))
        {
            return PrintDuplex.Simplex;
        }
        if (name == StringDecoder2.GetString(1580943234))
        {
            return PrintDuplex.DuplexFlipShortEdge;
        }
        if (name == StringDecoder2.GetString(1580943268))
        {
            return PrintDuplex.DuplexFlipLongEdge;
        }
        return PrintDuplex.Simplex;
    }
}
