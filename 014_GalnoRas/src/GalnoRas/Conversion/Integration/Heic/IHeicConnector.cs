using System.IO;
using System.Linq;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Integration.Heic
{
    /// <summary>
    /// Heic processing connector. It allows to connect any find library to process HEIC files operations supported by GalnoRas.Conversion API.
    /// </summary>
    public interface IHeicConnector
    {
        /// <summary>
        /// Extracts bitmap metadata from HEIC image stream via Heic Connector.
        /// </summary>
        /// <param name="heicStream">Input image stream <see cref="Stream"/>.</param>
        /// <returns>Heic image bitmap info.</returns>
        BitmapInfo GetBitmapInfo(Stream heicStream);
    }
}
