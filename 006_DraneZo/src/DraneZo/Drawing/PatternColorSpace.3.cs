/*
 * Abstract holder for a pattern's color, its RectangleF bounds and an active flag, each kept
 * behind an internal get/set method pair. The class adds no logic, so derived types and callers
 * decide what the values mean and when the flag changes.
 */
using System.Drawing;

namespace DraneZo.Drawing
{
    /// <summary>
    /// Specifies representation of Pattern color space. 
    /// </summary>
    public abstract class PatternColorSpace
    {
        private Color _color;
        private RectangleF _bounds;
        private bool _isActive;

        internal Color GetColor()
        {
            return this._color;
        }

        internal void SetColor(Color value)
        {
            this._color = value;
        }

        internal RectangleF GetBounds()
        {
            return this._bounds;
        }

        internal void SetBounds(RectangleF value)
        {
            this._bounds = value;
        }

        internal bool IsActive()
        {
            return this._isActive;
        }

        internal void SetActive(bool value)
        {
            this._isActive = value;
        }
    }
}
