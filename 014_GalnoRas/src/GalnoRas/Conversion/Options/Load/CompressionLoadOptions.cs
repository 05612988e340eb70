using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    ///     Represents archive (zip) loading options
    /// </summary>
    [Serializable]
    public sealed partial class CompressionLoadOptions : LoadOptions, IDocumentsContainerLoadOptions
    {
        /// <summary>
        ///     Provides a sequence to iterate over property values.
        /// </summary>
        /// <returns>The <see cref="IEnumerable{T}" /> instance of type <c>object</c>.</returns>
        public override IEnumerable<object> GetEnumerator()
        {
            // Every value that affects how the archive is opened must appear here, so two archive
            // options that differ in depth or password never compare as equal.
            yield return Format;
            yield return ConvertOwner;
            yield return ConvertOwned;
            yield return Depth;
            yield return Password;
        }
    }
}
