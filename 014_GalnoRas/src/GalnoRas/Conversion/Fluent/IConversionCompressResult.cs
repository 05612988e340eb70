using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

namespace GalnoRas.Conversion.Fluent
{
    /// <summary>
    /// Interface for specifying compression options for documents and continuing the compression process.
    /// </summary>
    public interface IConversionCompressResult
    {
        /// <summary>
        /// Specifies the compression options to be applied during the compression process.
        /// </summary>        
        /// <param name="options">The compression options to apply.</param>
        /// <returns>Continuing compression operations with result specifying options.</returns>
        IConversionCompressResultCompletedOrConvert Compress(CompressionConvertOptions options);
    }
}
