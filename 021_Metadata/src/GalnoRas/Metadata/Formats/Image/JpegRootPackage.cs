/*
 * Exposes JPEG metadata. The constructor registers XMP, Exif, IPTC and image-resource handlers,
 * along with five factory-backed properties that the public getters read back by key. When the
 * maker note property is built, its data is read straight from the content stream. Barcode
 * detection scans the content stream only once the package is loaded. Sanitize extends the base
 * cleanup by also removing the image resource package.
 */
using System.IO;
using System.Collections.Generic;
using GalnoRas.Metadata.Standards.Exif;
using GalnoRas.Metadata.Standards.Exif.MakerNote;
using GalnoRas.Metadata.Standards.Iptc;
using GalnoRas.Metadata.Standards.Xmp;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Represents JPEG package.
    /// Up-to-date standards supported: XMP, Exif, IPTC.
    /// </summary>
    public partial class JpegRootPackage : ImageRootPackage, IXmp, IExif, IIptc
    {
        internal JpegRootPackage(Stream stream) : base(stream)
        {
            // set standard handlers
            GetLocator().Register((IPackageHandler)new JpegXmpHandler(stream));
            // Unlike the XMP handler above, which is given the raw input stream, these handlers
            // read from GetContentStream.
            GetLocator().Register((ExifSource)new JpegExifHandler(GetContentStream()));
            GetLocator().Register((IImageMetadata)new IptcResourceHandler(GetContentStream()));
            GetLocator().Register((IImageResources)new ImageResourceReader(GetContentStream()));
            // register additional packages
            RegisterProperty("xmp", new Func<MetadataPackage>(CreateXmpPackage), false);
            RegisterProperty("exif", new Func<MetadataPackage>(CreateExifPackage), false);
            RegisterProperty("iptc", new Func<MetadataPackage>(CreateIptcPackage), false);
            // Each key here must match the string its public getter looks up, or that getter
            // resolves nothing.
            RegisterProperty("imageresourceblock", new Func<MetadataPackage>(CreateImageResourcePackage), false);
            RegisterProperty("evalmakernote", new Func<MetadataPackage>(CreateMakerNotePackage), false);
        }

        #region Public Members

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
        /// Gets metadata in IPTC format.
        /// </summary>
        public IptcRecordSet IptcPackage
        {
            get { return GetValue("iptc").ToClass<IptcRecordSet>(); }
        }

        /// <summary>
        /// Gets metadata in Image Resource Block format.
        /// </summary>
        public ImageResourcePackage ImageResourcePackage
        {
            get { return GetValue("imageresourceblock").ToClass<ImageResourcePackage>(); }
        }

        /// <summary>
        /// Gets metadata in MakerNote format.
        /// </summary>
        public MakerNotePackage MakerNotePackage
        {
            get { return GetValue("evalmakernote").ToClass<MakerNotePackage>(); }
        }

        /// <summary>
        /// Detects barcodes in the image.
        /// </summary>
        /// <returns>The detected barcode types.</returns>
        public string[] DetectBarcodeTypes()
        {
            // When IsLoaded returns false, a format exception is thrown before the scanner is
            // created.
            if (!IsLoaded())
            {
                throw ExceptionFactory2.CreateFormatException();
            }
            var barcodes = new List<string>();
            BarCodeScanner scanner = new BarCodeScanner(GetContentStream());
            // Each scan result contributes its Value text in the scanner's order. With no results,
            // the method returns an empty array.
            foreach (BarCodeResult2 barScan in scanner.ReadAll())
            {
                barcodes.Add(barScan.Value());
            }
            return barcodes.ToArray();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Removes all embedded sensitive metadata.
        /// </summary>
        /// <returns>Returns clean metadata step count.</returns>
        public override int Sanitize()
        {
            int i = 0;
            // Reading the property resolves the registered "imageresourceblock" value. When it is
            // non-null, the package is removed and counted as one step, so with a base count of 2
            // the method returns 3.
            if (ImageResourcePackage != null)
            {
                RemoveImageResourcePackage();
                i++;
            }

            // Base cleanup runs after the image resource removal, and its count is added on top.
            return i + base.Sanitize();
        }

        #endregion

        #region Protected Methods

        internal override GalnoRas.Metadata.Common.FileFormat GetFileFormat()
        {
            return FileFormat.Jpeg;
        }

        internal override string GetExtensionByFileFormat()
        {
            return ".jpeg";
        }

        internal override ByteOrder GetByteOrder()
        {
            return ByteOrder.BigEndian;
        }

        private MakerNotePackage CreateMakerNotePackage()
        {
            // A new reader over the content stream is built each time this factory runs.
            MakerNoteReader reader = new MakerNoteReader(GetContentStream());
            MakerNotePackage package = reader.ReadMakerNote();
            return package;
        }

        #endregion
    }
}
