using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Options.Load;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Caching;

namespace GalnoRas.Conversion.Fluent
{
    /// <summary>
    /// Provides information about all possible conversions.
    /// </summary>    
    public interface IConversionGetPossibleConversions
    {
        /// <summary>
        /// Gets an object which provides information about all possible conversions.
        /// </summary>
        PossibleConversions GetPossibleConversions();
    }
}
