using System.Linq;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Internal;
using GalnoRas.Metadata.Standards.Exif;
using GalnoRas.Metadata.Standards.Xmp;
using System.IO;
using System.Drawing;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Provides a root package for WebP images.
    /// Represents a root package that stores metadata packages from various metadata standards used in WebP images.
    /// </summary>
    public partial class WebPRootPackage : ImageRootPackage, IXmp, IExif
    {
        /// <exclude/>
        internal WebPRootPackage(Stream stream)
            : base(stream)
        {
            // The same content stream is registered twice. Each cast picks a different Register
            // overload, one as a package handler and one as an Exif source.
            GetLocator().Register((IPackageHandler) new ExifSegment(GetContentStream()));
            GetLocator().Register((ExifSource) new ExifSegment(GetContentStream()));

            // XMP and Exif packages are not built here. The registered factories create them when
            // their keys are first read.
            RegisterProperty(XmpConstants.PackageKey, new Func<MetadataPackage>(InitializeXmpPackage), false);
            RegisterProperty(ExifHelper.PackageKey, new Func<MetadataPackage>(InitializeExifPackage), false);
        }

        /// <summary>
        /// Gets metadata describing Adobe XMP container in a WebP file.
        /// </summary>
        /// <see href="https://developer.adobe.com/xmp/">Adobe XMP</see>
        public XmpPacketWrapper XmpPackage
        {
            // Gives whatever the XMP factory produced for this key.
            get { return GetValue(XmpConstants.PackageKey).ToClass<XmpPacketWrapper>(); }
        }

        /// <summary>
        /// Gets metadata stored in an Exchangeable image file format (Exif) container in a WebP file.
        /// </summary>
        public ExifPackage ExifPackage
        {
            get { return GetValue(ExifHelper.PackageKey).ToClass<ExifPackage>(); }
        }

        internal override string FindFileExtensionPattern()
        {
            return "webp";
        }

        internal override FileFormat GetDefaultFileFormat()
        {
            return FileFormat.WebP;
        }

        internal override ByteOrder GetDefaultByteOrder()
        {
            // WebP data is little-endian, so little-endian is the default byte order.
            return ByteOrder.LittleEndian;
        }

        /// <summary>
        /// Builds a new ExifSegment over the content stream on every call, so nothing is cached
        /// between calls.
        /// </summary>
        internal override Size GetImageSize()
        {
            return new ExifSegment(GetContentStream()).ThumbnailSize();
        }
    }
}
