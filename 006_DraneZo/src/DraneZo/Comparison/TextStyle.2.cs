namespace DraneZo.Comparison
{
    /// <summary>
    /// Determines display style for a DIFF operation
    /// </summary>
    public class TextStyle
    {
        private Color color;
        private Color backgroundColor;
        /// <summary>
        /// The font color.
        /// </summary>
        public Color Color { get { return this.color; } set { this.color = value; } }
        /// <summary>
        /// The background color.
        /// </summary>
        public Color BackgroundColor { get { return this.backgroundColor; } set { this.backgroundColor = value; } }
        /// <summary>
        /// Both colors are formatted through their ToString inside single quotes. A null color
        /// becomes an empty value, e.g. bgcolor=''.
        /// </summary>
        internal string ToStyleString()
        {
            return string.Format("color='{0}' bgcolor='{1}'", Color, BackgroundColor);
        }
    }
}
