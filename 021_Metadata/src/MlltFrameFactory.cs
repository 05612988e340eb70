/*
 * Factory whose CreateFrame returns a new ID3V2MlltFrame on each call.
 */
using GalnoRas.Metadata.Formats.Audio;

internal sealed class MlltFrameFactory : Id3V2FrameBase
{

    public override ID3V2TagFrame CreateFrame()
    {
        return new ID3V2MlltFrame();
    }
}
