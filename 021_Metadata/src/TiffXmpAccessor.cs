using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Standards.Xmp;

/// <summary>
/// This class processes XMP packet
/// </summary>
internal sealed class TiffXmpAccessor : TiffImage2, IPackageHandler
{
    /// <summary>
    /// Extracts xmp object
    /// </summary>
    public XmpPacketWrapper GetXmpPacket()
    {
        // Returns null when the image has no XMP tag.
        var tag = FindTag(TiffTagID.XMP_PACKET, true);
        if (tag == null)
        {
            return null;
        }

        // The tag value is read as ASCII text before it is parsed as XMP.
        var reader = new XmpPacketReader(TiffValueHelper.ReadAsciiValue(tag));
        return reader.Read();
    }

    /// <summary>
    /// Indicates that has XMP packet
    /// </summary>
    public bool HasXmpPacket()
    {
        return FindTag(TiffTagID.XMP_PACKET, false) != null;
    }

    /// <summary>
    /// Removes xmp packet
    /// </summary>
    public bool DeleteXmpPacket()
    {
        // Removal needs only the tag id, with no value bytes.
        var entry = new TiffTagEntry();
        entry.SetTagId(TiffTagID.XMP_PACKET);
        var validator = new ContentValidator(ContentKind.Remove, entry);
        this.RunFlagProcessor(validator);
        // Returns true whether or not a packet was present.
        return true;
    }

    /// <summary>
    /// Write given xmp object to image
    /// </summary>
    public void SetXmpPacket(XmpPacketWrapper xmpPacket)
    {
        // xmpPacket must not be null. AddOrUpdate replaces any existing XMP tag with these bytes,
        // typed Undefined.
        byte[] bytes = TiffValueHelper.EncodeValue(TiffTagID.XMP_PACKET, xmpPacket.GetXmpRepresentation());
        var tag = new TiffTagEntry();
        tag.SetTagId(TiffTagID.XMP_PACKET);
        tag.SetTagType(TiffTagType.Undefined);
        this.RunFlagProcessor(new ContentValidator(ContentKind.AddOrUpdate, tag, bytes));
    }
}
