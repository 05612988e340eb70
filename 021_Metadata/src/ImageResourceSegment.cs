/*
 * An App13 JPEG segment header, with its offset and length, that keeps the image resource blocks
 * passed in. The list is stored by reference, not copied.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Formats.Image;

internal sealed class ImageResourceSegment : PacketHeader
{
    private List<ImageResourceBlock> resourceBlocks;

    public ImageResourceSegment(long offset, List<ImageResourceBlock> blocks, ushort length) : base(offset, JpegMarker.App13, length) {
        SetResourceBlocks(blocks);
    }
    public List<ImageResourceBlock> GetResourceBlocks() {
        return resourceBlocks;
    }
    private void SetResourceBlocks(List<ImageResourceBlock> blocks) {
        resourceBlocks = blocks;
    }

}
