using System.Linq;

namespace DraneZo.Text
{
    /// <summary>
    /// The class to set text extraction options via <see cref="TextAbsorber.ExtractionOptions"/> property.
    /// </summary>
    public sealed class TextExtractionOptions : TextOptions
    {
        /// <summary>
        /// Text formatting rules.
        /// </summary>
        public enum TextFormattingMode
        {
            /// <summary>
            /// Text will be aligned with line beginning and end.
            /// </summary>
            Pure,
            /// <summary>
            /// Text fragments are placed on their physical positions.
            /// </summary>
            Raw,
            /// <summary>
            /// Equal to Raw besides of the tabs.
            /// Tabulation characters will be inserted in distances between fragments.
            /// </summary>
            Flatten,
            /// <summary>
            /// Special mode for reducing memory consumption while processing huge txt files from the pages with a huge amount of text.
            /// </summary>
            MemorySaving
        }

        private TextFormattingMode m_formattingMode;

        private double m_scaleFactor;
        
        /// <summary>
        /// Creates text extraction options with specified text formatting.
        /// </summary>
        /// <param name="formattingMode"></param>
        public TextExtractionOptions(TextFormattingMode formattingMode)
        {
            // Every instance has to name a formatting mode here, because there is no parameterless
            // constructor.
            m_formattingMode = formattingMode;
            // Start at 1.0, the same value the ScaleFactor setter uses in place of a negative
            // input.
            m_scaleFactor = 1.0;
        }

        /// <summary>
        /// Gets or sets text formatting rule.
        /// </summary>
        public TextFormattingMode FormattingMode
        {
            get { return m_formattingMode; }
            set { m_formattingMode = value; }
        }

        /// <summary>
        /// Scale factor used when text is extracted in Raw mode. It is used to justify overlapped words.
        /// </summary>
        public double ScaleFactor
        {
            get { return m_scaleFactor; }
            // A negative input becomes 1.0 instead of being rejected, while zero and positive
            // values are kept. For example, -0.5 becomes 1.0, 0 stays 0, and 1.5 stays 1.5. NaN is
            // also kept, because the comparison is false for it.
            set { m_scaleFactor = (value < 0) ? 1.0 : value; }
        }
    }
}
