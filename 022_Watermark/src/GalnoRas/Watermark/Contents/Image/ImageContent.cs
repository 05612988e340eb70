/*
 * Wraps a single image read from a stream so the watermark pipeline can measure, watermark, save,
 * preview and dispose it. The constructor loads the stream into an ImageSource adapter and
 * registers a one-item frame collection as the container. Size reads, saves and previews all go
 * through that adapter. ApplyChanges commits adapter edits before raising the change event, and
 * Dispose releases the adapter before the base content. TiffImageContent reuses this loading path
 * and then replaces the container with its own frames.
 */
namespace GalnoRas.Watermark.Contents.Image
{
    using System.Collections.Generic;
    using System.IO;
    using GalnoRas.Watermark.Common;
    using GalnoRas.Watermark.Internal;
    using GalnoRas.Watermark.Options;
    using GalnoRas.Watermark.Watermarks;
    using GalnoRas.Watermark.Options.Image;

    /// <summary>
    /// Represents image container instance
    /// </summary>
    public class ImageContent : Content
    {
        /// <summary>
        /// Set once at construction and reported unchanged by GetFileType and GetDocumentInfo.
        /// </summary>
        private readonly FileType fileType;
        private ImageSource imageAdapter;

        internal ImageContent(StreamHolder streamHolder, ContentContext<ScopeItem> context, FileType fileType, ImageLoadOptions loadOptions, WatermarkerSettings settings)
            : base(streamHolder, context, loadOptions, settings)
        {
            this.fileType = fileType;

            // The adapter must be set before the next line, which reads its image to build the
            // frame list.
            SetImageAdapter(new ImageSource(streamHolder.GetStream()));
            // The single frame gets its own ImageSource, built around the same image object that
            // the content adapter exposes.
            SetContainer(new ImageFrameCollection(this, new[] { GetImageAdapter().GetImage() }, context));
        }

        /// <summary>
        /// Gets the height of image in pixels.
        /// </summary>
        public int Height => GetImageAdapter().GetHeight();

        /// <summary>
        /// Gets the width of image in pixels.
        /// </summary>
        public int Width => GetImageAdapter().GetWidth();

        internal ImageSource GetImageAdapter() => imageAdapter;

        private void SetImageAdapter(ImageSource adapter)
        {
            imageAdapter = adapter;
        }

        internal override IDocumentInfo GetDocumentInfo()
        {
            var result = new List<PageInfo>(1);

            // A plain image is described as one page, numbered 1, sized by the adapter's current
            // width and height.
            result.Add(new PageInfo(1, Width, Height));

            return new DocumentInfo(fileType, false, 1, GetSource().GetSize(), result);
        }

        internal override FileType GetFileType() => fileType;

        internal override void ApplyChanges()
        {
            // Changes are committed before RaiseChanged, so handlers observe the committed image.
            EnsureInitialized();

            GetImageAdapter().CommitChanges();

            RaiseChanged();
        }

        internal DefaultWatermark CreateDefaultWatermark()
        {
            var font = new Font(StringLookup.GetString(1145198095), 10f);

            var result = new DefaultWatermark(StringLookup.GetString(1145198203), font)
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                ForegroundColor = Color.Red,
                SizingType = SizingType.ScaleToParentDimensions,
                ScaleFactor = 1,
                BackgroundColor = Color.White,
                Opacity = 0.3
            };

            // Portrait images get vertical text. For a 600x800 image, Height 800 is greater than
            // Width 600, so the angle becomes 90, while square or landscape images keep the
            // default angle.
            if (Height > Width)
            {
                result.RotateAngle = 90;
            }

            result.TextAlignment = TextAlignment.Center;

            return result;
        }

        internal override void OnPrepare()
        {
            AddWatermarkInternal(CreateDefaultWatermark());
        }

        /// <summary>
        /// Saving without options forwards a fresh ImageSaveOptions to the options overload; Save5
        /// does the same for streams.
        /// </summary>
        internal override void Save3(string filePath)
        {
            Save2(filePath, new ImageSaveOptions());
        }

        internal override void Save2(string filePath, SaveOptions options)
        {
            GetImageAdapter().SaveToFile(filePath, true);
        }

        internal override void Save5(Stream stream)
        {
            Save4(stream, new ImageSaveOptions());
        }

        internal override void Save4(Stream stream, SaveOptions options)
        {
            GetImageAdapter().SaveToStream(stream);
        }

        /// <summary>
        /// Releases the unmanaged resources used and, optionally, releases the managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The adapter is released only on explicit disposal and only if IsDisposed reports it
            // still open, before the base class releases its own resources.
            if (disposing && !GetImageAdapter().IsDisposed())
            {
                GetImageAdapter().Dispose();
            }

            base.Dispose(disposing);
        }

        internal override AddWatermarkResult AddWatermark(Watermark watermark, WatermarkOptions options)
        {
            // The options are not read in this override, so the watermark goes to the whole
            // content.
            return AddWatermarkInternal(watermark);
        }

        internal override void GeneratePreview(PreviewOptions previewOptions)
        {
            var o = previewOptions;
            new PreviewRenderer3(o, GetImageAdapter().GetImage()).Render();
        }
    }
}
