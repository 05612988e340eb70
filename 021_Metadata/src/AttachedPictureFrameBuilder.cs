using System;
using GalnoRas.Metadata.Formats.Audio;

/// <summary>
/// Internal attached picture frame factory
/// </summary>
internal sealed class AttachedPictureFrameBuilder : Id3V2FrameBase
{
    /// <summary>
    /// Creates internal attached picture frame
    /// </summary>
    /// <returns>
    /// Attached picture frame
    /// </returns>
    public override ID3V2TagFrame CreateFrame()
    {
        // The offset is advanced by each string read and then points at the next field.
        int offset;

        // parse information from byte data
        ID3V2EncodingType encoding = (ID3V2EncodingType)this.data[0];
        // The MIME type is always read as ASCII, starting after the encoding byte at index 0,
        // whatever encoding the frame declares.
        string mimeType = Id3TextCodec.ReadStringWithLength(this.data, ID3V2EncodingType.Ascii, 1, out offset);
        ID3V2AttachedPictureType pictureType = (ID3V2AttachedPictureType)this.data[offset];
        // ++offset skips the picture-type byte. The description uses the frame's declared
        // encoding.
        string description = Id3TextCodec.ReadStringWithLength(this.data, encoding, ++offset, out offset);
        // All bytes after the description are picture data. For example, a 100-byte frame whose
        // description ends at offset 20 gives 80 bytes.
        byte[] pictureData = new byte[this.data.Length - offset];
        Array.Copy(this.data, offset, pictureData, 0, pictureData.Length);

        return new ID3V2AttachedPictureFrame(encoding, mimeType, pictureType, description, pictureData);
    }
}
