/*
 * Yields the email load settings as a sequence of objects through a private iterator, one element
 * per setting, in a fixed order from format through resource loading timeout; the properties it
 * reads are declared in other parts of this partial class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Email load options
    /// </summary>
    [Serializable]
    public sealed partial class EmailLoadOptions : LoadOptions, IDocumentsContainerLoadOptions
    {
        IEnumerable<object> EnumerateOptionValues()
        {
            // Each property is read only when the caller advances the iterator to it, so an
            // element reflects the value at that moment.
            yield return this.Format;
            yield return this.DisplayHeader;
            yield return this.DisplayFromEmailAddress;
            yield return this.DisplayEmailAddress;
            yield return this.DisplayToEmailAddress;
            yield return this.DisplayCcEmailAddress;
            yield return this.DisplayBccEmailAddress;
            yield return this.TimeZoneOffset;
            yield return this.ConvertOwner;
            yield return this.ConvertOwned;
            yield return this.FieldTextMap;
            yield return this.PreserveOriginalDate;
            yield return this.Depth;
            yield return this.ResourceLoadingTimeout;
        }
    }
}
