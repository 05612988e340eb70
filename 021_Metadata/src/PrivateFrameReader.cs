using System;
using GalnoRas.Metadata.Formats.Audio;

/// <summary>
/// Reads an ID3V2 private frame.
/// </summary>
internal sealed class PrivateFrameReader : Id3V2FrameBase
{
    /// <summary>
    /// Creates private frame
    /// </summary>
    /// <returns>Returns private frame</returns>
    public override ID3V2TagFrame CreateFrame()
    {
        // The leading ISO-8859-15 string takes bytesCount bytes. Everything after it becomes the
        // content, which is empty when the string fills the frame.
        int bytesCount;
        string stringPart = Id3TextCodec.ReadStringWithLength(data, ID3V2EncodingType.Iso885915, 0, out bytesCount);
        byte[] content = new byte[data.Length - bytesCount];
        Array.Copy(data, bytesCount, content, 0, content.Length);
        return new ID3V2PrivateFrame(stringPart, content);
    }
}
