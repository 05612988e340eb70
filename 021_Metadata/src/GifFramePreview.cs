/*
 * Serves each GIF frame as its own preview page. The page count is the number of frame blocks,
 * gathered once from the image's blocks and kept. To render a page, it swaps the shared Cache
 * settings for the options' values and sets the image's active frame to the requested frame. It
 * then saves that frame's bounds to the output, restores the active frame and resizes the result.
 * The original cache settings are put back in a finally block.
 */
using System.IO;
using System.Runtime.CompilerServices;

using SelneNo;
using SelneNo.FileFormats.Gif;
using SelneNo.FileFormats.Gif.Blocks;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Options;

internal sealed class GifFramePreview : PreviewImageWriter
{
    #region Constructors

    public GifFramePreview(PreviewOptions previewOptions, GifImage image)
        : base(previewOptions, image)
    {
        this.image = image;
    }

    #endregion

    [SpecialName]
    protected override int ExportPages()
    {
        // Only frame blocks count, so any other blocks in the image add no pages.
        return GetFrames().Count;
    }

    private readonly GifImage image;

    private ReadOnlyList<GifFrameBlock> GetFrames()
    {
        // The frame list is built on the first call only, and every later call reuses it.
        if (this.frames == null)
        {
            this.frames = GetFrames(this.image.Blocks);
        }

        return this.frames;
    }

    protected override void RenderPage(int pageIndex, Stream output)
    {
        // These are shared settings, so their old values are saved here and restored in the
        // finally block, even when saving throws.
        var cacheType = Cache.CacheType;
        var cacheFolder = Cache.CacheFolder;
        var maxDiskSpaceForCache = Cache.MaxDiskSpaceForCache;
        var maxMemoryForCache = Cache.MaxMemoryForCache;

        try
        {
        Cache.CacheType = CacheType.CacheAndSwap;
        Cache.CacheFolder = GetOptions().CacheFolder;
        Cache.MaxDiskSpaceForCache = GetOptions().MaxDiskSpaceForCache;
        Cache.MaxMemoryForCache = GetOptions().MaxMemoryForCache;

        using (var options = CreateImageOptions())
        {
            var activeFrame = this.image.ActiveFrame;
            // Page numbers start at 1, so page 1 maps to frames[0], and page 0 would fall outside
            // the list.
            this.image.ActiveFrame = this.GetFrames()[pageIndex - 1];
            try
            {
                this.image.Save(output, options, this.image.ActiveFrame.Bounds);
            }
            finally
            {
                // Restoring the active frame keeps the image as it was before this page was
                // rendered.
                this.image.ActiveFrame = activeFrame;
            }

            ResizeImage(output);
        }
        }
        finally
        {
            Cache.CacheType = cacheType;
            Cache.CacheFolder = cacheFolder;
            Cache.MaxDiskSpaceForCache = maxDiskSpaceForCache;
            Cache.MaxMemoryForCache = maxMemoryForCache;
        }
    }

    /// <summary>
    /// Keeps the frame blocks in their original order.
    /// </summary>
    private static ReadOnlyList<GifFrameBlock> GetFrames(IGifBlock[] blocks)
    {
        var result = new ReadOnlyList<GifFrameBlock>();
        foreach (var block in blocks)
        {
            var frameBlock = block as GifFrameBlock;
            if (frameBlock != null)
                result.AddItem(frameBlock);
        }

        return result;
    }

    private ReadOnlyList<GifFrameBlock> frames;
}
