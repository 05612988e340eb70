/*
 * Exposes the text of one WordArt shape as a collection holding a single fragment. Removing the
 * fragment clears the shape's text and resets its font and color to defaults; adding one writes
 * the text, font and foreground color back to the shape and wraps the same shape in a new
 * fragment. The insert index and background color are not used, since the shape holds one text and
 * one fill.
 */
using ZenbeMex.Drawing;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Watermarks;

namespace GalnoRas.Watermark.Contents.WordProcessing
{
    /// <summary>
    /// Represents a collection of fragments of formatted text in WordArt object.
    /// </summary>
    public class WordProcessingWordArtShapeFormattedTextFragmentCollection : WordProcessingFormattedTextFragmentCollection
    {
        private readonly Shape _shape;

        internal WordProcessingWordArtShapeFormattedTextFragmentCollection(Shape shape)
            : base(FormattedTextFragmentCollectionType.SingleFragment)
        {
            _shape = shape;
            GetItems().Add(new WordProcessingWordArtShapeFormattedTextFragment(shape));
        }

        /// <summary>
        /// Returns the shape's current text directly rather than joining fragment texts.
        /// </summary>
        internal override string GetFormattedText()
        {
            return _shape.TextPath.Text;
        }

        internal override void OnItemRemoving(FormattedTextFragment formattedTextFragment)
        {
            _shape.TextPath.Text = string.Empty;
            // Resetting font and color together means a removed fragment leaves no styling behind
            // for the next added text.
            ApplyFont(CreateDefaultFont(), CreateDefaultForegroundColor());
        }

        internal override FormattedTextFragment AddNewFormattedTextFragment(int index, string text, Font font,
            Color foregroundColor, Color backgroundColor)
        {
            _shape.TextPath.Text = text;
            ApplyFont(font, foregroundColor);
            return new WordProcessingWordArtShapeFormattedTextFragment(_shape);
        }

        private void ApplyFont(Font font, Color foregroundColor)
        {
            _shape.TextPath.FontFamily = font.FamilyName;
            // The font size is converted to an integer by AngleConverter.ToInt32 before it is
            // stored on the text path.
            _shape.TextPath.Size = AngleConverter.ToInt32(font.Size);
            _shape.TextPath.Bold = font.Bold;
            _shape.TextPath.Italic = font.Italic;
            _shape.TextPath.Underline = font.Underline;
            _shape.TextPath.StrikeThrough = font.Strikeout;
            // The foreground color becomes the shape's fill color; there is no background color to
            // set.
            _shape.FillColor = ColorConverter.Convert(foregroundColor);
        }
    }
}
