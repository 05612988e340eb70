namespace DraneZo.Text
{
    /// <summary>
    /// Represents information about a character.
    /// </summary>
    public sealed class CharInfo
    {
        /// <summary>
        /// Both values are fixed at construction and the class has no setters, so a CharInfo is a
        /// snapshot of one character's placement as it was computed when created.
        /// </summary>
        private readonly Position position;
        private readonly Rectangle rectangle;

        /// <summary>
        /// Internal, so code outside this assembly cannot create instances; they are obtained from
        /// library code such as the owning text segment.
        /// </summary>
        internal CharInfo(Position position, Rectangle rectangle)
        {
            this.position = position;
            this.rectangle = rectangle;
        }

        /// <summary>
        /// Position of the character.
        /// </summary>
        /// <example>This example shows how to get the positions and bounding boxes of the symbols.
        /// <code>
        /// Document document = new Document(inFile);
        /// document.Pages[1].Accept(new TextAbsorber());
        /// TextFragment textFragment =
        ///     ((TextAbsorber)document.Pages[1].Visitor).TextFragments[1];
        ///
        ///   for (int i = 1; i &lt; textFragment.Text.Length + 1; i++)
        ///   {
        ///       CharInfo charInfo = textFragment.Segments[1].GetCharInfo(i);
        ///       writer.WriteLine(
        ///           $"Character: {textFragment.Text[i-1]}{nl}" +
        ///           $"\tPosition: X = {charInfo.Position.X}, Y = {charInfo.Position.Y}{nl}" +
        ///           $"\tRectangle: LLX = {charInfo.Rectangle.LLX}, LLY = {charInfo.Rectangle.LLY}, URX = {charInfo.Rectangle.URX}, URY = {charInfo.Rectangle.URY}");
        ///   }
        /// </code> </example>
        /// <seealso cref="CharInfo.Rectangle"/>
        public Position Position
        {
            get { return position; }
        }

        /// <summary>
        /// Rectangle that bounds the character.
        /// </summary>
        /// <seealso cref="CharInfo.Position"/>
        /// <seealso cref="CharInfo"/>
        /// <example>See <see cref="CharInfo.Position"/> for example.
        /// </example>
        public Rectangle Rectangle
        {
            get { return rectangle; }
        }
    }
}
