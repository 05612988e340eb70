/*
 * Holds text extraction settings: a formatting mode chosen at construction and changeable later,
 * and a scale factor that starts at 1.
 */
namespace DraneZo.Text {
    public sealed class TextExtractionOptions : TextOptions {
        private TextExtractionOptions.TextFormattingMode formattingMode;
        private double scaleFactor;
        public TextExtractionOptions(TextExtractionOptions.TextFormattingMode formattingMode) {
            this.formattingMode = formattingMode;
            // Defaults to 1, the same value the ScaleFactor setter uses in place of negatives.
            scaleFactor = 1d;
        }
        public TextExtractionOptions.TextFormattingMode FormattingMode {
            get {
                return formattingMode;
            }
            set {
                formattingMode = value;
            }
        }
        public double ScaleFactor {
            get {
                return scaleFactor;
            }
            set {
                // A negative value becomes 1, so -2 gives 1, while zero and positive values such
                // as 0.5 are stored unchanged.
                scaleFactor = value < 0d ? 1d : value;
            }
        }
        public enum TextFormattingMode : int {
            Pure = 0,
            Raw = 1,
            Flatten = 2,
            MemorySaving = 3,
        }
    }
}
