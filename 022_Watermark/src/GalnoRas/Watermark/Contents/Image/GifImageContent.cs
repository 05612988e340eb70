/*
 * Loads a GIF as a multiframe image and exposes its frame blocks as a frame collection, which also
 * serves as the watermark container. The constructor turns on automatic palette adjustment on the
 * underlying image. A watermark goes to the whole image or to one frame, chosen by the options'
 * frame index. Previews are computed from the underlying GifImage.
 */
using SelneNo.FileFormats.Gif;
using SelneNo.FileFormats.Gif.Blocks;
using GalnoRas.Watermark.Common;
using GalnoRas.Watermark.Internal;
using GalnoRas.Watermark.Options;
using GalnoRas.Watermark.Options.Image;
using System.IO;

namespace GalnoRas.Watermark.Contents.Image
{
    /// <summary>
    /// Gif file content.
    /// </summary>
    public sealed class GifImageContent : MultiframeImageContent
    {
        /// <summary>
        /// Create new instance.
        /// </summary>
        /// <param name="source">File content source stream.</param>
        /// <param name="context">File content context.</param>
        /// <param name="loadOptions">File load options.</param>
        /// <param name="settings">Watermarker settings.</param>
        internal GifImageContent(StreamHolder source, ContentContext<ScopeItem> context, GifImageLoadOptions loadOptions, WatermarkerSettings settings)
            : base(source, context, FileType.GIF, loadOptions, settings)
        {
            // The adapter's image is cast to GifImage, and its blocks are filtered down to frame
            // blocks, which become the frame collection.
            GifImage image = (GifImage)this.GetImageAdapter().LockInternalImage();
            GifFrameBlock[] frames = GifBlockHelper.GetFrameBlocks(image.Blocks);
            image.AutoAdjustPalette = true;
            this.SetFrames(new ImageFrameCollection(this, frames, context));
            // The frames must be set before they can serve as the container.
            this.SetContainer(this.Frames);
        }

        internal override void Save3(string outputFilePath)
        {
            // Without explicit options, saving uses new GifImageSaveOptions through the base
            // overload.
            base.Save2(outputFilePath, new GifImageSaveOptions());
        }

        internal override void Save5(Stream outputStream)
        {
            base.Save4(outputStream, new GifImageSaveOptions());
        }

        internal override AddWatermarkResult AddWatermark(Watermark watermark, WatermarkOptions options)
        {
            // GIF-specific options are tested before the general multiframe ones. A FrameIndex of
            // -1 watermarks the whole image, and any other value selects that frame; for example,
            // index 2 sends the watermark to the third frame only.
            if (options is GifImageWatermarkOptions)
            {
                GifImageWatermarkOptions gifOptions = (GifImageWatermarkOptions)options;
                if (gifOptions.FrameIndex == -1)
                {
                    return this.AddWatermarkInternal(watermark);
                }
                else
                {
                    return this.Frames[gifOptions.FrameIndex].AddWatermarkInternal(watermark);
                }
            }
            else if (options is MultiframeImageWatermarkOptions)
            {
                MultiframeImageWatermarkOptions multiframeOptions = (MultiframeImageWatermarkOptions)options;
                if (multiframeOptions.FrameIndex == -1)
                {
                    return this.AddWatermarkInternal(watermark);
                }
                else
                {
                    return this.Frames[multiframeOptions.FrameIndex].AddWatermarkInternal(watermark);
                }
            }
            else
            {
                // Any other options type, including null, watermarks the whole image.
                return this.AddWatermarkInternal(watermark);
            }
        }

        internal override void AddGraphicsPath(PreviewOptions options)
        {
            GifImage image = (GifImage)this.GetImageAdapter().LockInternalImage();
            GifPreview preview = new GifPreview(options, image);
            preview.UpdatePreviewInformation();
        }
    }
}
