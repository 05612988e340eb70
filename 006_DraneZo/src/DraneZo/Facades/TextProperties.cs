using System.Drawing;

namespace DraneZo.Facades
{
    /// <summary>
    /// Represents a set of set of properties for text stamps but, for the time being, it defines only the properties of the text and the font color.
    /// </summary>
    public sealed class TextProperties
    {
        /// <summary>
        /// Creates a new instance of TextProperties. The TextProperties object is used for initializing <see cref="PdfFileStamp.AddNewStampTextHeader"/> method.
        /// 
        /// The instance of TextProperties can be also used to set default properties for further work with PdfFileStamp methods.
        /// </summary>
        /// <param name="textSize">Size of the text</param>
        public TextProperties(double textSize)
        {
            // This is the only constructor and it sets the size, so IsTextSizeSpecified is always
            // true for any instance.
            _textSize = textSize;
            _isTextSizeSpecified = true;
        }

        /// <summary>
        /// Gets/sets the text color.
        /// </summary>
        public System.Drawing.Color Color
        {
            get
            {
                return _color;
            }
            set
            {
                // Setting the color marks it as specified. The flag is never cleared, even when
                // default(Color) is assigned.
                _color = value;
                _isColorSpecified = true;
            }
        }

        /// <summary>
        /// Gets info about whether the color is specified or not.
        /// </summary>
        public bool IsColorSpecified
        {
            get
            {
                return _isColorSpecified;
            }
        }

        /// <summary>
        /// Size of the text.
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
        /// Gets info about whether the size is specified or not.
        /// </summary>
        public bool IsTextSizeSpecified
        {
            get
            {
                return _isTextSizeSpecified;
            }
        }

        /// <summary>
        /// Until Color is set this holds default(Color). Callers check IsColorSpecified to tell it
        /// apart from a chosen color.
        /// </summary>
        private System.Drawing.Color _color;
        private double _textSize;
        private bool _isColorSpecified = false;
        private bool _isTextSizeSpecified = false;
    }
}
