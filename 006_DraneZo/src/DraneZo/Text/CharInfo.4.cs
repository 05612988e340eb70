using System.Runtime.CompilerServices;

namespace DraneZo.Text
{
    /// <summary>
    /// Implements information about the string and rectangle of the symbol in the PDF document.
    /// </summary>
    public sealed class CharInfo
    {
        /// <summary>
        /// Both values are fixed at construction and the class exposes no setters, so a CharInfo
        /// keeps the position and rectangle it was built with.
        /// </summary>
        private Position _position;
        private Rectangle _rectangle;

        internal CharInfo(Position position, Rectangle rectangle)
        {
            _position = position;
            _rectangle = rectangle;
        }

        /// <summary>
        /// Gets value of position for TextSegment.Text[index] char.
        /// </summary>
        public Position Position
        {
            get { return _position; }
        }

        /// <summary>
        /// Gets value of rectangle for TextSegment.Text[index] char.
        /// </summary>
        public Rectangle Rectangle
        {
            get { return _rectangle; }
        }
    }
}
