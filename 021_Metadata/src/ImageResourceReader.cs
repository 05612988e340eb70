using System.Collections.Generic;
using System.Linq;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Formats.Image;

/// <summary>
/// Reads image resources from the JPEG APP13 segment.
/// </summary>
internal class ImageResourceReader : JpegSegmentReader, IImageResources, IBlockSource
{
    /// <summary>
    /// Gets a value indicating whether this instance has BIM data.
    /// </summary>
    /// <returns>true if this instance has BIM data; otherwise, false.</returns>
    public bool HasImageResource()
    {
        // Reads and parses every block on each call.
        return GetImageResources().Length > 0;
    }

    /// <summary>
    /// Gets BIM data.
    /// </summary>
    /// <returns>The BIM data.</returns>
    public ImageResourceBlock[] GetImageResources()
    {
        ImageResourceSegment package = ReadImageResource();
        if (package != null)
        {
            return package.GetResourceBlocks().ToArray();
        }

        return new ImageResourceBlock[0];
    }

    /// <summary>
    /// Gets a value indicating whether the APP13 segment is present.
    /// </summary>
    /// <returns>
    /// true if the segment is present; otherwise, false.
    /// </returns>
    public bool HasMarkerBlock()
    {
        return FindFirstSegment(JpegMarker.App13, StringTable.GetTagName(-510293868)) != null;
    }

    public void RemoveIptcRootPackage()
    {
        var list = FindSegments(JpegMarker.App13, StringTable.GetTagName(-510293868));
        // With no matching segment there is nothing to remove, and the stream is left as is.
        if (list.Count == 0)
        {
            return;
        }

        // More than one matching APP13 segment throws instead of one being picked.
        CheckAbility(list);
        UpdateSegment(list[0]);
    }

    protected PacketHeader FindResource()
    {
        var list = ReadSegments();
        var segments = FilterSegments(list, JpegMarker.App13, StringTable.GetTagName(-510293868));
        if (segments.Count > 0)
        {
            CheckAbility(segments);
            return segments[0];
        }

        // With no APP13 yet, a new one is written at the offset found from the APP0 and APP1
        // markers, starting with the identifier bytes in UTF-8.
        return WriteSegment(FindSegmentOffset(list, new List<JpegMarker> { JpegMarker.App0, JpegMarker.App1 }), JpegMarker.App13, Utf8.GetBytes(StringTable.GetTagName(-510293868)));
    }

    protected ImageResourceSegment ReadImageResource()
    {
        var list = FindSegments(JpegMarker.App13, StringTable.GetTagName(-510293868));
        if (list.Count > 0)
        {
            CheckAbility(list);
            var segment = list[0];
            var reader = new PhotoshopImageResources(this.ActiveStream);
            // The first 14 payload bytes are not resource blocks, so both the start offset and the
            // length are moved by 14.
            List<ImageResourceBlock> blocks = reader.ReadBlocks(segment.ResolveLength() + 14L, segment.GetPayloadLength() - 14);
            return new ImageResourceSegment(segment.GetOffset(), blocks, segment.GetFlags());
        }

        // null means no APP13 segment, and GetImageResources turns it into an empty array.
        return null;
    }

    private void CheckAbility(List<PacketHeader> list)
    {
        // Only a single matching segment is supported.
        if (list.Count > 1)
        {
            throw new GalnoRasMetadataException(StringTable.GetTagName(-510293905));
        }
    }
}
