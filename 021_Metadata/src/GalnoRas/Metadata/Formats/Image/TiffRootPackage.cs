using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Options;
using GalnoRas.Metadata.Standards.Exif;
using GalnoRas.Metadata.Standards.Iptc;
using GalnoRas.Metadata.Standards.Xmp;
using System.IO;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Describes metadata of TIFF image format.
    /// </summary>
    public partial class TiffRootPackage : ImageRootPackage, IXmp, IExif, IIptc
    {
        private readonly ByteOrder byteOrder;
        private readonly DescriptorDictionary descriptors = new MetadataCollection();
        /// <summary>
        /// Initializes a new instance of the <see cref="TiffRootPackage" /> class.
        /// </summary>
        /// <param name="stream">The stream that contains file data.</param>
        /// <param name="byteOrder">The byte order.</param>
        internal TiffRootPackage(Stream stream, ByteOrder byteOrder)
            : base(stream)
        {
            this.byteOrder = byteOrder;

            // The XMP accessor reads the stream passed to the constructor. The EXIF and IPTC
            // handlers read the base package's content stream.
            GetLocator().Register(new TiffXmpAccessor(stream));
            GetLocator().Register(new TiffExifHandler(GetContentStream()));
            GetLocator().Register(new IptcTiffAccessor(GetContentStream()));

            // Each package property is bound to a getter, so XmpPackage, ExifPackage and
            // IptcPackage are read through GetValue.
            RegisterProperty(XMPPACKAGE, GetXmp, false);
            RegisterProperty(EXIFPACKAGE, GetExif, false);
            RegisterProperty(IPTCPACKAGE, GetIptc, false);
        }
        /// <summary>
        /// Gets the XMP package.
        /// </summary>
        /// <value>
        /// The XMP package.
        /// </value>
        public XmpPacketWrapper XmpPackage { get { return GetValue(XMPPACKAGE).ToClass<XmpPacketWrapper>(); } }

        /// <summary>
        /// Gets the EXIF package.
        /// </summary>
        /// <value>
        /// The EXIF package.
        /// </value>
        public ExifPackage ExifPackage { get { return GetValue(EXIFPACKAGE).ToClass<ExifPackage>(); } }

        /// <summary>
        /// Gets the IPTC package.
        /// </summary>
        /// <value>
        /// The IPTC package.
        /// </value>
        public IptcRecordSet IptcPackage { get { return GetValue(IPTCPACKAGE).ToClass<IptcRecordSet>(); } }

        internal override FileFormat Format => FileFormat.Tiff;

        internal override string FormatMimeType => "image/tiff";

        /// <summary>
        /// Fixed at construction and never changed afterwards.
        /// </summary>
        internal override ByteOrder ByteOrder => byteOrder;

        internal override PagePreviewer CreatePreview(PreviewOptions options)
        {
            // The loaded image is cast to TiffImage. If the loader returns another image type, an
            // InvalidCastException is thrown.
            return new TiffPagePreview(options, (SelneNo.FileFormats.Tiff.TiffImage)GetImageLoader().GetImage());
        }

        /// <summary>
        /// Gets the sizes of the image pages.
        /// </summary>
        internal override ReadOnlyList<PageInfo> SupportsWriting()
        {
            // Builds one PageInfo per TIFF frame, in frame order, with the frame index as the page
            // number. A three-frame image gives pages 0, 1 and 2.
            var result = new ReadOnlyList<PageInfo>();
            var tiff = (SelneNo.FileFormats.Tiff.TiffImage)GetImageLoader().GetImage();

            for (var i = 0; i < tiff.Frames.Length; i++)
            {
                var frame = tiff.Frames[i];
                result.AddItem(new PageInfo(frame.Width, frame.Height, i));
            }

            return result;
        }
    }
}
