using System.Drawing;

namespace DraneZo.Facades
{
    /// <summary>
    /// Represent text properties
    /// </summary>
    public sealed class TextProperties
    {
        private System.Drawing.Color color;

        private double textSize;

        /// <summary>
        /// The flags record whether a value was set explicitly. Until Color is set, it holds the
        /// default struct value.
        /// </summary>
        private bool isColorSpecified;

        private bool isTextSizeSpecified;

        /// <summary>
        /// Creates instance of this object
        /// </summary>
        /// <param name="textSize">Text size</param>
        public TextProperties(double textSize)
        {
            // Text size counts as specified from construction on. Colour stays unspecified until
            // the Color setter runs.
            this.textSize = textSize;
            this.isTextSizeSpecified = true;
        }

        /// <summary>
        /// Gets or sets text color
        /// </summary>
        public System.Drawing.Color Color
        {
            get
            {
                return this.color;
            }

            set
            {
                // Assigning any colour, even the default one, marks it as specified. No member
                // clears the flag.
                this.color = value;
                this.isColorSpecified = true;
            }
        }

        /// <summary>
        /// Gets whether color of font was specified or not
        /// </summary>
        public bool IsColorSpecified
        {
            get
            {
                return this.isColorSpecified;
            }
        }

        /// <summary>
        /// Gets or sets text size
        /// </summary>
        public double TextSize
        {
            get
            {
                return this.textSize;
            }

            set
            {
                // The flag is set whatever the value is, including zero or a negative size.
                this.textSize = value;
                this.isTextSizeSpecified = true;
            }
        }

        /// <summary>
        /// Gets whether text size was specified or not
        /// </summary>
        public bool IsTextSizeSpecified
        {
            get
            {
                return this.isTextSizeSpecified;
            }
        }
    }
}
