using ZenbeMex.Drawing;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Watermarks;

namespace GalnoRas.Watermark.Contents.WordProcessing
{
    /// <summary>
    /// Represents text formatted fragment in WordArt object.
    /// </summary>
    public class WordProcessingWordArtShapeFormattedTextFragment : FormattedTextFragment
    {
        private readonly Shape _shape;
        private readonly Font _font;

        internal WordProcessingWordArtShapeFormattedTextFragment(Shape shape)
        {
            _shape = shape;
            // The font is captured once at construction. Text and ForegroundColor are read from
            // the shape on each call, and BackgroundColor is always Color.Empty.
            _font = FontFactory.GetFont(shape.TextPath.FontFamily, (float)shape.TextPath.Size, shape.TextPath.Bold, shape.TextPath.Italic,
                shape.TextPath.Underline, shape.TextPath.StrikeThrough);
        }

        /// <summary>
        /// Gets character string of this FormattedTextFragment.
        /// </summary>
        public override string Text => _shape.TextPath.Text;

        /// <summary>
        /// Gets the font parameters of this FormattedTextFragment.
        /// </summary>
        public override Font Font => _font;

        /// <summary>
        /// Gets the color of the character.
        /// </summary>
        public override Color ForegroundColor => ColorConverter.Convert(_shape.Fill.ForeColor);

        /// <summary>
        /// Gets the background color of the character.
        /// </summary>
        public override Color BackgroundColor => Color.Empty;
    }
}
