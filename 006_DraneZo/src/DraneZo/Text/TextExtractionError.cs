using System;
using System.Text;

namespace DraneZo.Text
{
    /// <summary>
    /// Class for describing an error occurred during text extraction
    /// </summary>
    public sealed class TextExtractionError
    {
        /// <summary>
        /// Fields start empty so the getters return an empty string, not null, until a setter
        /// assigns something.
        /// </summary>
        string summary = string.Empty;
        string description = string.Empty;
        string fontKey = string.Empty;
        string fontName = string.Empty;
        string extractedText = string.Empty;
        System.Text.StringBuilder descriptionBuilder = new System.Text.StringBuilder();
        private readonly TextExtractionErrorLocation location;
        internal TextExtractionError(TextExtractionErrorLocation location) => this.location = location;

        /// <summary>
        /// Summary of the error
        /// </summary>
        public string Summary
        {
            get
            {
                return summary;
            }
        }
        internal void SetSummary(string value) => summary = value;

        /// <summary>
        /// Description of the error
        /// </summary>
        public string Description
        {
            get
            {
                return description;
            }
        }

        internal void SetDescription(string value) => description = value;

        /// <summary>
        /// Describes the location of the error
        /// </summary>
        public TextExtractionErrorLocation Location
        {
            get
            {
                return location;
            }
        }

        /// <summary>
        /// Key of the font in Local dictionary
        /// </summary>
        public string FontKey
        {
            get
            {
                return fontKey;
            }
        }
        internal void SetFontKey(string value) => fontKey = value;

        /// <summary>
        /// Name of the font to be used in Resource
        /// </summary>
        public string FontName
        {
            get
            {
                return fontName;
            }
        }
        internal void SetFontName(string value) => fontName = value;

        /// <summary>
        /// Part of the error causing text
        /// </summary>
        public string ExtractedText
        {
            get
            {
                return extractedText;
            }
        }
        internal void SetExtractedText(string value) => extractedText = value;
        internal System.Text.StringBuilder GetDescriptionBuilder() => descriptionBuilder;
        /// <summary>
        /// Call this once, after the builder is filled. Afterwards GetDescriptionBuilder returns
        /// null and a second call would throw.
        /// </summary>
        internal void FinalizeDescription()
        {
            description = descriptionBuilder.ToString();
            descriptionBuilder = null;
        }

        /// <summary>
        /// String representation of error
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Output order is summary, separator, description heading, description, location
            // heading, then the location text.
            StringBuilder error = new StringBuilder(ResourceStrings.GetString(1580905814));

            error.Append(summary);
            error.Append(ResourceStrings.GetString(1580694430));
            error.AppendLine(ResourceStrings.GetString(1580905743));
            error.AppendLine(description);
            error.AppendLine(ResourceStrings.GetString(1580905752));
            error.AppendLine(location.ToString());

            return error.ToString();
        }
    }
}
