using System.Drawing;

namespace DraneZo.Facades
{
    /// <summary>
    /// TextProperties Class
    /// Representing an object which defines properties of text for form fields.
    /// </summary>
    public sealed class TextProperties
    {
        /// <summary>
        /// Holds the default colour until set; colorSpecified tells an unset colour from one set
        /// explicitly.
        /// </summary>
        private System.Drawing.Color color;
        private double textSize;
        private bool colorSpecified;
        private bool textSizeSpecified;

        /// <summary>
        /// Class constructor
        /// Creates an object and sets property Size.
        /// </summary>
        /// <param name="textSize">Size of the text.
        /// When set to 0 automatically adjusts the font size to fit the field box.</param>
        public TextProperties(double textSize)
        {
            // This is the only constructor, so IsTextSizeSpecified is true for every instance.
            this.textSize = textSize;
            this.textSizeSpecified = true;
        }
        /// <summary>
        /// Gets and sets the color of the form field's text value.
        /// </summary>
        public System.Drawing.Color Color
        {
            get 
            {
                return color;
            }
            set
            {
                // Any assignment marks the colour as specified, even one equal to the default
                // value.
                this.color = value;
                this.colorSpecified = true; 
            } 
        }
        /// <summary>
        /// Returns true if the color for a field's value has been set and false if it is not specified.
        /// </summary>
        public bool IsColorSpecified
        {
            get
            {
                return this.colorSpecified;
            }
        }
        /// <summary>
        /// Gets text size.
        /// </summary>
        public double TextSize
        {
            get
            {
                return textSize;
            }

            set
            {
                textSize = value;
                textSizeSpecified = true;
            }
        }
        /// <summary>
        /// Returns true if the text size has been set and false if it is not specified.
        /// </summary>
        public bool IsTextSizeSpecified
        {
            get 
            { 
                return textSizeSpecified;
            }
        }              
    }
}
