/*
 * Describes an embedded image whose bytes are read and written by subclasses, and which can be
 * measured, watermarked, rasterized and bound to one owning content. Width and Height decode the
 * bytes lazily and cache the size. Add requires the image to be bound first, which BindContent
 * does. ConvertToRaster turns the bytes into a raster ImageSource, rasterizing WMF and EMF vector
 * images to PNG.
 */
using System;
using System.IO;
using SelneNo;
using SelneNo.FileFormats.Emf;
using SelneNo.FileFormats.Wmf;
using SelneNo.ImageOptions;
using GalnoRas.Watermark.Contents;
using GalnoRas.Watermark.Internal;
using GalnoRas.Watermark.Exceptions;

namespace GalnoRas.Watermark.Contents.Image
{
    using GalnoRas.Watermark.Exceptions;
    using GalnoRas.Watermark.Internal;

    /// <summary>
    /// Represents image that can be integrated into another image or document.
    /// </summary>
    public abstract class WatermarkableImage : ContentPart
    {
        /// <summary>
        /// Cached size, where a zero width or height counts as not yet measured.
        /// </summary>
        private Dimensions dimensions;

        internal abstract void WriteImageBytes(byte[] bytes);

        /// <summary>
        /// Gets the height.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        public int Height
        {
            get
            {
                EnsureDimensions();
                return dimensions.GetHeight();
            }
        }

        /// <summary>
        /// GetBytes, ConvertToRaster and EnsureDimensions all get the image data through this
        /// method.
        /// </summary>
        internal abstract byte[] ReadImageBytes();

        /// <summary>
        /// Gets the width.
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        public int Width
        {
            get
            {
                EnsureDimensions();
                return dimensions.GetWidth();
            }
        }

        /// <summary>
        /// Adds watermark to the image.
        /// </summary>
        /// <param name="watermark">Watermark instance</param>
        /// <exception cref="GalnoRas.Watermark.Exceptions.DetachedImageException">Image is not attached to content</exception>
        public void Add(Watermark watermark)
        {
            // An image with no owning content is rejected before any watermark is added.
            if (GetParent() == null)
                throw new DetachedImageException();

            base.AddWatermarkInternal(watermark);
        }

        /// <summary>
        /// Gets the bytes.
        /// </summary>
        /// <returns>Image bytes</returns>
        public byte[] GetBytes() => ReadImageBytes();

        internal void BindContent(Content content)
        {
            // The first binding sets the parent. Binding again to the same content is accepted,
            // while binding to a different content throws.
            if (GetParent() == null)
                SetParent(content);

            if (!ReferenceEquals(content, GetParent()))
                throw new InvalidOperationException(StringLookup.GetString(1145198328));
        }

        internal ImageSource ConvertToRaster()
        {
            var image = new ImageSource(ReadImageBytes());
            // Raster input is returned as it is, and the caller then owns the returned adapter.
            if (image.GetRasterImage() != null)
            {
                return image;
            }

            VectorRasterizationOptions vectorOptions;
            if (image.GetImage().FileFormat == FileFormat.Wmf)
            {
                vectorOptions = new WmfRasterizationOptions();
            }
            else if (image.GetImage().FileFormat == FileFormat.Emf)
            {
                vectorOptions = new EmfRasterizationOptions();
            }
            else
            {
                // Formats that are neither raster nor WMF or EMF yield null, and the temporary
                // adapter is released first.
                image.Dispose();
                return null;
            }

            vectorOptions.BackgroundColor = SelneNo.Color.Transparent;
            // The page keeps the source's own size, so a 200x100 metafile is rasterized to a
            // 200x100 PNG with alpha over a transparent background.
            vectorOptions.PageWidth = image.GetWidth();
            vectorOptions.PageHeight = image.GetHeight();

            PngOptions imageOptions = new PngOptions
            {
                ColorType = SelneNo.FileFormats.Png.PngColorType.TruecolorWithAlpha,
                VectorRasterizationOptions = vectorOptions
            };
            var result = image.ConvertTo(imageOptions);

            // The source adapter is disposed after conversion, and only the converted result is
            // returned.
            image.Dispose();
            return result;
        }

        private void EnsureDimensions()
        {
            // The bytes are decoded only while the cached size has a zero side, so an image that
            // really measures zero is decoded again on every access.
            if (dimensions.GetWidth() == 0 || dimensions.GetHeight() == 0)
            {
                using (var stream = new MemoryStream(ReadImageBytes()))
                using (var image = new ImageSource(stream))
                {
                    dimensions = new Dimensions(image.GetWidth(), image.GetHeight());
                }
            }
        }
    }
}
