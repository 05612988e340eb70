/*
 * Holds one text-extraction error: a fixed location plus summary, description, font key, font name
 * and extracted text, written through internal setters and read through public properties, with
 * every string starting empty. The description can be set directly or assembled in the builder and
 * copied over by FinishDescription. ToString formats summary, description and location into a
 * multi-line report.
 */
namespace DraneZo.Text
{
    using System;
    using System.Text;

    /// <summary>
    /// Stores information about errors that occur during text extraction
    /// </summary>
    public sealed class TextExtractionError
    {
        private readonly TextExtractionErrorLocation location;
        private string summary = string.Empty;
        private string description = string.Empty;
        private string fontKey = string.Empty;
        private string fontName = string.Empty;
        private string extractedText = string.Empty;
        /// <summary>
        /// Collects description text until FinishDescription copies it into the description.
        /// </summary>
        private StringBuilder descriptionBuilder = new StringBuilder();

        internal TextExtractionError(TextExtractionErrorLocation location)
        {
            this.location = location;
        }

        public string Summary => this.summary;

        internal void SetSummary(string summary)
        {
            this.summary = summary;
        }

        public string Description => this.description;

        internal void SetDescription(string description)
        {
            this.description = description;
        }

        public TextExtractionErrorLocation Location =>
             this.location;

        public string FontKey => this.fontKey;

        internal void SetFontKey(string fontKey)
        {
            this.fontKey = fontKey;
        }

        public string FontName => this.fontName;

        internal void SetFontName(string fontName)
        {
            this.fontName = fontName;
        }

        public string ExtractedText => this.extractedText;

        internal void SetExtractedText(string text)
        {
            this.extractedText = text;
        }

        internal StringBuilder GetDescriptionBuilder() => descriptionBuilder;

        /// <summary>
        /// Sets the builder to null afterwards, so GetDescriptionBuilder returns null and a second
        /// call would throw.
        /// </summary>
        internal void FinishDescription()
        {
            this.description = descriptionBuilder.ToString();
            descriptionBuilder = null;
        }

        public override string ToString()
        {
            StringBuilder output = new StringBuilder("Error Summary: ");
            output.Append(this.summary);

            // Add a newline after the summary but use the AppendLine
            // method for the other sections to indicate that this section is different.
            output.Append(Environment.NewLine);
            output.AppendLine("Error Description:");
            output.AppendLine(this.description);
            output.AppendLine("Error Location");
            output.AppendLine(this.location.ToString());
            return output.ToString();
        }
    }
}
