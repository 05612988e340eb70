/*
 * Holds an image watermark as an in-memory copy of the image bytes. The bytes are read once from a
 * file and accepted only if their detected format is BMP, PNG, GIF or JPEG. Consumers read those
 * bytes through GetImageData or RenderImage. Below full opacity, RenderImage draws the image onto
 * a blank surface at the current Opacity and caches that result until Opacity changes. Size is
 * decoded lazily and cached. Each reader rewinds the stored stream, because one StreamHolder backs
 * sizing, cloning, comparison and rendering. Dispose releases both the stored bytes and any cached
 * rendering.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SelneNo;

namespace GalnoRas.Watermark.Watermarks
{
    public sealed partial class ImageWatermark : Watermark, IDisposable
    {
        /// <summary>
        /// Opacity at which renderedImage was last drawn. RenderImage compares it with Opacity to
        /// decide whether the cached rendering can be reused.
        /// </summary>
        private double renderedOpacity;

        private static readonly List<FileFormat> SupportedFormats = new List<FileFormat>()
        {
            FileFormat.Bmp, FileFormat.Png, FileFormat.Gif, FileFormat.Jpeg
        };

        public ImageWatermark(string filePath)
        {
            renderedOpacity = 1;

            ArgumentChecker.CheckNotNullOrEmpty(StringLookup.GetString(1145197764), filePath);
            // The file is opened read-only with read sharing and closed as soon as LoadStream has
            // copied its bytes, so the watermark does not keep the file open.
            using (var s = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                LoadStream(s);
            }
        }

        internal override bool IsImageBased => true;

        internal override bool HasContent => false;

        private ImageSource renderedImage;
        private Size2D? size;
        private StreamHolder imageData;

        internal StreamHolder GetImageData()
        {
            return imageData;
        }

        private void SetImageData(StreamHolder s)
        {
            imageData = s;
        }

        /// <summary>
        /// Example: at Opacity 0.5 the first call renders and caches, and a second call at 0.5
        /// returns the cached container. After Opacity becomes 0.3, the old rendering is disposed
        /// and a new one is drawn. At 1 or above, the stored bytes are returned untouched.
        /// </summary>
        internal StreamHolder RenderImage()
        {
            if (Opacity >= 1)
            {
                return GetImageData();
            }

            if (renderedImage != null)
            {
                if (renderedOpacity.Equals(Opacity))
                {
                    return renderedImage.GetRasterContainer();
                }

                renderedImage.Dispose();
            }

            int width = (int)Size.GetWidth();
            int height = (int)Size.GetHeight();

            this.renderedImage = new ImageSource(width, height);

            // The temporary watermark reads the stored stream, so the stream must start at
            // position 0.
            GetImageData().ResetPosition();

            // A temporary copy carries the requested opacity, so this instance's own settings are
            // not touched. The copy is disposed once it has been drawn.
            using (var wm = new ImageWatermark(GetImageData().GetStream()))
            {
                wm.Opacity = Opacity;
                this.renderedImage.AddWatermarkInternal(wm);
            }

            this.renderedImage.Flush();
            renderedOpacity = Opacity;

            // Rewound so the caller reads the rendered image from its start.
            this.renderedImage.GetRasterContainer().ResetPosition();

            return this.renderedImage.GetRasterContainer();
        }

        internal override Size2D Size
        {
            get
            {
                // The first read decodes the image via ImageSource and caches width and height.
                // The stream is rewound before decoding and again afterwards for the next reader.
                if (size.HasValue)
                {
                    return size.Value;
                }

                GetImageData().ResetPosition();
                using (var img = new ImageSource(GetImageData().GetStream()))
                {
                    size = new Size2D(img.GetWidth(), img.GetHeight());
                    GetImageData().ResetPosition();
                }

                return size.Value;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        internal override Watermark Clone()
        {
            GetImageData().ResetPosition();
            ImageWatermark copy = new ImageWatermark(GetImageData().GetStream());
            CopySettings(this, copy);

            return copy;
        }

        internal override bool SettingsEqual(Watermark other)
        {
            // The stream lengths are compared first, then the bytes. Two images count as equal only
            // if their content and the other settings match.
            if (!(other is ImageWatermark imageWatermark) || imageWatermark.GetImageData().GetStream().Length != GetImageData().GetStream().Length
                || !StreamContentEqual(imageWatermark.GetImageData().GetStream(), GetImageData().GetStream()))
            {
                return false;
            }

            return base.SettingsEqual(other);
        }

        /// <summary>
        /// Returns true for the same stream instance; otherwise compares byte by byte from position
        /// 0. The final read makes a longer b unequal: for a = [1,2] and b = [1,2,3], the loop ends
        /// after two matches, b still yields 3, and the result is false. The finally block restores
        /// both starting positions on every return.
        /// </summary>
        private static bool StreamContentEqual(Stream a, Stream b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            long posA = a.Position;
            long posB = b.Position;
            try
            {
                a.Position = 0;
                b.Position = 0;
                int x;
                while ((x = a.ReadByte()) != -1)
                {
                    if (x != b.ReadByte())
                    {
                        return false;
                    }
                }

                return b.ReadByte() == -1;
            }
            finally
            {
                a.Position = posA;
                b.Position = posB;
            }
        }

        internal override WatermarkPlacementBase CreateMatch(PageItemBase renderingContext)
        {
            return new ImageWatermarkDrawer(this, renderingContext);
        }

        /// <summary>
        /// With disposing false, nothing is released.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                GetImageData().Dispose();

                if (renderedImage != null)
                {
                    renderedImage.Dispose();
                }
            }
        }

        /// <summary>
        /// Copies the whole source in 32 KB chunks until Read returns 0, so the caller may close
        /// the source afterwards.
        /// </summary>
        private void LoadStream(Stream str)
        {
            var ms = new MemoryStream();

            byte[] buffer = new byte[32768]; // 32KB
            int bytesRead = str.Read(buffer, 0, buffer.Length);
            while (bytesRead > 0)
            {
                ms.Write(buffer, 0, bytesRead);
                bytesRead = str.Read(buffer, 0, buffer.Length);
            }

            ms.Position = 0;
            SetImageData(new StreamHolder(ms, true));

            // DetectFormat reads from the freshly rewound copy. The copy is already stored when an
            // unsupported format raises the ArgumentException.
            FileFormat format = ImageSource.DetectFormat(GetImageData().GetStream());

            if (!SupportedFormats.Contains(format))
            {
                throw new ArgumentException(StringLookup.GetString(1145198229));
            }
        }
    }
}
