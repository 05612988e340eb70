using GalnoRas.Metadata.Standards.Xmp;

/// <summary>
/// Supports XMP in PDF.
/// </summary>
internal class XmpSidecarHandler : RecordContainer, IPackageHandler
{
    /// <summary>
    /// Gets the absolute path.
    /// </summary>
    /// <returns>Absolute path.</returns>
    internal virtual string XmpSegmentName()
    {
        // Virtual so that a subclass can store the packet under a different path.
        return "/Info/Metadata";
    }

    /// <summary>
    /// Determines whether XMP is there.
    /// </summary>
    /// <returns>X-value.</returns>
    public bool HasXmpPacket()
    {
        return this.FindEntry(this.XmpSegmentName(), 1) != null;
    }

    /// <summary>
    /// Gets the XMP-packet.
    /// </summary>
    /// <returns>XMP-packet.</returns>
    public XmpPacketWrapper GetXmpPacket()
    {
        BinaryRecord tag = this.FindEntry(this.XmpSegmentName(), 1);
        // Returns null when no entry exists at the path.
        return tag != null ? new XmpPacketReader(tag.Data()).ReadPacket() : null;
    }

    /// <summary>
    /// Sets the XMP-packet.
    /// </summary>
    /// <param name="packet">XMP-packet.</param>
    public virtual void WriteXmpPacket(XmpPacketWrapper packet)
    {
        // Any existing entry is removed first. The result is ignored because the write goes ahead
        // either way.
        this.HasXmpSegment();
        byte[] xmpBytes = this.GetConverter().GetBytes(packet.GetXmpRepresentation());
        this.AddEntry(this.XmpSegmentName(), xmpBytes);
    }

    /// <summary>
    /// Determines whether the XMP was removed.
    /// </summary>
    /// <returns>X-value.</returns>
    public virtual bool HasXmpSegment()
    {
        return this.RemoveEntry(this.XmpSegmentName(), 1);
    }
}
