using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Interfaces;
using GalnoRas.Metadata.Xmp;

namespace GalnoRas.Metadata.Formats.Image
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Represents GIF file format.
    /// </summary>
    public sealed partial class GifFormat : ImageFormat, IXmp
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string version;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isXmpSupported;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bt versionInfo;
        private byte screenWidth;
        private byte screenHeight;
        private int pixelAspectRatio;
        private int backgroundColorIndex;
        private int packedFields;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private j xmpHandler;
        internal static readonly Encoding TextEncoding = Encoding.UTF8;

        /// <summary>
        /// Gets the type of the document format.
        /// </summary>
        /// <value>The type of the document format.</value>
        public override DocumentType Type
        {
            get
            {
                return DocumentType.Gif;
            }
        }

        /// <summary>
        /// Indicates whether DocumentFormat instance supports XMP packet.
        /// </summary>
        /// <value><c>true</c> if this DocumentFormat instance supports the metadata embedded in XMP packet; otherwise, <c>false</c>.</value>
        public bool IsSupportedXmp
        {
            get
            {
                return isXmpSupported;
            }
        }

        /// <summary>
        /// Gets the Gif format version.
        /// </summary>
        /// <value>The Gif format version.</value>
        public string Version
        {
            get
            {
                return version;
            }
        }

        internal override System.Drawing.Imaging.ImageFormat GetNativeFormat()
        {
            return System.Drawing.Imaging.ImageFormat.Gif;
        }

        internal override bool IsNativeFormatSupported()
        {
            return true;
        }

        internal byte GetScreenWidth()
        {
            return screenWidth;
        }

        internal byte GetScreenHeight()
        {
            return screenHeight;
        }

        internal int GetPixelAspectRatio()
        {
            return pixelAspectRatio;
        }

        internal int GetBackgroundColorIndex()
        {
            return backgroundColorIndex;
        }

        internal int GetPackedFields()
        {
            return packedFields;
        }

        /// <summary>
        /// This throws rather than returning false when the check fails.
        /// </summary>
        internal override bool VerifyFormat()
        {
            gs checker = new gs();
            if (!checker.np(stream))
                throw new InvalidFormatException("Unsupported Gif file format.");
            else
                return true;
        }

        internal override void Initialize()
        {
            // Skips as many bytes as the array returned by dn.ob(712206602) holds, then reads the
            // three-character version.
            stream.Seek(dn.ob(712206602).Length, SeekOrigin.Begin);
            try
            {
                version = reader.ajn(stream, 3);
            }
            catch
            {
                // A version that cannot be read makes the whole file invalid.
                throw new InvalidFormatException("Unsupported Gif file format.");
            }
            try
            {
                versionInfo = new bt(version);
                isXmpSupported = versionInfo.lw();
            }
            catch (Exception ex)
            {
                logger.__ncd74370b7ef9d25c28d87381(ex);
            }
            // For versions without XMP support, the screen fields stay zero and xmpHandler stays
            // null. UpdateStream guards against the null.
            if (!isXmpSupported)
                return;
            // Each call consumes two bytes, keeping the stream aligned for the single-byte reads
            // that follow. The order matches the GIF logical screen descriptor: width, height,
            // packed fields, background colour index, pixel aspect ratio.
            screenWidth = reader.pr(stream, 2)[0];
            screenHeight = reader.pr(stream, 2)[0];
            packedFields = stream.ReadByte();
            backgroundColorIndex = stream.ReadByte();
            pixelAspectRatio = stream.ReadByte();
            // The handler is created while the stream sits just after the screen descriptor.
            xmpHandler = new j(stream);
            stream.Seek(stream.Length - 1L, SeekOrigin.Begin);
            stream.ReadByte();
        }

        /// <summary>
        /// Gets the XMP data contained within this Gif format instance.
        /// </summary>
        /// <returns>Extracted Gif format metadata</returns>
        /// <exception cref="GalnoRas.Metadata.Exceptions.XmpParsingException">XMP data have incorrect content.</exception>
        public XmpPacketWrapper GetXmpData()
        {
            // This also applies when the version could not be parsed, since isXmpSupported then
            // stays false.
            if (!isXmpSupported)
            {
                throw new NotSupportedException("Gif file format is old and doesn't include XMP packet. Format version: " + version);
            }
            return xd(xmpHandler);
        }

        /// <summary>
        /// Gets the XMP data contained within this DocumentFormat instance.
        /// </summary>
        /// <returns>Extracted XMP properties</returns>
        /// <exception cref="GalnoRas.Metadata.Exceptions.XmpParsingException">XMP data have incorrect content.</exception>
        public XmpProperties GetXmpProperties()
        {
            if (!isXmpSupported)
            {
                throw new NotSupportedException("Gif file format is old and doesn't include XMP packet. Format version: " + version);
            }
            return alb(xmpHandler);
        }

        /// <summary>
        /// Sets the XMP data to the Gif format instance.
        /// </summary>
        /// <param name="package">Xmp package used to update Gif format instance</param>
        /// <returns>Operation status</returns>
        /// <exception cref="GalnoRas.Metadata.Exceptions.XmpParsingException">XMP data have incorrect content.</exception>
        public bool SetXmpData(XmpPacketWrapper package)
        {
            if (!isXmpSupported)
            {
                throw new NotSupportedException("Gif file format is old and doesn't include XMP packet. Format version: " + version);
            }
            // The checks run in order: support, then null, then license. An unlicensed caller
            // passing null still gets ArgumentNullException, while a valid package returns false
            // with no change.
            if (package == null)
            {
                throw new ArgumentNullException("package");
            }
            if (!IsLicensed())
            {
                return false;
            }
            try
            {
                xmpHandler.__nf543a63f4d7c271a843fc198(package);
            }
            catch (Exception ex)
            {
                logger.__ncd74370b7ef9d25c28d87381(ex);
                return false;
            }
            UpdateStream();
            return true;
        }

        /// <summary>
        /// Removes the XMP metadata from Gif.
        /// </summary>
        public void RemoveXmpData()
        {
            // Unlike SetXmpData, this is a silent no-op for unsupported versions or without a
            // license.
            if (!IsSupportedXmp || !IsLicensed())
            {
                return;
            }
            try
            {
                xmpHandler.__nf543a63f4d7c271a843fc198();
            }
            catch (Exception ex)
            {
                logger.__ncd74370b7ef9d25c28d87381(ex);
            }
            UpdateStream();
        }

        private void UpdateStream()
        {
            if (xmpHandler != null)
            {
                stream = xmpHandler.um();
            }
        }
    }
}
