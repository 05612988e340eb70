/*
 * Names the values whose combination decides PdfOptions equality: output format, PDF/A removal,
 * zoom, linearization, grayscale and three nested option groups.
 */
namespace GalnoRas.Conversion.Options.Convert
{
    using GalnoRas.Conversion.Contracts;
    using GalnoRas.Conversion.Internal.Logging;
    using GalnoRas.Conversion.FileTypes;
    using System;
    using System.Collections.Generic;
    #pragma warning disable 1591

    /// <summary>
    /// PDF document options
    /// </summary>
    [Serializable] 
    public sealed partial class PdfOptions : ValueObject
    {
        /// <summary>
        /// Gets the components used for equality comparison.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return PdfFormat;
            yield return RemovePdfACompliance;
            yield return Zoom;
            yield return Linearize;
            // The optimization, formatting and document-info settings are each yielded as a single
            // object, so that object's own equality, not its individual fields, decides this
            // component.
            yield return OptimizationOptions;
            yield return Grayscale;
            yield return FormattingOptions;
            yield return DocumentInfo;
        }
    }
}
