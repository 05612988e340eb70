using DraneZo;

namespace DraneZo.Text
{
    /// <summary>
    /// Text extraction options allow managing text extracting from pdf. Used in cooperation with <see cref="T:DraneZo.Text.TextAbsorber" />.
    /// </summary>
    public sealed class TextExtractionOptions : TextOptions
    {
        /// <summary>
        ///  Represents the text extraction strategy.
        /// </summary>
        public enum TextFormattingMode
        {
            /// <summary>
            ///  Flattens text segments into a single string stream , removing individual text properties for seamless single-region extraction.
            /// </summary>
            Pure,
            /// <summary>
            /// The property is set to <c>Raw</c> if you do not want TextAbsorber to apply heuristic algorithms for positioning text fragments.
            /// Text extraction is performed completely in accordance with the page content, without reordering operators. Increases the speed of
            /// processing significantly.
            /// </summary>
            Raw,
            /// <summary>
            /// Page texts will be represented as an array of glyphs and spaces, regardless of if spaces are set in the PDF as positioning offset or just as symbols.
            /// Performs the glyph extraction without line sorting and small spaces eliminating. Keeps the glyphs positions and rotating.
            /// Increases the speed of processing.
            /// </summary>
            Flatten,
            /// <summary>
            ///  Text extraction optimized for memory usage.
            /// </summary>
            MemorySaving
        }

        /// <summary>
        /// The strategy is fixed by the constructor and can be changed later through
        /// FormattingMode.
        /// </summary>
        private TextFormattingMode _formattingMode;

        /// <summary>
        /// The setter keeps this value non-negative; NaN is the one exception, because it fails the
        /// comparison.
        /// </summary>
        private double _scaleFactor;


        /// <summary>
        /// There is no parameterless constructor, so every caller must choose a formatting mode.
        /// The scale factor always starts at 1.0.
        /// </summary>
        public TextExtractionOptions(TextFormattingMode formattingMode)
        {
            this._formattingMode = formattingMode;
            this._scaleFactor = 1.0;
        }

        /// <summary>
        /// Gets or sets the FormattingMode. Default value is <see cref="F:DraneZo.Text.TextExtractionOptions.TextFormattingMode.Pure" />.
        /// Can be applied to <see cref="T:DraneZo.Forms.Form" />, <see cref="T:DraneZo.Forms.Field" />, <see cref="T:DraneZo.Page" /> or <see cref="T:DraneZo.Document" />.
        /// </summary>
        public TextFormattingMode FormattingMode
        {
            get
            {
                return this._formattingMode;
            }
            set
            {
                // Any enum value is stored without checks, including casts to values outside the
                // declared members.
                this._formattingMode = value;
            }
        }

        /// <summary>
        /// Adjusts clustering precision:
        /// - Lower values (0.1-0.5) create larger groups (better for high-res PDFs)
        /// - Higher values (1.0-2.0) create precise clusters (better for low-res scans)
        /// Default value is 1.0; negative values are replaced by 1.0.
        /// Can be applied to <see cref="T:DraneZo.Forms.Form" />, <see cref="T:DraneZo.Forms.Field" />, <see cref="T:DraneZo.Page" /> or <see cref="T:DraneZo.Document" />.
        /// </summary>
        public double ScaleFactor
        {
            get
            {
                return this._scaleFactor;
            }
            set
            {
                // Only negative input falls back to 1. Zero and positive values are stored as
                // given. For example, -0.3 becomes 1 while 0 stays 0. NaN is also kept, because
                // NaN < 0 is false.
                this._scaleFactor = value < 0 ? 1 : value;
            }
        }
    }
}
