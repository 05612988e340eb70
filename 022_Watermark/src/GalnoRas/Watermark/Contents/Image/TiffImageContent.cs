/*
 * Loads a TIFF through the shared image path, then exposes each TIFF frame as a separate
 * ImageFrame and makes that frame list the watermark container. A watermark goes either to the
 * whole image or to one frame, chosen by the frame index in the options. Saves without options
 * default to TIFF save settings. Previews are rendered with a TIFF-specific renderer over the same
 * loaded image.
 */
namespace GalnoRas.Watermark.Contents.Image
{
    using System.IO;
    using SelneNo.FileFormats.Tiff;
    using GalnoRas.Watermark.Common;
    using GalnoRas.Watermark.Internal;
    using GalnoRas.Watermark.Options;
    using GalnoRas.Watermark.Options.Image;

    /// <summary>
    /// Represents TIFF image container instance.
    /// </summary>
    public class TiffImageContent : MultiframeImageContent
    {
        internal TiffImageContent(StreamHolder streamHolder, ContentContext<ScopeItem> context, TiffImageLoadOptions loadOptions, WatermarkerSettings settings)
            : base(streamHolder, context, FileType.TIFF, loadOptions, settings)
        {
            var image = (TiffImage)GetImageAdapter().GetImage();
            // SetFrames must precede SetContainer, since Frames reads the field it assigns. This
            // replaces the single-frame container that the base constructor registered.
            SetFrames(new ImageFrameCollection(this, image.Frames, context));
            SetContainer(Frames);
        }

        internal override void Save3(string filePath)
        {
            Save2(filePath, new TiffImageSaveOptions());
        }

        internal override void Save5(Stream stream)
        {
            Save4(stream, new TiffImageSaveOptions());
        }

        internal override AddWatermarkResult AddWatermark(Watermark watermark, WatermarkOptions options)
        {
            AddWatermarkResult result;

            // A frame index of -1 selects the whole image, and any other value indexes Frames
            // directly, so 2 targets the third frame. Options of neither type also fall back to
            // the whole image.
            if (options is TiffImageWatermarkOptions tiffOptions)
            {
                if (tiffOptions.FrameIndex == -1)
                {
                    result = AddWatermarkInternal(watermark);
                }
                else
                {
                    result = Frames[tiffOptions.FrameIndex].AddWatermarkInternal(watermark);
                }
            }
            else if (options is MultiframeImageWatermarkOptions watermarkOptions)
            {
                if (watermarkOptions.FrameIndex == -1)
                {
                    result = AddWatermarkInternal(watermark);
                }
                else
                {
                    result = Frames[watermarkOptions.FrameIndex].AddWatermarkInternal(watermark);
                }
            }
            else
            {
                result = AddWatermarkInternal(watermark);
            }

            return result;
        }

        internal override void GeneratePreview(PreviewOptions previewOptions)
        {
            var image = (TiffImage)GetImageAdapter().GetImage();
            new TiffPreviewRenderer(previewOptions, image).Render();
        }
    }
}
