/*
 * Yields fourteen email option values in a fixed order, starting with the format and ending with
 * the resource loading timeout. Because the method is an iterator, each value is read only when
 * the caller advances to it, not when the method is called.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents load options for Email files.
    /// </summary>
    [Serializable]
    public sealed partial class EmailLoadOptions : LoadOptions, IFontSubstituteLoadOptions, IDocumentsContainerLoadOptions
    {
        /// <inheritdoc/>
        public override IEnumerable<object> GetEnumerator()
        {
            yield return Format;
            yield return DisplayHeader;
            yield return DisplayFromEmailAddress;
            yield return DisplayToEmailAddress;
            yield return DisplayCcEmailAddress;
            yield return DisplayBccEmailAddress;
            yield return DisplayEmailAddresses;
            yield return TimeZoneOffset;
            yield return ConvertOwner;
            yield return ConvertOwned;
            // The field text map goes out as a single item, not as its individual entries.
            yield return FieldTextMap;
            yield return PreserveOriginalDate;
            yield return Depth;
            yield return ResourceLoadingTimeout;
        }
    }
}
