/*
 * Exposes PSD metadata by pairing stream-based handlers with an image loader over the same data.
 * The constructor keeps the loader, registers XMP, color, IPTC and image-resource readers on the
 * locator, and binds five named properties to reader methods. Image size, previews and the PSD
 * package all take their values from the loader's decoded image. The loader is also listed among
 * the objects to dispose. Failures while decoding are turned into this library's own exception
 * types.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Options;
using GalnoRas.Metadata.Standards.Exif;
using GalnoRas.Metadata.Standards.Xmp;
using System;
using System.Collections.Generic;
using System.Drawing;
using GalnoRas.Metadata.Standards.Iptc;

using Aspose.PSD.FileFormats.Psd;
using System.IO;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Represents Psd root package.
    /// </summary>
    public partial class PsdRootPackage : ImageRootPackage, IXmp, IIptc, IExif
    {
        private PsdImageLoader imageLoader;
        internal PsdRootPackage(Stream data) : base(data)
        {
            // The loader wraps the stream passed in, not the content stream that the handlers
            // below receive.
            SetImageLoader(new PsdImageLoader(data));
            GetLocator().Register(new XmpImageResourceHandler(GetContentStream()));
            GetLocator().Register(new PsdColorHandler(GetContentStream()));
            GetLocator().Register(new PsdIptcReader(GetContentStream()));
            GetLocator().Register(new PhotoshopImageResources(GetContentStream()));
            RegisterProperty("XmpPackage", ReadXmpPackage, false);
            RegisterProperty("ExifPackage", ReadExifPackage, false);
            RegisterProperty("IptcPackage", ReadIptcPackage, false);
            RegisterProperty("ImageResourcePackage", ReadImageResourcePackage, false);
            RegisterProperty("PsdPackage", CreatePsdPackage, true);
        }

        /// <summary>
        /// Gets the XMP package.
        /// </summary>
        public XmpPacketWrapper XmpPackage => GetValue("XmpPackage").ToClass<XmpPacketWrapper>();

        /// <summary>
        /// Gets the EXIF package.
        /// </summary>
        public ExifPackage ExifPackage => GetValue("ExifPackage").ToClass<ExifPackage>();

        /// <summary>
        /// Gets the IPTC package.
        /// </summary>
        public IptcRecordSet IptcPackage => GetValue("IptcPackage").ToClass<IptcRecordSet>();

        /// <summary>
        /// Gets the image resource package.
        /// </summary>
        public ImageResourcePackage ImageResourcePackage => GetValue("ImageResourcePackage").ToClass<ImageResourcePackage>();

        /// <summary>
        /// Gets the PSD metadata.
        /// </summary>
        public PsdPackage PsdPackage => GetValue("PsdPackage").ToClass<PsdPackage>();

        internal PsdImageLoader GetImageLoader2()
        {
            return imageLoader;
        }

        private void SetImageLoader(PsdImageLoader value)
        {
            imageLoader = value;
        }

        internal override Size GetImageSize()
        {
            try
            {
                // The loader's image is fetched once for each dimension, and any failure is mapped
                // by the catches below.
                return new Size(GetImageLoader2().GetImage().Width, GetImageLoader2().GetImage().Height);
            }
            catch (Aspose.PSD.CoreExceptions.ImageLoadException e)
            {
                // A load error keeps only its message, while other exceptions are wrapped with the
                // original as the inner exception.
                throw new GalnoRasMetadataException(e.Message);
            }
            catch (Exception e)
            {
                throw new GalnoRasMetadataException("Psd package have invalid data.", e);
            }
        }

        internal override PagePreviewer CreatePreview(PreviewOptions options)
        {
            return new PsdPreviewWriter(options, GetImageLoader2().GetImage());
        }

        internal override FileFormat FileFormat() => Common.FileFormat.Psd;

        /// <summary>
        /// Returns the image type's name, "PsdImage", rather than this class's name.
        /// </summary>
        internal override string TypeName() => nameof(PsdImage);

        internal override ByteOrder ByteOrder() => Common.ByteOrder.BigEndian;

        /// <summary>
        /// Lists the loader as an object to dispose along with this package.
        /// </summary>
        internal override IEnumerable<IDisposable> GetDisposableObjects()
        {
            yield return GetImageLoader2();
        }

        private PsdPackage CreatePsdPackage()
        {
            // Rewinds the content stream to its start before the image is requested.
            GetContentStream().Seek(0, SeekOrigin.Begin);
            try
            {
                var psdImage = (PsdImage)GetImageLoader2().GetImage();
                var psdPackage = new PsdPackage();
                psdPackage.SetHeight(psdImage.Height);
                psdPackage.SetWidth(psdImage.Width);
                psdPackage.SetPhotoshopVersion(psdImage.Version);
                psdPackage.SetChannelCount(psdImage.ChannelsCount);
                // Compression and color mode are cast by number, so each enum member matches the
                // image's value of the same number.
                psdPackage.SetCompression((PsdCompressionMethod)psdImage.Compression);
                psdPackage.SetColorMode((PsdColorMode)psdImage.ColorMode);
                psdPackage.SetLayers(ReadLayers(psdImage));
                return psdPackage;
            }
            catch (Exception)
            {
                // Any failure ends as InvalidFormatException without an inner exception. This
                // includes an image that is not a PsdImage and a layer error from ReadLayers.
                throw new InvalidFormatException("Invalid data.");
            }
        }

        private PsdLayer[] ReadLayers(PsdImage image)
        {            
            ArgumentGuard.ThrowIfNull(image, "image");
            var getLayerSection = new PsdLayerConverter();
            try
            {
                // Layer conversion errors become InvalidFormatException here, and
                // CreatePsdPackage's catch then replaces that with another exception of the same
                // kind.
                var layers = getLayerSection.ConvertLayers(image.Layers);
                return layers;
            }
            catch
            {
                throw new InvalidFormatException("Invalid data.");
            }
        }

    }
}
