namespace GalnoRas.Metadata.Interfaces
{
    using Xmp;

    /// <summary>
    /// Provides methods to work with XMP data.
    /// </summary>
    /// <version>1.0.0.0</version>
    public interface IXmp
    {
        /// <summary>
        /// Gets instance of <see cref="XmpPacketWrapper" /> that contains all XMP data.
        /// </summary>
        /// <version>1.0.0.0</version>
        XmpPacketWrapper GetXmpData();

        /// <summary>
        /// Gets copy of <see cref="XmpProperties" /> that represents simple wrapper of all XMP data.
        /// </summary>
        /// <version>1.0.0.0</version>
        XmpProperties GetXmpProperties();

        /// <summary>
        /// Sets instance of <see cref="XmpPacketWrapper" /> that contains all XMP data.
        /// </summary>
        /// <param name="package">Instance of <see cref="XmpPacketWrapper" />.</param>
        /// <version>1.0.0.0</version>
        bool SetXmpData(XmpPacketWrapper package);

        /// <summary>
        /// Remove current XMP data image.
        /// </summary>
        /// <version>1.0.0.0</version>
        void RemoveXmpData();
    }
}
