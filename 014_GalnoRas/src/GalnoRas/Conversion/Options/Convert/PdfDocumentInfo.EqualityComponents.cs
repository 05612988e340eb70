/*
 * Lists the PDF metadata values, the author, creator, producer, subject, title and keywords plus
 * creation and modification dates with their time zones, that decide when two PdfDocumentInfo
 * instances count as equal.
 */
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Internal.Logging;
using System;
using System.Collections.Generic;
namespace GalnoRas.Conversion.Options.Convert
{
    #pragma warning disable 1591

    /// <summary>
    /// PDF metadata
    /// </summary>
    [Serializable]
    public sealed partial class PdfDocumentInfo : ValueObject
    {
        /// <summary>
        /// Gets the components used for equality comparison.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Each value is read lazily, only when the caller reaches that yield while
            // enumerating, not when the method is called.
            yield return Author;
            yield return CreationDate;
            yield return CreationTimeZone;
            yield return Creator;
            yield return Keywords;
            yield return ModDate;
            yield return ModTimeZone;
            yield return Producer;
            yield return Subject;
            yield return Title;
        }
    }
}
