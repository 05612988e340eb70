using System.Text;

namespace DraneZo.Text
{
    /// <summary>
    /// An error while extracting text from a PDF Document
    /// </summary>
    public sealed class TextExtractionError
    {
        private readonly TextExtractionErrorLocation location;
        private string _summary = string.Empty;
        private string _description = string.Empty;
        private string fontKey = string.Empty;
        private string fontName = string.Empty;
        private string _extractedText = string.Empty;
        /// <summary>
        /// Collects description text until FinalizeDescription runs, and is null after that.
        /// </summary>
        private StringBuilder descriptionBuilder = new StringBuilder();

        internal TextExtractionError(TextExtractionErrorLocation location)
        {
            this.location = location;
        }

        /// <summary>
        /// Short description of the error
        /// </summary>
        public string Summary
        {
            get
            {
                return this._summary;
            }
        }

        internal void SetSummary(string summary)
        {
            _summary = summary;
        }

        /// <summary>
        /// Full details of the error
        /// </summary>
        public string Description
        {
            get
            {
                return this._description;
            }
        }

        internal void SetDescription(string description)
        {
            _description = description;
        }

        /// <summary>
        /// Location in the PDF Document of the object where the error occurred.
        /// </summary>
        public TextExtractionErrorLocation Location
        {
            get
            {
                return this.location;
            }
        }

        /// <summary>
        /// DictionaryKey for the font in error.
        /// This will be an empty string if the error does not relate to a particular font.
        /// </summary>
        /// <remarks>
        /// Font key corresponds to identifier in the page resources.
        /// </remarks>
        public string FontKey
        {
            get
            {
                return this.fontKey;
            }
        }

        internal void SetFontKey(string fontKey)
        {
            this.fontKey = fontKey;
        }

        /// <summary>
        /// DictionaryName for the font in error.
        /// This will be an empty string if the error does not relate to a particular font.
        /// </summary>
        public string FontName
        {
            get
            {
                return this.fontName;
            }
        }

        internal void SetFontName(string fontName)
        {
            this.fontName = fontName;
        }

        /// <summary>
        /// Portion of text actually extracted from the PDF Document immediately prior to the error.
        /// This will be an empty string if the text extraction process did not get as far as extracting any text.
        /// </summary>
        public string ExtractedText
        {
            get
            {
                return this._extractedText;
            }
        }

        internal void SetExtractedText(string extractedText)
        {
            this._extractedText = extractedText;
        }
      
        /// <summary>
        /// Returns null once FinalizeDescription has run, so appends must happen before that call.
        /// </summary>
        internal StringBuilder GetDescriptionBuilder()
        {
            return descriptionBuilder;
        }

        /// <summary>
        /// Call this once only. It replaces Description with the builder's text, and a second call
        /// throws because the builder is then null.
        /// </summary>
        internal void FinalizeDescription()
        {
            this._description = descriptionBuilder.ToString();
            descriptionBuilder = null;
        }

        /// <notextblock>
        /// <summary>
        /// Returns the error message as a string.
        /// </summary>
        /// <returns>A string containing the error message.</returns>
        /// </notextblock>
        public override string ToString()
        {
            // The summary comes first, and the description and location each follow their own
            // header line.
            StringBuilder sb = new StringBuilder(StringTable2.GetString2(2121469966));
			sb.Append(this._summary); 
			sb.Append(StringTable2.GetString2(2122252492));
            sb.AppendLine(StringTable2.GetString2(2121470037));
            sb.AppendLine(_description);
            sb.AppendLine(StringTable2.GetString2(2121470024));
            sb.AppendLine(location.ToString()); 
            string result = sb.ToString();
            return result;
        }
    }
}
