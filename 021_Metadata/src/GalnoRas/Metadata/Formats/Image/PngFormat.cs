/*
 * Implements the PNG image format with XMP as its only metadata. Because it implements IXmp but
 * not IExif, the base GetMetadata and CleanMetadata handle XMP alone. InitFormat rewinds the
 * stream and wraps it in a PngReaderWriter, which each XMP method then reads or edits. After a
 * change, UpdateStream sets the inherited stream to the writer's output so later reads and saves
 * see the new bytes.
 */
using System;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Interfaces;
using GalnoRas.Metadata.Tools;
using GalnoRas.Metadata.Xmp;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Png formats.
    /// </summary>
    public sealed class PngFormat : ImageFormat, IXmp
    {
        internal static readonly byte[] PngStreamStart;

        internal static readonly Encoding DefaultEncoding;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PngReaderWriter png;

        #region Properties

        /// <summary>
        /// Gets document type.
        /// </summary>
        public override DocumentType Type
        {
            get
            {
                return DocumentType.Png;
            }
        }

        #endregion

        #region Methods

        #region Overrided

        internal override System.Drawing.Imaging.ImageFormat SystemImageFormat
        {
            get
            {
                return System.Drawing.Imaging.ImageFormat.Png;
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
        /// Replaces the base System.Drawing check entirely: a failed validation throws
        /// InvalidFormatException instead of returning false, so this method never returns false.
        /// </summary>
        internal override bool CanRead()
        {
            var pngReader = new PngValidator();

            if (!pngReader.Read(stream))
            {
                throw new InvalidFormatException("Given file isn't Png image format.");
            }

            return true;
        }

        /// <summary>
        /// png stays null until this runs; the rewind makes PngReaderWriter start from the first
        /// byte whatever position earlier checks left.
        /// </summary>
        internal override void InitFormat()
        {
            this.stream.Seek(0L, SeekOrigin.Begin);
            this.png = new PngReaderWriter(stream);
        }

        #region Xmp

        /// <summary>
        /// Gets XMP packet of Png file as Xmp.XmpPacketWrapper.
        /// </summary>
        /// <returns>Png image XMP packet.</returns>
        public XmpPacketWrapper GetXmpData()
        {
            return ReadXmpData(this.png);
        }

        /// <summary>
        /// Gets XMP properties from Png file as Xmp.XmpProperties
        /// </summary>
        /// <returns>XMP properties.</returns>
        public XmpProperties GetXmpProperties()
        {
            return GetXmpProperties(this.png);
        }

        /// <summary>
        /// Inserts XMP packet to Png file.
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

            // If Write throws, the failure is logged and false is returned before UpdateStream, so
            // stream keeps its previous content.
            try
            {
                this.png.Write(package);
            }
            catch (Exception e)
            {
                Log.Error(e);
                return false;
            }
            this.UpdateStream();

            return true;
        }

        /// <summary>
        /// Removes all XMP tags from Png file.
        /// </summary>
        public void RemoveXmpData()
        {
            if (!CanWrite())
            {
                return;
            }

            // Any exception from RemoveXmp is logged, and UpdateStream runs either way, rebuilding
            // stream from png's current state.
            try
            {
                ((IXmpEditable)this.png).RemoveXmp();
            }
            catch (Exception e)
            {
                Log.Error(e);
            }
            this.UpdateStream();
        }

        #endregion

        /// <summary>
        /// Assigns png.Write()'s result to stream directly; does nothing while png is null.
        /// </summary>
        private void UpdateStream()
        {
            if (this.png!=null)
            {
                stream = this.png.Write();
            }
        }

        #endregion
    }
}
