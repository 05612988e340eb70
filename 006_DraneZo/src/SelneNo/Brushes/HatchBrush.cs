/*
 * Describes a hatch fill as a foreground color, a background color and a hatch style, each stored
 * and returned unchanged with no validation. The parameterless constructor leaves both colors at
 * the default Color value and the style at its enum's zero value, so callers set all three before
 * use.
 */
using System;
using System.Drawing;

namespace SelneNo.Brushes
{
    [Serializable]
    internal sealed class HatchBrush : Brush
    {
        #region Fields
        private Color foregroundColor;
        private Color backgroundColor;
        private HatchStyle hatchStyle;
        #endregion
        #region Constructors
        public HatchBrush()
        {
        }
        #endregion
        #region Methods_Public
        public Color GetForegroundColor()
        {
            return this.foregroundColor;
        }

        public void SetForegroundColor(Color value)
        {
            this.foregroundColor = value;
        }

        public Color GetBackgroundColor()
        {
            return this.backgroundColor;
        }

        public void SetBackgroundColor(Color value)
        {
            this.backgroundColor = value;
        }

        public HatchStyle GetHatchStyle()
        {
            return this.hatchStyle;
        }

        public void SetHatchStyle(HatchStyle value)
        {
            this.hatchStyle = value;
        }
        #endregion
    }
}
