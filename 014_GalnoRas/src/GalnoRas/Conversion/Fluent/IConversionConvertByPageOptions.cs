using GalnoRas.Conversion.Options.Convert;

namespace GalnoRas.Conversion.Fluent
{
    /// <summary>
    /// Interface for performing Convert By Page operations with specified options.
    /// </summary>
    public interface IConversionConvertByPageOptions
    {
        /// <summary>
        /// Set Convert By Page operations with specified options.
        /// </summary>
        /// <param name="convertOptions">Convert opertaion options.</param>
        /// <returns>Hierarchy of continuing conversion operations.</returns>
        IConversionByPageCompletedOrConvert WithOptions(ConvertOptions convertOptions);

        /// <summary>
        /// Set Convert By Page operations with specified options.
        /// </summary>
        /// <param name="convertOptionsProvider">Convert opertaion options provider.</param>
        /// <returns>Hierarchy of continuing conversion operations.</returns>
        IConversionByPageCompletedOrConvert WithOptions(System.Func<ConvertContext, ConvertOptions> convertOptionsProvider);
    }
}
