/*
 * A brush of a single color; the parameterless constructor leaves the color at its default value,
 * and the color is stored and returned unchanged.
 */
using System;
using System.Drawing;

namespace SelneNo.Brushes
{
    [Serializable]
    internal sealed class SolidBrush : Brush
    {
        #region Fields
        private Color color;
        #endregion

        #region Constructors
        public SolidBrush()
        {
        }

        public SolidBrush(Color color)
        {
            this.color = color;
        }
        #endregion
        #region Methods_Public
        public Color GetColor()
        {
            return this.color;
        }

        public void SetColor(Color value)
        {
            this.color = value;
        }
        #endregion
    }
}
