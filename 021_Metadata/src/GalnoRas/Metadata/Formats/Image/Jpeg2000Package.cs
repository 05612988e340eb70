using System.IO;
using SelneNo.FileFormats.Jpeg2000;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Exif;
using GalnoRas.Metadata.Standards.Xmp;

namespace GalnoRas.Metadata.Formats.Image
{
	/// <summary>
	/// Represents JPEG 2000 specific data.
	/// </summary>
	public class Jpeg2000Package : CustomPackage
	{
		/// <summary>
		/// The comments array is stored as given, with no copy made here.
		/// </summary>
		internal Jpeg2000Package(string[] comments) : base(MetadataType.Jpeg2000)
		{
			SetComments(comments);
		}

		/// <summary>
		/// Gets an array of a file comments.
		/// </summary>
		public string[] Comments
		{
			get { return GetValue("Comments").ToArray<string>(); }
        }

		private void SetComments(string[] comments)
		{
			SetValue("Comments", (object)comments);
		}
    }

	/// <summary>
	/// Represents JPEG 2000 root package.
	/// Up-to-date standards supported: XMP, Exif.
	/// </summary>
	public partial class Jpeg2000RootPackage : ImageRootPackage, IXmp, IExif
	{
		/// <summary>
		/// XMP and Exif handlers read the content stream. The jpeg2000 package comes from the
		/// decoded image instead.
		/// </summary>
		internal Jpeg2000RootPackage(Stream stream) : base(stream)
		{
			GetLocator().Register((IPackageHandler)new XmpPacketStorage(GetContentStream()));
			GetLocator().Register((ExifSource)new ExifMetadataReader(GetContentStream()));
			RegisterProperty("xmp", new Func<MetadataPackage>(CreateXmpPackage), false);
			RegisterProperty("exif", new Func<MetadataPackage>(CreateExifPackage), false);
			RegisterProperty("jpeg2000", new Func<MetadataPackage>(CreateJpeg2000Package), true);

		}

		#region Public Properties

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

		/// <summary>
		/// Gets metadata in JPEG 2000 format.
		/// </summary>
		public Jpeg2000Package Jpeg2000Package
		{
			get { return GetValue("jpeg2000").ToClass<Jpeg2000Package>(); }
		}

		#endregion

		internal override GalnoRas.Metadata.Common.FileFormat GetFileFormat()
		{
			return FileFormat.Jpeg2000;
		}

		internal override string GetExtensionByFileFormat()
		{
			// CreateFileTypePackage passes this value as the media type argument.
			return ".jpeg2000";
		}

		/// <summary>
		/// A constant, not read from the file.
		/// </summary>
		internal override ByteOrder GetByteOrder()
		{
			return ByteOrder.BigEndian;
		}

		/// <summary>
		/// The cast assumes the loader decoded a Jpeg2000Image. Any other image type throws
		/// InvalidCastException here.
		/// </summary>
		private Jpeg2000Package CreateJpeg2000Package()
		{
			Jpeg2000Package package = new Jpeg2000Package(((Jpeg2000Image)GetImageLoader().GetImage()).Comments);
			return package;
		}
	}
}
