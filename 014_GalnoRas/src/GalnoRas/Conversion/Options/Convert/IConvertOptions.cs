using GalnoRas.Conversion.FileTypes;
using System;
using GalnoRas.Conversion.Caching;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Options for converting.
    /// </summary>
    public interface IConvertOptions
    {
        /// <summary>
        /// The target format to convert into
        /// </summary>
        FileType Format { get; set; }
    }
}
