namespace Galnoras.Assembly.Styles.Pdf
{
    using System.Drawing;

    using Galnoras.Assembly;

    /// <summary>
    /// Style of text field
    /// </summary>
    public sealed class TextFieldStyle : IBackgroundColorStyle, IBorderStyle, ITextFieldStyle
    {
        /// <summary>
        /// Font of the text field
        /// </summary>
        private readonly IFont font;

        /// <summary>
        /// Border width
        /// </summary>
        private int? borderWidth;

        /// <summary>
        /// Border color
        /// </summary>
        private Color borderColor;

        /// <summary>
        /// Background color
        /// </summary>
        private Color backgroundColor;

        /// <summary>
        /// Text alignment of text field
        /// </summary>
        private TextAlignment textAlignment;

        /// <summary>
        /// Constructor
        /// </summary>
        public TextFieldStyle()
        {
            // The public constructor gives each style its own Font instance.
            this.font = new Font();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="font">
        /// Font of text
        /// </param>
        internal TextFieldStyle(IFont font)
        {
            // Keeps the given instance rather than a copy, so styles built from one IFont share
            // it. Null is not rejected and leaves Font null.
            this.font = font;
        }

        /// <summary>
        /// Gets or sets border width. Null if not initialized
        /// </summary>
        public int? BorderWidth
        {
            get
            {
                return this.borderWidth;
            }

            set
            {
                // No range check is applied. Null means the width was never set.
                this.borderWidth = value;
            }
        }

        /// <summary>
        /// Gets or sets border color.
        /// </summary>
        public Color BorderColor
        {
            get
            {
                // Until set, this is default(Color), which is Color.Empty.
                return this.borderColor;
            }

            set
            {
                this.borderColor = value;
            }
        }

        /// <summary>
        /// Gets or sets background color.
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                return this.backgroundColor;
            }

            set
            {
                this.backgroundColor = value;
            }
        }

        /// <summary>
        /// Gets font of the text field
        /// </summary>
        public IFont Font
        {
            get
            {
                return this.font;
            }
        }

        /// <summary>
        /// Gets or sets text alignment of text field
        /// </summary>
        public TextAlignment TextAlignment
        {
            get
            {
                // Until set, this holds the enum's default value.
                return this.textAlignment;
            }

            set
            {
                this.textAlignment = value;
            }
        }
    }
}
