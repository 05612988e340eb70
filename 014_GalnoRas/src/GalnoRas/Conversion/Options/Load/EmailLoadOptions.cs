using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents optional parameters used to describe load options for EML file types
    /// </summary>
    [Serializable]
    public sealed class EmailLoadOptions : LoadOptions, IFontSubstituteLoadOptions, IDocumentsContainerLoadOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EmailLoadOptions"></see> class.
        /// </summary>        
        public EmailLoadOptions()
        {
            // Every display switch starts on except Cc and Bcc, which keep the bool default of
            // false. So a new instance shows From and To addresses but not Cc or Bcc.
            DisplayHeader = true;
            DisplayFromEmailAddress = true;
            DisplayToEmailAddress = true;
            // The per-field From, To, Cc and Bcc switches apply only while this master switch is
            // true.
            DisplayEmailAddresses = true;
            DisplayAttachments = true;
            DisplaySubject = true;
            DisplaySent = true;
            // TimeSpan.Zero applies no shift to the displayed dates until a caller sets an offset.
            TimeZoneOffset = TimeSpan.Zero;
            // The map starts empty rather than null, so callers can add entries straight away.
            FieldTextMap = new Dictionary<EmailField, string>();
            PreserveOriginalDate = true;
            ConvertOwner = true;
            ConvertOwned = true;
            // A new email options object converts both the message and its attachments, down to
            // two levels of nesting.
            Depth = 2;
            // 1500 ms is the starting wait for inline resources. A larger value gives big embedded
            // resources more time to load.
            ResourceLoadingTimeout = TimeSpan.FromMilliseconds(1500);
        }

        /// <summary>
        /// Gets the format of conversion.
        /// </summary>
        public new EmailFileType Format
        {
            // The cast assumes base.Format holds an EmailFileType. The setter below accepts only
            // that type, so a value set through this class always casts back.
            get { return (EmailFileType)base.Format; }
            set { base.Format = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether header will be showed.
        /// </summary>
        public bool DisplayHeader { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether "From" email addresses will be showed. It is used if DisplayEmailAddresses is set to True.
        /// </summary>
        public bool DisplayFromEmailAddress { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether "To" email addresses will be showed. It is used if DisplayEmailAddresses is set to True.
        /// </summary>
        public bool DisplayToEmailAddress { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether "Cc" email addresses will be showed. It is used if DisplayEmailAddresses is set to True.
        /// </summary>
        public bool DisplayCcEmailAddress { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether "Bcc" email addresses will be showed. It is used if DisplayEmailAddresses is set to True.
        /// </summary>
        public bool DisplayBccEmailAddress { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether "From", "To", "Cc", "Bcc" email addresses will be showed.
        /// </summary>
        public bool DisplayEmailAddresses { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether attachments will be showed.
        /// </summary>
        public bool DisplayAttachments { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether subject will be showed.
        /// </summary>
        public bool DisplaySubject { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether date will be show.
        /// </summary>
        public bool DisplaySent { get; set; }

        /// <summary>
        /// Gets or sets the time zone offset.
        /// </summary>
        public TimeSpan TimeZoneOffset { get; set; }

        /// <summary>
        /// Gets or sets the field-text map used to rewrite headers.
        /// </summary>
        public Dictionary<EmailField, string> FieldTextMap { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether original date will be showed.
        /// </summary>
        public bool PreserveOriginalDate { get; set; }

        /// <summary>
        /// Gets a value indicating whether the owner document will be converted.
        /// </summary>
        public bool ConvertOwner { get; set; }

        /// <summary>
        /// Gets a value indicating whether the owned documents will be converted.
        /// </summary>
        public bool ConvertOwned { get; set; }

        /// <summary>
        /// Gets or sets the maximum depth of document nesting that will be converted.
        /// </summary>
        public int Depth { get; set; }

        /// <summary>
        /// Gets or sets the wait timeout for resource loading. Increase this timeout if the source email contains large inline resources.
        /// </summary>
        public TimeSpan ResourceLoadingTimeout { get; set; }

        /// <summary>
        /// Gets or sets the default font (fonts that are not possible to replace, like CSS 'monospace').
        /// </summary>
        public string DefaultFont { get; set; }

        /// <summary>
        /// Gets font substitutions.
        /// </summary>
        public IList<FontSubstitute> FontSubstitutes { get; set; }

        /// <inheritdoc />
        public object Clone()
        {
            // MemberwiseClone copies fields one by one. The clone shares the same FieldTextMap
            // dictionary and FontSubstitutes list as the original, so editing one collection
            // changes both objects.
            return MemberwiseClone();
        }

        /// <inheritdoc />
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // The yield order sets the order in which components are compared for value equality.
            // Keep it stable when adding new members.
            yield return Format;
            yield return DisplayHeader;
            yield return DisplayFromEmailAddress;
            yield return DisplayToEmailAddress;
            yield return DisplayCcEmailAddress;
            yield return DisplayBccEmailAddress;
            yield return DisplayEmailAddresses;
            yield return DisplayAttachments;
            yield return DisplaySubject;
            yield return DisplaySent;
            yield return TimeZoneOffset;
            yield return FieldTextMap;
            yield return PreserveOriginalDate;
            yield return ConvertOwner;
            yield return ConvertOwned;
            yield return Depth;
            yield return ResourceLoadingTimeout;
            yield return DefaultFont;
            yield return FontSubstitutes;
        }
    }
}
