namespace DraneZo.Text
{
    /// <summary>
    /// Gets information including position and boundaries about the single text character.
    /// </summary>
    public sealed class CharInfo
    {
        private Position position;
        private Rectangle rectangle;

        /// <summary>
        /// Both values are stored as given, with no copy or null check, and the class exposes them
        /// only through getters.
        /// </summary>
        internal CharInfo(Position position, Rectangle rectangle)
        {
            this.position = position;
            this.rectangle = rectangle;
        }

        /// <summary>
        /// Позиция начала знака в строке. Начало координат находится в левом верхнем углу страницы.
        /// </summary>
        public Position Position
        {
            get { return this.position; }
        }

        /// <summary>
        /// Прямоугольник, ограничивающий знак.
        /// </summary>
        public Rectangle Rectangle
        {
            get { return this.rectangle; }
        }
    }
}
