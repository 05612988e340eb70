using System;

namespace DraneZo.Facades
{
    /// <summary>
    /// Structure defining text parameters
    /// </summary>
    public sealed class TextProperties
    {
        private System.Drawing.Color m_color;
        /// <summary>
        /// The flags record explicit assignment, because a default Color and a size of 0 cannot be
        /// told apart from deliberately chosen values.
        /// </summary>
        private bool m_colorIsSpecified;
        private double m_size = 0;
        private bool m_sizeIsSpecified;

        /// <summary>
        /// Constructor for text parameters with specified text size
        /// </summary>
        /// <param name="textSize">Text size</param>
        public TextProperties(double textSize)
        {
            // The only constructor sets the size, and nothing clears the flag, so
            // IsTextSizeSpecified is always true. The color flag stays false until Color is
            // assigned.
            this.m_size = textSize;
            this.m_sizeIsSpecified = true;
        }

        /// <summary>
        /// Text color property
        /// </summary>
        public System.Drawing.Color Color
        {
            get { return this.m_color; }
            set
            {
                this.m_color = value;
                // Any assignment marks the color as specified, even one that equals the current
                // value.
                this.m_colorIsSpecified = true;
            }
        }

        /// <summary>
        /// Flag property that determines whether color is specified
        /// </summary>
        public bool IsColorSpecified
        {
            get { return m_colorIsSpecified; }
        }

        /// <summary>
        /// Text size property
        /// </summary>
        public double TextSize
        {
            get { return this.m_size; }
            set
            {
                this.m_size = value;
                this.m_sizeIsSpecified = true;
            }
        }

        /// <summary>
        /// Flag property that determines whether text size is specified
        /// </summary>
        public bool IsTextSizeSpecified
        {
            get { return this.m_sizeIsSpecified; }
        }
    }

    /// <summary>
    /// Vertical alignment type
    /// </summary>
    [Obsolete("Use DraneZo.VerticalAlignment type")]
    public sealed class VerticalAlignmentType
    {
        /// <summary>
        /// Top alignment type
        /// </summary>
        public static VerticalAlignmentType Top = new VerticalAlignmentType("Top");

        /// <summary>
        /// Center alignment type
        /// </summary>
        public static VerticalAlignmentType Center = new VerticalAlignmentType("Center");

        /// <summary>
        /// Bottom alignment type
        /// </summary>
        public static VerticalAlignmentType Bottom = new VerticalAlignmentType("Bottom");

        #region Construct

        ///<summary>
        /// Construct from string value
        ///</summary>
        ///<param name="name">Name of alignment type</param>
        public VerticalAlignmentType(string name)
        {
            // ToString returns this name. Equals is not overridden, so two instances with the same
            // name compare unequal unless they are the same object.
            this.name = name;
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            return name;
        }

        #endregion

        #region Fields
        private string name;
        #endregion
    }
}
