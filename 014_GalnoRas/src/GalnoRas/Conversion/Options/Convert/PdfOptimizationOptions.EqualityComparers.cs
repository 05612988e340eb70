/*
 * Yields the six optimization settings as the components ValueObject equality compares for
 * PdfOptimizationOptions. They run from stream and object cleanup through image compression and
 * quality to font unembedding.
 */
using GalnoRas.Conversion.Contracts;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// PDF optimization options.
    /// </summary>
    [Serializable]
    public sealed partial class PdfOptimizationOptions : ValueObject
    {
        /// <summary>
        /// Equality comparer.
        /// </summary>
        protected override IEnumerable<object> EqualityComparers()
        {
            yield return LinkDuplicateStreams;
            yield return RemoveUnusedObjects;
            yield return RemoveUnusedStreams;
            yield return CompressImages;
            yield return ImageQuality;
            yield return UnembedFonts;
        }
    }
}
