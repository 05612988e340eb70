/*
 * Pairs a character's Position with its Rectangle; the internal constructor sets both once and the
 * private setters keep them fixed to outside code.
 */
namespace DraneZo.Text
{
    /// <summary>
    /// Class aggregates information about text char.
    /// </summary>
    public sealed class CharInfo
    { 
        internal CharInfo(Position position, Rectangle rectangle)
        {
            this.Position = position;
            this.Rectangle = rectangle;            
        }

        public Position Position { get; private set; }
        public Rectangle Rectangle { get; private set; }
    }
}
