using System;
using GalnoRas.Conversion.Contracts;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// EmailLoadOptions options file format for the EMAIL document
    /// <para>Possible values are:</para>
    /// <para><see cref="Msg"/></para>
    /// <para><see cref="Eml"/></para>
    /// <para><see cref="Emlx"/></para>
    /// <para><see cref="Pdf"/></para>
    /// <para><see cref="Html"/></para>
    /// <para><see cref="Xps"/></para>
    /// </summary>
    public sealed class EmailLoadOptions : LoadOptions, IDocumentsContainerLoadOptions
    {
        /// <summary>
        /// Gets or sets a value indicating if Email header needs to be displayed.
        /// </summary>
        /// <value>
        /// <c>true</c> if display header, otherwise, <c>false</c>.
        /// </value>
        public bool? DisplayHeader { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the sender email address needs to be displayed.
        /// </summary>
        public bool DisplayFromEmailAddress { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if email addresses need to be displayed.
        /// </summary>
        public bool DisplayEmailAddress { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the TO recipient email addresses need to be displayed.
        /// </summary>
        public bool DisplayToEmailAddress { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the CC recipient email addresses need to be displayed.
        /// </summary>
        public bool DisplayCcEmailAddress { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the BCC recipient email addresses need to be displayed.
        /// </summary>
        public bool DisplayBccEmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the time zone offset used for the email dates.
        /// </summary>
        public DateTimeOffset? TimeZoneOffset { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if Outlook folder needs to be converted during Outlook file format conversion. Default value is false.
        /// </summary>
        /// <value>
        /// <c>true</c> if convert owner, otherwise, <c>false</c>.
        /// </value>
        public bool ConvertOwner { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if Outlook subfolders needs to be converted during Outlook file format conversion. Default value is false.
        /// </summary>
        /// <value>
        /// <c>true</c> if convert owner, otherwise, <c>false</c>.
        /// </value>
        public bool ConvertOwned { get; set; }

        /// <summary>
        /// Gets or sets a text map for <see cref="GalnoRas.Conversion.Options.Load.EmailLoadOptions"/>.
        /// </summary>
        /// <value>
        /// The text map. (Key - find text, value - replace text). 
        /// </value>
        public Dictionary<string, string> FieldTextMap { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the original email date is preserved.
        /// </summary>
        public bool PreserveOriginalDate { get; set; }

        /// <summary>
        /// Two settings objects are equal only when every value listed here matches in the same
        /// order, so a new property that should affect equality must be added to this list.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
            // A null DisplayHeader is a separate value from false, so leaving it unset and setting
            // it to false give unequal settings.
            yield return DisplayHeader;
            yield return DisplayFromEmailAddress;
            yield return DisplayEmailAddress;
            yield return DisplayToEmailAddress;
            yield return DisplayCcEmailAddress;
            yield return DisplayBccEmailAddress;
            yield return TimeZoneOffset;
            yield return ConvertOwner;
            yield return ConvertOwned;
            // The dictionary is yielded as a reference, so unless the base comparison inspects its
            // contents, two separate maps with identical entries may not count as equal.
            yield return FieldTextMap;
            yield return PreserveOriginalDate;
        }
    }
}
