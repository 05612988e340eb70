using System;
using System.Text;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents an object which descibes an error which occured during text extraction.
    /// </summary>
    public sealed class TextExtractionError
    {
        #region private fields

        private readonly TextExtractionErrorLocation m_Location;

        /// <summary>
        /// These default to empty strings, so the getters return "" until a setter runs.
        /// </summary>
        private string m_Summary = String.Empty;
        private string m_Description = String.Empty;
        private string m_FontKey = String.Empty;
        private string m_FontName = String.Empty;
        private string m_ExtractedText = String.Empty;
        private StringBuilder m_DescriptionBuilder = new StringBuilder();

        #endregion

        internal TextExtractionError(TextExtractionErrorLocation location)
        {
            m_Location = location;
        }

        /// <summary>
        /// Gets a summary of an error.
        /// </summary>
        public string Summary
        {
            get { return m_Summary; }
        }

        internal void SetSummary(string summary)
        {
            m_Summary = summary;
        }

        /// <summary>
        /// Gets a error description.
        /// </summary>
        public string Description
        {
            get { return m_Description; }
        }

        internal void SetDescription(string description)
        {
            m_Description = description;
        }

        /// <summary>
        /// Gets a location where error occured
        /// </summary>
        public TextExtractionErrorLocation Location
        {
            get { return m_Location; }
        }        

        /// <summary>
        /// Gets a font key with which problems were encountered.
        /// </summary>
        public string FontKey
        {
            get { return m_FontKey; }
        }

        internal void SetFontKey(string fontKey)
        {
            m_FontKey = fontKey;
        }

        /// <summary>
        /// Gets a name of a font with which problems were encountered.
        /// </summary>
        public string FontName
        {
            get { return m_FontName; }
        }

        internal void SetFontName(string fontName)
        {
            m_FontName = fontName;
        }

        /// <summary>
        /// Gets a text extracted before this error occured.
        /// </summary>
        public string ExtractedText
        {
            get { return m_ExtractedText; }
        }

        internal void SetExtractedText(string extractedText)
        {
            m_ExtractedText = extractedText;
        }
        /// <summary>
        /// Details are written here until CompleteDescription is called.
        /// </summary>
        internal StringBuilder GetDetailBuilder()
        {
            return m_DescriptionBuilder;
        }

        /// <summary>
        /// Call this once, after all details are written; it moves the text into Description and
        /// drops the builder, so GetDetailBuilder returns null afterwards.
        /// </summary>
        internal void CompleteDescription()
        {
            m_Description = m_DescriptionBuilder.ToString();
            m_DescriptionBuilder = null;
        }

        /// <summary>
        /// Outputs a string describing this error occurence.
        /// </summary>
        public override string ToString()
        {
            // Layout is the summary line, then a Description section and a Location section, with
            // the location formatted by its own ToString.
            StringBuilder output = new StringBuilder("Text extraction error: ");
            output.Append(m_Summary);
            output.Append(Environment.NewLine);
            output.AppendLine("--- Description:");
            output.AppendLine(m_Description);
            output.AppendLine("--- Location:");
            output.AppendLine(m_Location.ToString());
            return output.ToString();
        }
    }
}
