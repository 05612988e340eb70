using System.Drawing;

namespace DraneZo.Drawing
{
    /// <summary>
    /// Abstract pattern color space.
    /// </summary>
    public abstract class PatternColorSpace
    {
        /// <summary>
        /// Active pattern color.
        /// </summary>
        private Color activeColor;

        /// <summary>
        /// Active color destination rectangle.
        /// </summary>
        private RectangleF activeColorDestRect;

        /// <summary>
        /// Gets the shading color for rendering.
        /// </summary>
        internal Color GetColor()
        {
            return this.activeColor;
        }

        internal void SetColor(Color value)
        {
            this.activeColor = value;
        }

        internal RectangleF GetBounds()
        {
            return this.activeColorDestRect;
        }

        internal void SetBounds(RectangleF value)
        {
            this.activeColorDestRect = value;
        }

        private bool activeColorWasSet;

        internal bool GetShadingFlag()
        {
            return this.activeColorWasSet;
        }

        internal void SetShadingFlag(bool value)
        {
            this.activeColorWasSet = value;
        }
    }
}
