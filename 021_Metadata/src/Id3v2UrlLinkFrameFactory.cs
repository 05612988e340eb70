/*
 * Builds a URL link frame from the frame's data, read as an ISO-8859-1 string starting at offset
 * 0.
 */
using GalnoRas.Metadata.Formats.Audio;

internal sealed class Id3v2UrlLinkFrameFactory : Id3V2FrameBase
{
	public override ID3V2TagFrame CreateFrame()
	{
		return new ID3V2UrlLinkFrame(Id3TextCodec.ReadString(data, ID3V2EncodingType.Iso88591, 0));
	}
}
