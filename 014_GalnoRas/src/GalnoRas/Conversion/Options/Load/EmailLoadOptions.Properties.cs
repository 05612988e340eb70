using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Specifies the email format of the input document
    /// </summary>
    [Serializable]
    public sealed partial class EmailLoadOptions : LoadOptions, IDocumentsContainerLoadOptions
    {
        /// <summary>
        /// Gets load options properties and their values.
        /// </summary>
        /// <returns>Key-value pairs with load options properties.</returns> 
        protected internal override IEnumerable<object> GetProperties()
        {
            // The order here is the comparison order; a new e-mail setting must be appended, not
            // inserted, to keep the sequence stable.
            yield return Format;
            yield return DisplayHeader;
            yield return this.DisplayFromEmailAddress;
            yield return this.DisplayToEmailAddress;
            yield return this.DisplayCcEmailAddress;
            yield return this.DisplayBccEmailAddress;
            yield return this.DisplayEmailAddresses;
            yield return this.TimeZoneOffset;
            yield return this.ConvertOwner;
            yield return this.ConvertOwned;
            // FieldTextMap is yielded as one object, so its equality rests on how that object
            // compares, not on its entries.
            yield return this.FieldTextMap;
            yield return this.PreserveOriginalDate;
            yield return this.Depth;
            yield return this.ResourceLoadingTimeout;
        }
    }
}
