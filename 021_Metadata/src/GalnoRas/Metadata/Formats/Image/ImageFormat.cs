/*
 * Serves as the shared base for image formats, adding to FormatBase a format check that can decode
 * through System.Drawing, XMP and EXIF handling, and static loaders. Subclasses opt into metadata
 * by implementing IXmp or IExif; GetMetadata, ProcessWrite and CleanMetadata test for those
 * interfaces at run time and dispatch to them. XMP reads go through an IXmpEditable supplied by
 * the subclass. EXIF writes rebuild the inherited stream from an ExifEditor's output, so later
 * readers see the updated bytes. The FromFile and FromStream loaders funnel into
 * FormatFactory.RecognizeFormat and accept the result only if it is an ImageFormat.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Interfaces;
using GalnoRas.Metadata.Standards.Exif;
using GalnoRas.Metadata.Standards.Xmp;
using GalnoRas.Metadata.Tools;
using GalnoRas.Metadata.Xmp;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Represents image formats: Jpeg, Png.
    /// </summary>
    public abstract class ImageFormat : FormatBase
    {
        /// <summary>
        /// Passed to the reader/writer as its optional argument whenever CanWrite is false; because
        /// it is static and writable, one assignment changes it for every instance.
        /// </summary>
        internal static int ForceConvertFormat = 2;

        /// <summary>
        /// Internal rest format checker.
        /// </summary>
        /// <returns>True if can read</returns>
        internal override bool CanRead()
        {
            // Both conditions must hold for the System.Drawing check to run; otherwise the
            // FormatBase check decides.
            if (CanForceConvert && SystemImageFormat != null)
            {
                try
                {
                    using (System.Drawing.Image image = System.Drawing.Image.FromStream(stream))
                    {
                        // Succeeds only when the decoded image's raw format matches the subclass's
                        // expected format, so a readable image of another type still yields false.
                        return image.RawFormat.Equals(SystemImageFormat);
                    }
                }
                catch (Exception e)
                {
                    // Any decode failure, such as bytes System.Drawing cannot parse, is logged and
                    // reported as unreadable rather than thrown.
                    Log.Error(string.Concat("Format incorect: ", e.Message));
                    return false;
                }
            }
            else
            {
                return base.CanRead();
            }
        }

        /// <summary>
        /// Inserts all relative metadata to image format.
        /// </summary>
        /// <param name="metadata">Metadata array (only XMP and EXIF supported now).</param>
        internal override void ProcessWrite(Metadata[] metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException("metadata");
            }

            // Only XMP is handled here; EXIF is left to subclasses such as JpegFormat, which call
            // this first and then apply their own EXIF block. The bool returned by SetXmpData is
            // not checked.
            if (this is IXmp)
            {
                XmpMetadata xmp = Metadata.GetByType(metadata, MetadataType.XMP) as XmpMetadata;
                if (xmp != null)
                {
                    ((IXmp)this).SetXmpData(xmp.XmpPacket);
                }
            }
        }

        internal XmpPacketWrapper ReadXmpData(IXmpEditable imageReadWrite)
        {
            try
            {
                // ForceConvertFormat is handed over only when the format is not writable,
                // otherwise null. Any exception is logged and becomes a null result, which
                // GetMetadata treats as having no XMP packet.
                return imageReadWrite.ReadWrite(!CanWrite() ? (int?)ForceConvertFormat : null);
            }
            catch (Exception e)
            {
                Log.Error(e);
                return null;
            }
        }

        internal XmpProperties GetXmpProperties(IXmpEditable imageReadWrite)
        {
            try
            {
                // Uses the same argument rule and the same log-and-return-null handling as
                // ReadXmpData.
                return imageReadWrite.ReadXmpProperties(!CanWrite() ? (int?)ForceConvertFormat : null);
            }
            catch (Exception e)
            {
                Log.Error(e);
                return null;
            }
        }

        #region Private

        /// <summary>
        /// A null exifInfo throws before the CanWrite test, so even a read-only format rejects null
        /// with an exception rather than returning false.
        /// </summary>
        internal virtual bool WriteExifInfo(ExifInfo exifInfo)
        {
            if (exifInfo == null)
            {
                throw new ArgumentNullException("exifInfo", "Exif data cannot be null.");
            }

            if (!CanWrite())
            {
                return false;
            }

            try
            {
                using (var imageExifEditor = new ExifEditor(stream))
                {
                    imageExifEditor.Write(exifInfo);
                    // Write(exifInfo) stages the tags and the parameterless Write() produces the
                    // output; that output is duplicated into this.stream before the using block
                    // disposes the editor.
                    this.stream = StreamHelper.DuplicateStream(imageExifEditor.Write());
                }

                return true;
            }
            catch (Exception e)
            {
                Log.Error(e);
                return false;
            }
        }

        #endregion

        #region Publicity

        /// <summary>
        /// Gets the metadata from image format.
        /// </summary>
        /// <returns>Metadata array.</returns>
        public override Metadata[] GetMetadata()
        {
            // Order is XMP then EXIF. Each is added only if its interface is implemented and its
            // reader returns non-null, so an image with neither yields an empty array, never null.
            List<Metadata> resultMetadata = new List<Metadata>();
            if (this is IXmp)
            {
                XmpPacketWrapper xmpInformation = ((IXmp)this).GetXmpData();
                if (xmpInformation != null)
                {
                    XmpMetadata xmp = new XmpMetadata
                    {
                        XmpPacket = xmpInformation
                    };
                    resultMetadata.Add(xmp);
                }
            }
            if (this is IExif)
            {
                ExifInfo exifInfo = ((IExif)this).GetExifInfo();
                if (exifInfo != null)
                {
                    ExifMetadata exif = new ExifMetadata
                    {
                        Data = exifInfo
                    };
                    resultMetadata.Add(exif);
                }
            }
            return resultMetadata.ToArray();
        }

        /// <summary>
        /// Removes all supported metadata from format.
        /// </summary>
        public override void CleanMetadata()
        {
            // A read-only format returns quietly; the bool from RemoveExifInfo is discarded.
            if (!CanWrite())
            {
                return;
            }

            if (this is IXmp)
            {
                ((IXmp)this).RemoveXmpData();
            }
            if (this is IExif)
            {
                ((IExif)this).RemoveExifInfo();
            }
        }

        /// <summary>
        /// Loads image format from file.
        /// </summary>
        /// <param name="filename">File name.</param>
        /// <returns>Image format object.</returns>
        public static ImageFormat FromFile(string filename)
        {
            if (string.IsNullOrEmpty(filename))
            {
                throw new ArgumentNullException("filename", "Path to image file cannot be null");
            }
            // These checks throw up front; the encoding overload below opens the file directly
            // without them.
            if (!File.Exists(filename))
            {
                throw new FileNotFoundException("Cannot find image file", filename);
            }
            return FromFile(filename, Encoding.Default);
        }

        /// <summary>
        /// Loads image format from file with specified encoding for text data.
        /// </summary>
        /// <param name="filename">File name.</param>
        /// <param name="encoding">Encoding for text data.</param>
        /// <returns>Image format object.</returns>
        public static ImageFormat FromFile(string filename, Encoding encoding)
        {
            // fs is closed right after DuplicateStream returns, and the format is built from the
            // duplicate s.
            var fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
            var s = StreamHelper.DuplicateStream(fs); fs.Close();
            return FromStream(s, encoding);
        }

        /// <summary>
        /// Loads image format from stream.
        /// </summary>
        /// <param name="stream">Image stream.</param>
        /// <returns>Image format object.</returns>
        public static ImageFormat FromStream(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            return FromStream(stream, Encoding.Default);
        }

        /// <summary>
        /// Loads image format from stream with specified encoding for text data.
        /// </summary>
        /// <param name="stream">Image stream.</param>
        /// <param name="encoding">Encoding for text data.</param>
        /// <returns>Image format object.</returns>
        public static ImageFormat FromStream(Stream stream, Encoding encoding)
        {
            // Recognition may succeed with a non-image format, hence the second type check below;
            // both failures throw InvalidFormatException with distinct messages.
            var format = FormatFactory.RecognizeFormat(stream);
            if (format == null)
            {
                throw new InvalidFormatException("Cannot recognize unsupported format.");
            }
            var image = format as ImageFormat;

            if (image == null)
            {
                throw new InvalidFormatException("Loaded format is not of Image type.");
            }
            return image;
        }

        #endregion
    }
}
