using System;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;
using System.Text;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents optional parameters used to describe load options for plain text file types
    /// </summary>
    [Serializable]
    public sealed class TxtLoadOptions : LoadOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TxtLoadOptions"></see> class.
        /// </summary>        
        public TxtLoadOptions()
        {
            // Trailing spaces are trimmed by default and leading spaces are turned into indents.
            // Numbering separated by whitespace is detected.
            TrailingSpacesOptions = TxtTrailingSpacesOptions.Trim;
            LeadingSpacesOptions = TxtLeadingSpacesOptions.ConvertToIndent;
            DetectNumberingWithWhitespaces = true;
            // Txt is fixed as the format through a private helper because Format is get-only.
            SetTxtFormat(WordProcessingFileType.Txt);
        }

        /// <summary>
        /// Gets the format of conversion.
        /// </summary>
        public new WordProcessingFileType Format
        {
            get { return (WordProcessingFileType)base.Format; }
        }

        private void SetTxtFormat(WordProcessingFileType format)
        {
            base.Format = format;
        }

        /// <summary>
        /// Gets or sets a value indicating whether <seealso cref="GalnoRas.Conversion.Converter"/> should try to recognize numbering in transmission with whitespaces instead of tab chars.
        /// </summary>
        /// <value>
        /// <c>true</c> if the Converter detects; otherwise, <c>false</c>.
        /// </value>
        public bool DetectNumberingWithWhitespaces { get; set; }

        /// <summary>
        /// Gets or sets the trailing spaces options.
        /// </summary>
        /// <value>
        /// The trailing spaces options.
        /// </value>
        /// <seealso cref="TxtTrailingSpacesOptions"/>
        public TxtTrailingSpacesOptions TrailingSpacesOptions { get; set; }

        /// <summary>
        /// Gets or sets the leading spaces options.
        /// </summary>
        /// <value>
        /// The leading spaces options.
        /// </value>
        /// <seealso cref="TxtLeadingSpacesOptions"/>
        public TxtLeadingSpacesOptions LeadingSpacesOptions { get; set; }

        /// <summary>
        /// Gets or sets the encoding.
        /// </summary>
        /// <value>
        /// The encoding.
        /// </value>
        public Encoding Encoding { get; set; }

        /// <inheritdoc />
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
            yield return DetectNumberingWithWhitespaces;
            yield return TrailingSpacesOptions;
            yield return LeadingSpacesOptions;
            // Encoding stays null unless a caller sets it, and a null encoding still takes part in
            // equality.
            yield return Encoding;
        }
    }
}
