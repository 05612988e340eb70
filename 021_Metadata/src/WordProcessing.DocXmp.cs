/*
 * Stores one XMP packet as a text block keyed by a fixed GUID and reads it back. Saving encodes
 * the packet text with the container's encoding after clearing any earlier block; reading decodes
 * with the same encoding and parses the text into a packet.
 */
using System;
using System.Text;
using GalnoRas.Metadata.Standards.Xmp;

/// <summary>
/// Provides means to organize XMP on package level
/// </summary>
internal sealed class XmpPacketStorage : BlockContainerReader, IPackageHandler
{
    private static readonly Guid XmpKey = new Guid("{BEBC0E92-C0AD-44BA-AA04-CD44D084B06A}");

    public void Save(XmpPacketWrapper xmpPacket)
    {
        ArgumentGuard.ThrowIfNull(xmpPacket, "xmpPacket");
        // Exists removes any block under the XMP key and its result is discarded, so an earlier
        // packet is cleared before the write.
        Exists();
        string strXmp = xmpPacket.GetXmpRepresentation();
        byte[] xmpBytes = GetEncoding().GetBytes(strXmp);
        WriteBlock(XmpKey, xmpBytes);
    }

    public bool Exists()
    {
        return RemoveBlock(XmpKey);
    }

    public XmpPacketWrapper GetPacket()
    {
        byte[] xmpBytes = ReadBlockData(XmpKey);
        if (xmpBytes == null)
            return null;

        string strXmp = GetEncoding().GetString(xmpBytes);
        var xmp = new XmpPacketReader(strXmp);
        return xmp.DeserializePacket();
    }

    public bool HasPacket()
    {
        return FindBlock(XmpKey) != null;
    }
}
