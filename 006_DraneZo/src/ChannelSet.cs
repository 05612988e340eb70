/// <summary>
/// Plain holder of eight public int fields, Channel0 through Channel7, with no behavior of its own.
/// </summary>
internal sealed class ChannelSet
{
    public int Channel0;
    public int Channel1;
    public int Channel2;
    public int Channel3;
    public int Channel4;
    public int Channel5;
    public int Channel6;
    public int Channel7;
}
