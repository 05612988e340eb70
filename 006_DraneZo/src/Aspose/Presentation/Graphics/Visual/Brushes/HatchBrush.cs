/*
 * Fill brush that stores a foreground colour, a background colour and a hatch style. Each value is
 * read and written through a plain getter/setter pair, and none of the setters checks its value.
 */
using System;

namespace Aspose.Presentation.Graphics.Visual.Brushes
{
    [Serializable]
    internal sealed class HatchBrush : Brush
    {
        private Color foregroundColor;
        private Color backgroundColor;
        private HatchStyle hatchStyle;

        /// <summary>
        /// Nothing is initialised here, so all three fields keep their default values until the
        /// setters are called.
        /// </summary>
        public HatchBrush()
        {
        }

        public Color GetForegroundColor()
        {
            return foregroundColor;
        }

        public void SetForegroundColor( Color value )
        {
            foregroundColor = value;
        }

        public Color GetBackgroundColor()
        {
            return backgroundColor;
        }

        public void SetBackgroundColor( Color value )
        {
            backgroundColor = value;
        }

        public HatchStyle GetHatchStyle()
        {
            return hatchStyle;
        }

        public void SetHatchStyle( HatchStyle value )
        {
            hatchStyle = value;
        }
    }
}
