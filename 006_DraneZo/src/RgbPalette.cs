/// <summary>
/// Color table whose constructor fills a fixed four-entry palette. Clone starts from a fresh
/// instance and passes it to __na25afaf334bd754e55c31197.
/// </summary>
internal sealed class RgbPalette : ColorTableBase
{
    private readonly int channelCount = 2; 
    private ColorValue[] palette;

    public RgbPalette()
    {
        ConstruirColores();
    }

    private void ConstruirColores()
	{
		palette = new ColorValue[4];
		palette[0] = new ColorValue(0, 0, 0);
		palette[1] = new ColorValue(255, 0, 0);
		palette[2] = new ColorValue(0, 255, 0);
		palette[3] = new ColorValue(255, 255, 255);
    }

	public override ColorValue[] Palette
	{
		get { return palette; }
		// The setter stores the given array itself. ChannelCount is unaffected and stays 2.
		set { palette = value; }
	}

    public override int ChannelCount() => channelCount;

    public override object Clone()
    {
        ColorTableBase clon = new RgbPalette();
        __na25afaf334bd754e55c31197(clon);
        return clon;
    }
}
