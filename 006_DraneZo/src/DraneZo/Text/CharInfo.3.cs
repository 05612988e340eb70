namespace DraneZo.Text
{
    /// <summary>
    /// Represents the position and the rectangle of a character.
    /// </summary>
    public sealed class CharInfo
    {
        private Position position;
        private Rectangle rectangle;

        /// <summary>
        /// The constructor is internal, so only library code creates these. Both values are stored
        /// as given.
        /// </summary>
        internal CharInfo(Position position, Rectangle rectangle)
        {
            this.position = position;
            this.rectangle = rectangle;
        }

        /// <summary>
        /// Gets the position of the character.
        /// </summary>
        public Position Position
        {
            get { return position; }
        }

        /// <summary>
        /// Gets the rectangle of the character.
        /// </summary>
        public Rectangle Rectangle
        {
            get { return rectangle; }
        }
    }
}
