/*
 * Reads, writes and removes an XMP packet kept in a JPEG APP1 segment, recognised by a fixed
 * tag-name prefix. Writing removes the first such segment before inserting the new one.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Standards.Xmp;

/// <summary>
/// Supports XMP in JPEG.
/// </summary>
internal sealed class JpegXmpHandler : JpegSegmentReader, IPackageHandler
{
    /// <summary>
    /// Gets the XMP-packet.
    /// </summary>
    /// <returns>XMP-packet.</returns>
    public XmpPacketWrapper GetXmpPacket()
    {
        PacketHeader xmpApp1SegmentMarker = this.FindFirstSegment(JpegMarker.App1, StringTable.GetTagName(-510293987));
        if (xmpApp1SegmentMarker != null)
        {
            // Skips 29 bytes past the offset from ResolveLength() and reads the payload length
            // minus those 29, so a payload length of 1029 gives a read length of 1000 handed to
            // XmpPacketReader.
            this.ActiveStream.Seek(xmpApp1SegmentMarker.ResolveLength() + 29, System.IO.SeekOrigin.Begin);
            return new XmpPacketReader(this.GetConverter().ReadString(this.ActiveStream, xmpApp1SegmentMarker.GetPayloadLength() - 29)).ReadPacket();
        }

        return null;
    }

    /// <summary>
    /// Determines whether XMP is there.
    /// </summary>
    /// <returns>X-value.</returns>
    public bool HasXmpSegmentData()
    {
        return this.FindFirstSegment(JpegMarker.App1, StringTable.GetTagName(-510293987)) != null;
    }

    /// <summary>
    /// Sets the XMP-packet.
    /// </summary>
    /// <param name="packet">XMP-packet.</param>
    public void WriteXmpSegment(XmpPacketWrapper packet)
    {
        this.RemoveXmpSegment();

        // The insertion offset comes from GetSegmentOffset with the App0 and App1 markers. The
        // packet is prefixed with the same tag name that FindFirstSegment searches for, so later
        // reads can locate it.
        long nextSegmentIndex = this.GetSegmentOffset(new List<JpegMarker>() { JpegMarker.App0, JpegMarker.App1 });
        long insertIndex = nextSegmentIndex;
        string xmpPacket = StringTable.GetTagName(-510293987) + packet.GetXmpRepresentation();
        byte[] xmpPacketBytes = this.GetConverter().GetBytes(xmpPacket);
        this.WriteSegment(insertIndex, JpegMarker.App1, xmpPacketBytes);
    }

    /// <summary>
    /// Determines whether the XMP was removed.
    /// </summary>
    /// <returns>X-value.</returns>
    public bool RemoveXmpSegment()
    {
        // Only the first matching segment is handled: it is passed to UpdateSegment and true is
        // returned, otherwise nothing changes.
        PacketHeader xmpSegmentMarker = this.FindFirstSegment(JpegMarker.App1, StringTable.GetTagName(-510293987));
        if (xmpSegmentMarker != null)
        {
            this.UpdateSegment(xmpSegmentMarker);
            return true;
        }

        return false;
    }
}
