using System;
using GalnoRas.Conversion.Options.Convert;

namespace GalnoRas.Conversion.Fluent
{
    /// <summary>
    /// Interface for performing convert operations with specified options.
    /// </summary>
    public interface IConversionConvertOptions
    {
        /// <summary>
        /// Set convert operations with specified options.
        /// </summary>
        /// <param name="convertOptions">Convert opertaion options.</param>
        /// <returns>Hierarchy of continuing conversion operations.</returns>
        IConversionCompletedOrConvert WithOptions(ConvertOptions convertOptions);

        /// <summary>
        /// Set convert operations with specified options.
        /// </summary>
        /// <param name="convertOptionsProvider">Convert opertaion options provider.</param>
        /// <returns>Hierarchy of continuing conversion operations.</returns>
        IConversionCompletedOrConvert WithOptions(Func<ConvertContext, ConvertOptions> convertOptionsProvider);
    }
}
