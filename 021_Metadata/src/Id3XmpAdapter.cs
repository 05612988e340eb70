/*
 * Stores an XMP packet in an MP3's ID3v2 tag as a private frame with a fixed owner identifier, and
 * reads it back. GetPrivateFrame is the single lookup the other methods share. HasXmp and GetXmp
 * use its first match, and RemoveXmp calls it over and over to strip every match. SetXmp first
 * clears existing frames, or creates the ID3v2 tag when there is none, then adds a new frame
 * holding the packet's UTF-8 bytes.
 */
using System.Text;
using GalnoRas.Metadata.Formats.Audio;
using GalnoRas.Metadata.Standards.Xmp;

/// <summary>
/// Represents a wrapper for XMP data of MP3 audio file.
/// </summary>
internal sealed class Id3XmpAdapter : IPackageHandler
{
    private readonly MP3RootPackage root;

    internal Id3XmpAdapter(MP3RootPackage root)
    {
        this.root = root;
    }

    /// <inheritdoc />
    public bool HasXmp()
    {
        return this.GetPrivateFrame() != null;
    }

    /// <inheritdoc />
    public XmpPacketWrapper GetXmp()
    {
        var frame = this.GetPrivateFrame();
        if (frame != null)
        {
            if (frame.BinaryData != null)
            {
                var packetReader = new XmpPacketReader(frame.BinaryData);
                return packetReader.Read();
            }
        }

        return null;
    }

    /// <inheritdoc />
    public void SetXmp(XmpPacketWrapper packet)
    {
        // Old matching frames are removed first, so the tag holds just one XMP frame after the add
        // below.
        if (this.root.ID3V2 != null)
            this.RemoveXmp();
        else
            this.root.ID3V2 = new ID3V2Tag();

        byte[] data = System.Text.Encoding.UTF8.GetBytes(packet.GetXmpRepresentation());
        this.root.ID3V2.Add(new ID3V2PrivateFrame(StringTable.GetTagName(-510281387), data));
    }

    /// <inheritdoc />
    public bool RemoveXmp()
    {
        ID3V2PrivateFrame frame = this.GetPrivateFrame();
        bool result = frame != null;

        // A tag can hold several matching frames, so each pass removes the first one found and
        // searches again until none is left. The return value only says whether at least one frame
        // was removed.
        while (frame != null)
        {
            this.root.ID3V2.Remove(frame);
            frame = this.GetPrivateFrame();
        }

        return result;
    }

    private ID3V2PrivateFrame GetPrivateFrame()
    {
        if (this.root.ID3V2 != null)
        {
            ID3V2TagFrame[] frames = this.root.ID3V2.Get(StringTable.GetTagName(-510283428));
            if (frames != null)
            {
                // The foreach casts every frame returned for that identifier to ID3V2PrivateFrame,
                // so a frame of any other type would throw InvalidCastException.
                foreach (ID3V2PrivateFrame item in frames)
                {
                    // The owner identifier is compared without regard to case. Frames with null
                    // data are skipped, so callers get a frame whose BinaryData is set.
                    if (StringTable.GetTagName(-510281387).Equals(item.OwnerIdentifier, System.StringComparison.OrdinalIgnoreCase)
                        && item.BinaryData != null)
                    {
                        return item;
                    }
                }
            }
        }

        return null;
    }
}
