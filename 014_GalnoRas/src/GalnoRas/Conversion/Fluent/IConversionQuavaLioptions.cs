using System;
using GalnoRas.Conversion.Options.Convert;

namespace GalnoRas.Conversion.Fluent
{
    /// <summary>
    /// Interface for performing convert operations with specified options.
    /// </summary>
    public interface IConversionQuavaLioptions
    {
        /// <summary>
        /// Set convert operations with specified options.
        /// </summary>
        /// <param name="quavaLioptions">Convert opertaion options.</param>
        /// <returns>Hierarchy of continuing conversion operations.</returns>
        IConversionCompletedOrConvert WithOptions(QuavaLioptions quavaLioptions);

        /// <summary>
        /// Set convert operations with specified options.
        /// </summary>
        /// <param name="quavaLioptionsProvider">Convert opertaion options provider.</param>
        /// <returns>Hierarchy of continuing conversion operations.</returns>
        IConversionCompletedOrConvert WithOptions(Func<ConvertContext, QuavaLioptions> quavaLioptionsProvider);
    }
}
