namespace DraneZo.Drawing
{
    /// <summary>
    /// Base for fill patterns. Colour, bounds and the active flag are stored exactly as given, with
    /// no validation, so callers keep them consistent. The field names do not match the accessors
    /// that read them.
    /// </summary>
    public abstract class PatternColorSpace
    {
        private Color colorSpace;

        private System.Drawing.RectangleF matrix;

        private bool paint;

        /// <summary>Gets pattern color.</summary>
        internal Color GetColor()
        {
            return colorSpace;
        }

        /// <summary>Sets pattern color.</summary>
        internal void SetColor(Color color)
        {
            colorSpace = color;
        }

        /// <summary>Gets pattern bounds.</summary>
        internal System.Drawing.RectangleF GetBounds()
        {
            return matrix;
        }

        /// <summary>Sets pattern bounds.</summary>
        internal void SetBounds(System.Drawing.RectangleF bounds)
        {
            matrix = bounds;
        }

        /// <summary>Gets flag that determines whether pattern is applied.</summary>
        internal bool GetActive()
        {
            return paint;
        }

        /// <summary>Sets flag that determines whether pattern is applied.</summary>
        internal void SetActive(bool active)
        {
            paint = active;
        }
    }
}
