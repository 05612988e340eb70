using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Pdf options.
    /// </summary>
    [Serializable]
    public sealed partial class PdfOptions : ValueObject
    {
        /// <summary>
        /// Gets or sets the Pdf format.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public PdfFormat PdfFormat { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether to remove PDF/A compliance to optimize the output PDF.
        /// If True then the conformance with PDF/A version will be removed as part of the optimization process.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public bool? RemovePdfACompliance { get; set; }
        /// <summary>
        /// Gets or sets the output PDF zoom in percents used for rendering of the PDF contents.
        /// PDF document can contain vector drawings/images and when it is scaled some fragments of the document can appear blurred/pixelized if they are represented by vector images with insufficient resolution.
        /// The default value is 100.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public float? Zoom { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether the PDF will be linearized.
        /// This property is defined to perform linearization of the output PDF.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public bool? Linearize { get; set; }
        /// <summary>
        /// Gets or sets PDF optimization options.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public PdfOptimizationOptions OptimizationOptions { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether the output document must be grayscale.
        /// If True, output document will be in grayscale.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public bool? Grayscale { get; set; }
        /// <summary>
        /// Gets or sets PDF formatting options.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public PdfFormattingOptions FormattingOptions { get; set; }
        /// <summary>
        /// Gets or sets the document information.
        /// </summary>
        [DataMember]
        [DefaultValue(null)]
        public DocumentInfoContainer DocumentInfo { get; set; }

        /// <summary>
        /// Gets enumerator for types, members, or strings that comprise equality.
        /// </summary>
        /// <returns>Returns <see cref="T:System.Collections.Generic.IEnumerator`1"/>.</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Equality runs over all eight settings in the order they are declared. Adding a
            // setting without yielding it here makes instances that differ only in that setting
            // compare equal.
            yield return PdfFormat;
            yield return RemovePdfACompliance;
            // A null Zoom differs from an explicit 100, even though 100 is described as the
            // default value.
            yield return Zoom;
            yield return Linearize;
            // The nested option objects are compared through their own equality components, so two
            // PdfOptions with separately built but matching optimization options can compare
            // equal.
            yield return OptimizationOptions;
            yield return Grayscale;
            yield return FormattingOptions;
            yield return DocumentInfo;
        }
    }
}
