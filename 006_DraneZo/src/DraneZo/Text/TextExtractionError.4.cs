using System.Text;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents an exception details produced by <see cref="TextAbsorber"/> while extracting
    /// the  text of a Page or XForm.
    /// </summary>
    public sealed class TextExtractionError
    {
        /// <summary>
        /// Set only in the constructor. ToString reads it without a null check, so a null location
        /// makes ToString throw.
        /// </summary>
        private readonly TextExtractionErrorLocation _location;

        /// <summary>
        /// String fields start empty, so properties return empty rather than null until a setter
        /// passes null.
        /// </summary>
        private string _summary = string.Empty;

        private string _description = string.Empty;

        private string _fontKey = string.Empty;

        private string _fontName = string.Empty;

        private string _extractedText = string.Empty;

        private StringBuilder _exceptionMessages = new StringBuilder();

        internal TextExtractionError(TextExtractionErrorLocation location)
        {
            _location = location;
        }

        /// <summary>
        /// Gets a summary of an exception produced by <see cref="TextAbsorber"/>.
        /// </summary>
        public string Summary
        {
            get
            {
                return _summary;
            }
        }

        internal void SetSummary(string summary)
        {
            _summary = summary;
        }

        /// <summary>
        /// Gets a detailed description of an exception produced by <see cref="TextAbsorber"/>.
        /// </summary>
        public string Description
        {
            get
            {
                return _description;
            }
        }

        internal void SetDescription(string description)
        {
            _description = description;
        }

        /// <summary>
        /// Gets the location where an exception was produced by <see cref="TextAbsorber"/>.
        /// </summary>
        public TextExtractionErrorLocation Location
        {
            get
            {
                return _location;
            }
        }

        /// <summary>
        /// Gets font key, unique identifier for the font generated from its attributes, whose
        /// TJ or Tj operator was the cause of the exception. This value can be used to match
        /// <see cref="TextExtractionError"/> instances with the results of
        /// <see cref="Document"/> <see cref="FontAbsorber"/>, if the latter has been
        /// run previously on the same document.
        /// </summary>
        public string FontKey
        {
            get
            {
                return _fontKey;
            }
        }

        internal void SetFontKey(string fontKey)
        {
            _fontKey = fontKey;
        }

        /// <summary>
        /// Gets the name of the font whose Tj or TJ operator was the cause of the
        /// exception produced by <see cref="TextAbsorber"/>.
        /// </summary>
        public string FontName
        {
            get
            {
                return _fontName;
            }
        }

        internal void SetFontName(string fontName)
        {
            _fontName = fontName;
        }

        /// <summary>
        /// Gets the text that was extracted before hitting the exception produced by
        /// <see cref="TextAbsorber"/>.
        /// </summary>
        public string ExtractedText
        {
            get
            {
                return _extractedText;
            }
        }

        internal void SetExtractedText(string extractedText)
        {
            _extractedText = extractedText;
        }

        #region Debug Properties

        internal StringBuilder GetDetailBuffer()
        {
            return _exceptionMessages;
        }

        /// <summary>
        /// Moves the collected messages into Description and drops the buffer. Afterwards
        /// GetDetailBuffer returns null and a second call throws, so call this once, after all
        /// messages have been written.
        /// </summary>
        internal void FinalizeDescription()
        {
            _description = _exceptionMessages.ToString();
            _exceptionMessages = null;
        }

        #endregion Debug Properties

        /// <summary>
        /// Returns a text description of the error.
        /// </summary>
        /// <returns>The description of the error.</returns>
        public override string ToString()
        {
            // The summary and a separator come first, then label lines around the description and
            // the location, each AppendLine ending with Environment.NewLine.
            StringBuilder buffer = new StringBuilder(LocalizedStrings.GetString2(-1500387876));
            buffer.Append(this._summary);
            buffer.Append(LocalizedStrings.GetString2(-1499712120));
            buffer.AppendLine(LocalizedStrings.GetString2(-1500387851));
            buffer.AppendLine(_description);
            buffer.AppendLine(LocalizedStrings.GetString2(-1500387866));
            buffer.AppendLine(_location.ToString());
            return buffer.ToString();
        }
    }
}
