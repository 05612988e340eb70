/*
 * Single-colour brush holding one Color. The colour can be given to the constructor or through
 * SetColor.
 */
using System;

namespace Aspose.Presentation.Graphics.Visual.Brushes
{
    [Serializable]
    internal sealed class SolidBrush : Brush
    {
        private Color color;

        /// <summary>
        /// The colour field keeps its default value until SetColor is called.
        /// </summary>
        public SolidBrush()
        {
        }

        public SolidBrush( Color value )
        {
            color = value;
        }

        public Color GetColor()
        {
            return color;
        }

        public void SetColor( Color value )
        {
            color = value;
        }
    }
}
