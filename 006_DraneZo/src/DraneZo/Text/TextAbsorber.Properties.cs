using DraneZo;

namespace DraneZo.Text
{
    public partial class TextAbsorber
    {
        /// <summary>
        /// Gets and sets text extraction settings
        /// </summary>
        public virtual TextExtractionOptions ExtractionOptions
        {
            // Stored as given; every Visit reads FormattingMode from this object.
            get { return m_ExtractionOptions; }
            set { m_ExtractionOptions = value; }
        }

        /// <summary>
        /// Gets search options
        /// </summary>
        public virtual TextSearchOptions TextSearchOptions
        {
            // Visit(Page) changes flags on this same instance.
            get { return m_TextSearchOptions; }
            set { m_TextSearchOptions = value; }
        }
    }
}
