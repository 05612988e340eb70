/*
 * Lists the PdfOptimizationOptions settings, from stream linking and unused-object removal to
 * image compression, image quality and font unembedding, as its ValueObject components.
 */
namespace GalnoRas.Conversion.Options.Convert
{
    using System.Collections.Generic;
    using Contracts;

    [System.Serializable]
    public sealed partial class PdfOptimizationOptions : ValueObject
    {
        #region Public Methods

        public override IEnumerable<object> ValueObjectEquality()
        {
            yield return LinkDuplicateStreams;
            yield return RemoveUnusedObjects;
            yield return RemoveUnusedStreams;
            yield return CompressImages;
            // ImageQuality is yielded even when CompressImages is false.
            yield return ImageQuality;
            yield return UnembedFonts;
        }

        #endregion
    }
}
