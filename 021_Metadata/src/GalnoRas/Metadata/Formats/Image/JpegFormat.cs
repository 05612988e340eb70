using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Interfaces;
using GalnoRas.Metadata.Standards.Exif;
using GalnoRas.Metadata.Standards.Exif.Jpeg;
using GalnoRas.Metadata.Tools;
using GalnoRas.Metadata.Xmp;
using System;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Jpeg formats.
    /// </summary>
    public sealed class JpegFormat : ImageFormat, IExif, IXmp
    {
        /// <summary>
        /// This is the JPEG start-of-image marker. InitFormat rejects any stream that does not
        /// begin with these two bytes.
        /// </summary>
        internal static readonly byte[] JpegStreamStart = { 0xFF, 0xD8 };

        private static readonly Encoding DefaultEncoding = Encoding.UTF8;

        #region Properties

        /// <summary>
        /// Gets document type.
        /// </summary>
        public override DocumentType Type
        {
            get
            {
                return DocumentType.Jpeg;
            }
        }

        #region IXmp Members

        /// <summary>
        /// Gets whether format has Xmp data.
        /// </summary>
        public bool HasXmp
        {
            get
            {
                return this.jpegFile.HasXmp();
            }
        }

        #endregion

        #endregion

        #region Fields

        /// <summary>
        /// JPEG reader and writer.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private JpegReaderWriter jpegFile;

        #endregion

        #region Methods

        #region Overrided

        internal override System.Drawing.Imaging.ImageFormat SystemImageFormat
        {
            get
            {
                return System.Drawing.Imaging.ImageFormat.Jpeg;
            }
        }

        internal override bool CanForceConvert
        {
            get
            {
                return true;
            }
        }

        #endregion

        /// <summary>
        /// This replaces the System.Drawing check of the base class. A failed validation throws
        /// instead of returning false.
        /// </summary>
        internal override bool CanRead()
        {
            var jpegReader = new JpegValidator();

            if (!jpegReader.Read(stream))
            {
                throw new InvalidFormatException("Given file isn't JFIF image format.");
            }

            return true;
        }

        internal override void InitFormat()
        {
            // The header has to be read from offset 0, whatever the current stream position is.
            stream.Seek(0L, SeekOrigin.Begin);
            var header = ByteHelper.ReadBytes(stream, JpegStreamStart.Length);

            if (!ByteHelper.Compare(header, JpegStreamStart))
            {
                throw new InvalidFormatException("Given file isn't JFIF image format.");
            }
            // This is reached only after the marker check passes, so jpegFile is set on every
            // instance that finished initialization.
            this.jpegFile = new JpegReaderWriter(stream);
        }

        internal override void ProcessWrite(Metadata[] metadata)
        {
            // The base writes XMP first. EXIF then goes through ExifEditor on the stream that the
            // XMP write produced.
            base.ProcessWrite(metadata);

            // check the EXIF block
            ExifMetadata exif = Metadata.GetByType(metadata, MetadataType.EXIF) as ExifMetadata;
            if (exif != null)
            {
                // Only JpegExifInfo is accepted. Other ExifInfo types cast to null, which makes
                // WriteExifInfo throw ArgumentNullException.
                SetExifInfo(exif.Data as JpegExifInfo);
            }
        }

        #region IExif Members

        /// <summary>
        /// Gets EXIF data included in JPEG file as Standards.Exif.Jpeg.JpegExifInfo.
        /// </summary>
        /// <returns>
        /// JPEG EXIF data.
        /// </returns>
        public ExifInfo GetExifInfo()
        {
            // Each call builds a fresh editor over the current stream, so it reflects the latest
            // write. Failures give null.
            try
            {
                using (var jpegReaderWriter = new ExifEditor(stream))
                {
                    return jpegReaderWriter.ReadExifInfo();
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Removes all EXIF tags from JPEG file.
        /// </summary>
        /// <returns>True if EXIF data was successfully removed.</returns>
        public bool RemoveExifInfo()
        {
            // Removal works by writing an empty JpegExifInfo. It therefore obeys the same CanWrite
            // check and returns false when writing is not allowed.
            var result = WriteExifInfo(new JpegExifInfo());
            return result;
        }

        /// <summary>
        /// Inserts ExifInfo into JPEG file.
        /// </summary>
        /// <param name="exifInfo">New EXIF data.</param>
        /// <returns>True if was succesfully inserted.</returns>
        public bool SetExifInfo(JpegExifInfo exifInfo)
        {
            return WriteExifInfo(exifInfo);
        }

        #endregion

        #region IXmp Members

        /// <summary>
        /// Gets XMP packet of JPEG file as Xmp.XmpPacketWrapper.
        /// </summary>
        /// <returns>JPEG image XMP packet.</returns>
        public XmpPacketWrapper GetXmpData()
        {
            return ReadXmpData(this.jpegFile);
        }

        /// <summary>
        /// Gets XMP properties from JPEG file as Xmp.XmpProperties
        /// </summary>
        /// <returns>XMP properties.</returns>
        public XmpProperties GetXmpProperties()
        {
            return GetXmpProperties(this.jpegFile);
        }

        /// <summary>
        /// Inserts XMP packet to JPEG file.
        /// </summary>
        /// <returns>True if was successfully inserted.</returns>
        public bool SetXmpData(XmpPacketWrapper package)
        {
            if (package == null)
            {
                throw new ArgumentNullException("package", "XMP packet cannot be null.");
            }

            if (!CanWrite())
            {
                return false;
            }

            try
            {
                this.jpegFile.Write(package);
            }
            catch (Exception e)
            {
                Log.Error(e);
                return false;
            }
            // This is reached only after a successful Write. On failure the stream is left as it
            // was.
            this.UpdateStream();

            return true;
        }

        /// <summary>
        /// Removes all XMP tags from JPEG file.
        /// </summary>
        public void RemoveXmpData()
        {
            if (!CanWrite())
            {
                return;
            }

            // With no XMP present, the stream is not rewritten.
            if (!HasXmp)
            {
                return;
            }

            try
            {
                ((IXmpEditable)this.jpegFile).RemoveXmp();
            }
            catch (Exception e)
            {
                // A failed removal is only logged, and the stream is still regenerated from
                // jpegFile below.
                Log.Error(e);
            }
            this.UpdateStream();
        }

        #endregion

        private void UpdateStream()
        {
            if (this.jpegFile != null)
            {
                // The writer's output is copied into this.stream, so stream-based readers such as
                // ExifEditor see the change.
                this.stream = StreamHelper.DuplicateStream(this.jpegFile.Write());
            }
        }

        #endregion
    }
}
