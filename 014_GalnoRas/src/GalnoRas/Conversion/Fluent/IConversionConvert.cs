using System.Threading;

namespace GalnoRas.Conversion.Fluent
{
    /// <summary>
    /// Interface for initiating the conversion process.
    /// </summary>
    public interface IConversionConvert
    {
        /// <summary>
        /// Initiates the conversion process with an optional cancellation token.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token to allow cancellation of the conversion process.</param>
        void Convert(CancellationToken cancellationToken = default);
    }
}
