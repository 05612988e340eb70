using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Options.Load;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Caching;

namespace GalnoRas.Conversion.Fluent
{
    /// <summary>
    /// Interface for getting document information.
    /// </summary>
    public interface IConversionGetDocumentInfo
    {
        /// <summary>
        /// Gets a object which provides information about the document.
        /// </summary>
        IDocumentInfo GetDocumentInfo();
    }
}
