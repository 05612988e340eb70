/*
 * A NamedEntry2 that exposes channel and port through getters only; GetName returns a fixed
 * decoded string.
 */
using System.Runtime.CompilerServices;

internal sealed class PortBinding : NamedEntry2
{
    private GlyphRangeTable channel;

    private ushort port;

    public GlyphRangeTable GetChannel()
    {
        return channel;
    }

    public ushort GetPort()
    {
        return port;
    }

    [SpecialName]
    internal override string GetName()
    {
        return StringDecoder2.GetString(1580480053);
    }
}
