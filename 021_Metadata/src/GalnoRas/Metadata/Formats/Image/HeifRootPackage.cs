/*
 * Describes a HEIF file. The constructor registers an XMP handler and an Exif source on the
 * content stream, plus factory-backed "xmp" and "exif" properties. The overrides fix the format,
 * the extension and big-endian byte order.
 */
using System.IO;
using System.Drawing;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Options;
using GalnoRas.Metadata.Standards.Exif;
using GalnoRas.Metadata.Standards.Xmp;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Represents HEIF package.
    /// </summary>
    public partial class HeifRootPackage : ImageRootPackage, IXmp, IExif
	{
        internal HeifRootPackage(Stream stream) : base(stream)
		{
			// register metadata handlers
			GetLocator().Register((IPackageHandler)new HeifXmpHandler(GetContentStream()));
			GetLocator().Register((ExifSource)new ExifCarrierRecord(GetContentStream()));

			// register additional packages
			RegisterProperty("xmp", new Func<MetadataPackage>(CreateXmpPackage), false);
			RegisterProperty("exif", new Func<MetadataPackage>(CreateExifPackage), false);
		}

		/// <summary>
		/// Gets metadata in XMP format.
		/// </summary>
		public XmpPacketWrapper XmpPackage
		{
			get { return GetValue("xmp").ToClass<XmpPacketWrapper>(); }
		}

		/// <summary>
		/// Gets metadata in Exif format.
		/// </summary>
		public ExifPackage ExifPackage
		{
			get { return GetValue("exif").ToClass<ExifPackage>(); }
		}

		internal override FileFormat GetFileFormat()
		{
			return FileFormat.Heif;
		}

		internal override string GetExtensionByFileFormat()
		{
			return ".heif";
		}

		internal override ByteOrder GetByteOrder()
		{
			return ByteOrder.BigEndian;
		}

		internal override Size GetImageSize()
		{
            // The zero size goes through the inherited CreateFileTypePackage into
            // ImageTypePackage, which stores only positive dimensions. Width and Height therefore
            // read back as their default 0.
            return new Size(0,0);
		}

		internal override PagePreviewer CreatePreview(PreviewOptions options)
		{
            // Previews are refused for this format instead of being decoded.
            throw CreateNotSupportedException();
		}
	}
}
