namespace DraneZo.Text
{
    /// <summary>
    /// Represents a character information
    /// </summary>
    public sealed class CharInfo
    {
        private Position pos;
        private Rectangle rect;

        #region Constructors
        /// <summary>
        /// Created only inside the library. Position and rectangle are kept as given and cannot be
        /// changed afterwards, since neither property has a setter.
        /// </summary>
        internal CharInfo(Position pos, Rectangle rect)
        {
            this.pos = pos;
            this.rect = rect;
        }
        #endregion

        /// <summary>
        /// Gets the position.
        /// </summary>
        /// <value>The position.</value>
        public Position Position
        {
            get
            {
                return this.pos;
            }
        }

        /// <summary>
        /// Gets the rectangle.
        /// </summary>
        /// <value>The rectangle.</value>
        public Rectangle Rectangle
        {
            get
            {
                return this.rect;
            }
        }
    }
}
