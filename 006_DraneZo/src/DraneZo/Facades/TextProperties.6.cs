using System.Drawing;

namespace DraneZo.Facades
{
    /// <summary>
    /// Represents some text properties.
    /// </summary>
    public sealed class TextProperties
    {
        private System.Drawing.Color _color;

        private double _textSize;

        private bool _isColorSpecified;

        private bool _isTextSizeSpecified;

        /// <summary>
        /// Creates a new instance the TextProperties class.
        /// </summary>
        /// <param name="textSize">The text size.</param>
        public TextProperties(double textSize)
        {
            // Only the size counts as specified after construction. Color holds default(Color)
            // until it is assigned.
            _textSize = textSize;
            _isTextSizeSpecified = true;
        }

        /// <summary>
        /// Gets or sets text color.
        /// </summary>
        public System.Drawing.Color Color
        {
            get
            {
                return _color;
            }
            set
            {
                // Any assignment marks the color as specified, even assigning the default color.
                _color = value;
                _isColorSpecified = true;
            }
        }

        /// <summary>
        /// Gets whether the text color was specified.
        /// </summary>
        public bool IsColorSpecified
        {
            get
            {
                return _isColorSpecified;
            }
        }

        /// <summary>
        /// Gets or sets the text size in pixels.
        /// </summary>
        public double TextSize
        {
            get
            {
                return _textSize;
            }
            set
            {
                _textSize = value;
                _isTextSizeSpecified = true;
            }
        }

        /// <summary>
        /// Gets whether the text size was specified.
        /// </summary>
        public bool IsTextSizeSpecified
        {
            get
            {
                return _isTextSizeSpecified;
            }
        }
    }
}
