/*
 * Immutable value holding a label, a width, a height, a font style and a paint, all set once in
 * the constructor and read through getters.
 */
namespace DraneZo
{
    /// <summary>
    /// As a struct, default(TextLayout6) has a null label, a null style and paint, and zero sizes.
    /// </summary>
    internal struct TextLayout6
    {
        private readonly string label;
        private readonly float width;
        private readonly FontStyle3 style;
        private readonly IPaint alignment;
        private readonly float height;
        /// <summary>
        /// Height comes last, after style and paint, rather than next to width, so callers passing
        /// positional floats must not swap them.
        /// </summary>
        internal TextLayout6(string label, float width, FontStyle3 style, IPaint alignment, float height)
        {
            this.label = label;
            this.width = width;
            this.style = style;
            this.alignment = alignment;
            this.height = height;
        }

        internal string GetLabel()
        {
            return this.label;
        }

        internal float GetWidth()
        {
            return this.width;
        }

        internal FontStyle3 GetStyle()
        {
            return this.style;
        }

        internal IPaint GetAlignment()
        {
            return this.alignment;
        }

        internal float GetHeight()
        {
            return this.height;
        }
    }
}
