using System;
using System.IO;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Fluent
{
    /// <summary>
    /// Interface for handling the completion of the compression process and obtaining the result stream.
    /// </summary>
    public interface IConversionCompressResultCompleted
    {
        /// <summary>
        /// Provides a callback to handle the completion of the compression process.
        /// </summary>
        /// <param name="compressedDocumentStream">The callback function to receive the resulting document stream.</param>
        /// <returns>Continuing conversion operations.</returns>
        IConversionConvert OnCompressionCompleted(Action<Stream> compressedDocumentStream);
    }
}
