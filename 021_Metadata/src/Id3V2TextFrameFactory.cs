/*
 * Builds an ID3v2 text frame from data. The first byte is the encoding id and the text is decoded
 * from offset 1 by Id3TextCodec; empty data yields encoding 0 with empty text.
 */
using GalnoRas.Metadata.Formats.Audio;

internal sealed class Id3V2TextFrameFactory : Id3V2FrameBase
{
    public override ID3V2TagFrame CreateFrame()
    {
        if (data.Length == 0)
        {
            return new ID3V2TextFrame((ID3V2EncodingType)0, string.Empty);
        }
        ID3V2EncodingType encoding = (ID3V2EncodingType)data[0];
        string text = Id3TextCodec.ReadString(data, encoding, 1);
        return new ID3V2TextFrame(encoding, text);
    }
}
