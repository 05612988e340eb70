using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Options.Load;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Caching;

namespace GalnoRas.Conversion.Fluent
{
    /// <summary>
    /// Only a bool is returned. Passwords themselves go through load options such as
    /// WordProcessingLoadOptions.Password.
    /// </summary>
    public interface IConversionIsPasswordProtected
    {
        /// <summary>
        /// Get whether document is protected (encrypted) by the password.
        /// </summary>
        bool IsDocumentPasswordProtected();
    }
}
