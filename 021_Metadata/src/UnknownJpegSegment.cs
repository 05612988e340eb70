/*
 * Keeps an unrecognized JPEG segment's raw bytes as its property value and rejects null bytes.
 */
using GalnoRas.Metadata.Common;

internal sealed class UnknownJpegSegment : MetadataEntryBase
{
    public UnknownJpegSegment(int offset, int segmentMarker, string name, byte[] bytes) : base(offset, segmentMarker, name, bytes, BlockFlags.None)
    {
        ArgumentGuard.ThrowIfNull(bytes, nameof(bytes));
        propertyValue = new PropertyValue(bytes);
    }
}
