/*
 * Parses an ID3v2 comment frame body. The body holds an encoding byte, a three-byte language code
 * and a descriptor string, followed by the comment text, which is read from wherever the
 * descriptor ends.
 */
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Formats.Audio;

internal sealed class Id3V2CommentFrameParser : Id3V2FrameBase
{
    public override ID3V2TagFrame CreateFrame()
    {
        // Four bytes cover the encoding byte and the language code, so shorter data is rejected.
        if (data.Length < 4)
        {
            throw new GalnoRasMetadataException(StringTable.GetTagName(-510281086));
        }
        ID3V2EncodingType encoding = (ID3V2EncodingType)data[0];
        string language = Id3TextCodec.DecodeText(data, ID3V2EncodingType.Iso88591, 1, 3);
        int startOffset;
        string contentDescriptor = Id3TextCodec.ReadStringWithLength(data, encoding, 4, out startOffset);
        string comment = Id3TextCodec.ReadString(data, encoding, startOffset);
        return new ID3V2CommentFrame(encoding, language, contentDescriptor, comment);
    }
}
