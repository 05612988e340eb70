/*
 * Provides the seven components ValueObject equality compares for PdfOptions.
 */
using GalnoRas.Conversion.Contracts;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// PDF conversion options.
    /// </summary>
    [Serializable]
    public sealed partial class PdfOptions : ValueObject
    {
        /// <summary>
        /// Equality comparer.
        /// </summary>
        protected override IEnumerable<object> EqualityComparers()
        {
            yield return PdfFormat;
            yield return RemovePdfACompliance;
            yield return Zoom;
            yield return Linearize;
            // The nested optimization and formatting settings are yielded as whole objects, so
            // their comparison falls to those objects' own Equals.
            yield return OptimizationOptions;
            yield return Grayscale;
            yield return FormattingOptions;
        }
    }
}
