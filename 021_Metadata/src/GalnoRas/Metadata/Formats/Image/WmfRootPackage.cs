using System.Linq;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Internal;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Provides a root package for Windows Metafile images.
    /// Represents a root package that stores metadata packages from various metadata standards used in Windows Metafile images.
    /// </summary>
    public class WmfRootPackage : ImageRootPackage
    {
        /// <summary>
        /// Sets the Windows Metafile format, the "wmf" extension pattern and little-endian as the
        /// defaults for this package.
        /// </summary>
        internal override FileFormat GetDefaultFileFormat()
        {
            return FileFormat.Wmf;
        }

        internal override string FindFileExtensionPattern()
        {
            return "wmf";
        }

        internal override ByteOrder GetDefaultByteOrder()
        {
            return ByteOrder.LittleEndian;
        }
    }
}
