/*
 * Decodes a user-defined URL frame: byte 0 selects the encoding for the description starting at
 * byte 1, and the URL after it is always read as ISO-8859-1.
 */
using GalnoRas.Metadata.Formats.Audio;

internal sealed class UserDefinedUrlLinkFrameFactory : Id3V2FrameBase
{
    public override ID3V2TagFrame CreateFrame()
    {
        var encoding = (ID3V2EncodingType)data[0];

        int offset;
        var description = Id3TextCodec.ReadStringWithLength(data, encoding, 1, out offset);
        var url = Id3TextCodec.ReadString(data, ID3V2EncodingType.Iso885911, offset);

        return new ID3V2UserDefinedUrlLinkFrame(encoding, description, url);
    }
}
