namespace GalnoRas.Conversion.Options.Convert
{
    #pragma warning disable 1591
    using GalnoRas.Conversion.Contracts;
    using GalnoRas.Conversion.Internal.Logging;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// PDF optimization options.
    /// Allow you to decrease file size using different optimization methods. 
    /// For example, you can remove duplicate images or compress within images.
    /// These methods are useful for optimizing PDF docs that are going to be displayed to users over the internet, 
    /// since this allows them to load and display more quickly.
    /// </summary>
    [Serializable]
    public sealed partial class PdfOptimizationOptions : ValueObject
    {
        /// <summary>
        /// Gets the components used for equality comparison.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // All the optimization switches below decide equality, including the image quality
            // level and the font subset strategy.
            yield return LinkDuplicateStreams;
            yield return RemoveUnusedObjects;
            yield return RemoveUnusedStreams;
            yield return CompressImages;
            yield return ImageQuality;
            // UnembedFonts and FontSubsetStrategy are separate components, so two objects that
            // differ in only one of them are not equal.
            yield return UnembedFonts;
            yield return FontSubsetStrategy;
        }
    }
}
