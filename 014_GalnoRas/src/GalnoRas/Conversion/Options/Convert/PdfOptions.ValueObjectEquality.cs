/*
 * Yields the seven PdfOptions settings as its ValueObject components, in the order listed.
 */
namespace GalnoRas.Conversion.Options.Convert
{
    using System.Collections.Generic;
    using Contracts;

    [System.Serializable]
    public sealed partial class PdfOptions : ValueObject
    {
        #region Public Methods

        public override IEnumerable<object> ValueObjectEquality()
        {
            yield return PdfFormat;
            yield return RemovePdfACompliance;
            yield return Zoom;
            yield return Linearize;
            // Nested options are yielded as whole objects; both types are ValueObjects with their
            // own ValueObjectEquality overrides.
            yield return OptimizationOptions;
            yield return Grayscale;
            yield return FormattingOptions;
        }

        #endregion
    }
}
