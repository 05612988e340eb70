/*
 * Locates, writes and removes JPEG marker segments in the active stream. ReadSegments scans from
 * the start of the stream up to the start-of-scan marker. It records start-of-image and APPn
 * segments as headers holding offset, marker and length field. The find and offset helpers filter
 * those headers by marker and leading tag string, or pick an insertion point after them. Every
 * lookup rescans the stream and moves its position, so callers should not rely on the position
 * between calls.
 */
using GalnoRas.Metadata.Exceptions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal class JpegSegmentReader : BinaryStreamBase
{
    /// <summary>
    /// With the four marker and length bytes, 65531 payload bytes make a whole segment of 65535,
    /// the largest value the ushort size cast in WriteSegment can hold.
    /// </summary>
    private const int MaxSegmentDataSize = 65531;

    internal static readonly Encoding Utf8 = Encoding.UTF8;

    internal PacketHeader WriteSegment(long offset, JpegMarker marker, byte[] data)
    {
        if (data.Length > MaxSegmentDataSize)
            throw CreateException();

        // Two marker bytes plus two length bytes; the length field written below counts itself but
        // not the marker, hence data.Length + 2 there.
        int size = 4 + data.Length;
        GetConverter().ValidateRange(ActiveStream, offset, offset + size);
        ActiveStream.Seek(offset, SeekOrigin.Begin);
        ActiveStream.WriteByte(0xFF);
        ActiveStream.WriteByte((byte)marker);
        GetConverter().WriteUInt16(ActiveStream, (ushort)(data.Length + 2));
        GetConverter().WriteBytes(ActiveStream, data);
        return new PacketHeader(offset, marker, (ushort)size);
    }

    internal void UpdateSegment(PacketHeader segment)
    {
        // Deletes GetFlags() + 2 bytes from the segment start; for a header from ReadSegments that
        // is the two marker bytes plus the length field's count.
        GetConverter().RemoveRange(ActiveStream, segment.GetOffset(), (long)(segment.GetFlags() + 2));
    }

    internal List<PacketHeader> ReadSegments()
    {
        List<PacketHeader> segments = new List<PacketHeader>();
        JpegMarker marker;
        ActiveStream.Seek(0, SeekOrigin.Begin);

        // Loops while at least two bytes remain for a marker read.
        while (ActiveStream.Position < ActiveStream.Length - 1)
        {
            long offset = ActiveStream.Position;
            ushort sign = GetConverter().ReadUInt16(ActiveStream, 2);

            if (CharFlagTable.HasFlag(sign))
            {
                marker = CharFlagTable.ToCharClass(sign);
                // Entropy-coded image data follows start-of-scan, so the scan stops here and no
                // later markers are listed.
                if (marker == JpegMarker.StartOfScan)
                {
                    break;
                }

                ushort size = 0;
                // Markers passing this check carry a length field; the rest keep size 0, so
                // nothing is skipped after them.
                if (CharFlagTable.IsNotFlagged(sign))
                {
                    if (ActiveStream.Length - ActiveStream.Position < 2)
                        throw new InvalidFormatException(StringTable.GetTagName(-510293719));

                    size = GetConverter().ReadUInt16(ActiveStream, 2);
                    // The length counts its own two bytes, so values below 2 are malformed.
                    if (size < 2)
                        throw new InvalidFormatException(StringTable.GetTagName(-510293719));
                }

                // Only APP0 to APP15 (0xE0 to 0xEF) and start-of-image are kept; other segments
                // are skipped without being recorded.
                if (((byte)marker >= 0xE0 && (byte)marker <= 0xEF) ||
                    (marker == JpegMarker.StartOfImage))
                {
                    segments.Add(new PacketHeader(offset, marker, size));
                }

                // Skip payload.
                if (size > 0)
                {
                    // The length field has already been read, so two is taken off: a length of 16
                    // read ending at position 22 puts the next marker at 36.
                    long nextMarkerOffset = ActiveStream.Position + size - 2;
                    if (nextMarkerOffset > ActiveStream.Length)
                        throw new InvalidFormatException(StringTable.GetTagName(-510293719));

                    ActiveStream.Position = nextMarkerOffset;
                }
            }
            else
            {
                // Not a recognized marker: stepping back one byte after the two-byte read advances
                // the scan by a single byte, so markers at odd offsets are still found.
                ActiveStream.Position -= 1;
            }
        }

        return segments;
    }

    internal List<PacketHeader> FindSegments(JpegMarker marker, String tag)
    {
        return FilterSegments(ReadSegments(), marker, tag);
    }

    internal PacketHeader FindFirstSegment(JpegMarker marker, String tag)
    {
        List<PacketHeader> segments = ReadSegments();
        List<PacketHeader> result = FilterSegments(segments, marker, tag);
        // Returns null when no segment matches.
        return result.Count > 0 ? result[0] : null;
    }

    protected List<PacketHeader> FilterSegments(List<PacketHeader> segments, JpegMarker marker, String tag)
    {
        List<PacketHeader> result = new List<PacketHeader>();
        foreach (var current in segments)
        {
            if (current.GetSource() != marker)
                continue;

            // The payload, the length minus its own two bytes, must be at least as long as the tag
            // before the tag is read and compared by exact string equality.
            if (current.GetFlags() - 2 >= tag.Length)
            {
                ActiveStream.Seek(current.GetEndOffset() + 2, SeekOrigin.Begin);
                if (GetConverter().ReadString(ActiveStream, tag.Length) == tag)
                {
                    result.Add(current);
                }
            }
        }

        return result;
    }

    protected long GetSegmentOffset(List<JpegMarker> markers)
    {
        List<PacketHeader> availableSegments = ReadSegments();
        return FindSegmentOffset(availableSegments, markers);            
    }

    protected GalnoRasMetadataException CreateException()
    {
        return new GalnoRasMetadataException(string.Format(StringTable.GetTagName(-510293740), MaxSegmentDataSize));
    }

    protected long FindSegmentOffset(List<PacketHeader> segments, List<JpegMarker> markerkeys)
    {
        // The first header is the fallback and is skipped by the loop; an empty list throws when
        // indexed. The last later segment whose marker is listed wins.
        PacketHeader target = segments[0];
        for (int i = 1; i < segments.Count; i++)
        {
            if (markerkeys.Contains(segments[i].GetSource()))
            {
                target = segments[i];
            }
        }

        return CalculateOffset(target);
    }

    private long CalculateOffset(PacketHeader segment)
    {
        // End of the segment: marker bytes plus the length value. A segment at 20 with length 16
        // ends at 38; a start-of-image header with size 0 gives the offset just past its two
        // bytes.
        return segment.GetOffset() + 2 + segment.GetFlags();
    }
}
