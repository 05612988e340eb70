using System.Drawing;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Package of GIF image type metadata.
    /// </summary>
    public partial class GifImageTypePackage : ImageTypePackage
    {
        /// <summary>
        /// The file format is fixed to Gif and the byte order to little-endian; only the version is
        /// set per instance.
        /// </summary>
        internal GifImageTypePackage(string version, string format, Size size) : base(Common.FileFormat.Gif, TypeProperty, format, size, Common.ByteOrder.LittleEndian)
        {
            SetVersion(version);
        }

        /// <summary>
        /// Gets version of the image.
        /// </summary>
        public string Version
        {
            // The version is stored as a string and read back through ToClass<string>.
            get { return GetValue(VersionProperty).ToClass<string>(); }
        }

        private void SetVersion(string value)
        {
            SetValue(VersionProperty, value);
        }
    }
}
