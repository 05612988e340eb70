/*
 * Holds a foreground and a background Color for styling text, and ToStyleString formats both into
 * one readable line.
 */
using System;

using DraneZo.DataEditor;

namespace DraneZo.Comparison
{
    public class TextStyle
    {
        private Color _color;
        private Color _backgroundColor;

        public Color Color { get => _color; set => _color = value; }
        public Color BackgroundColor { get => _backgroundColor; set => _backgroundColor = value; }

        internal string ToStyleString()
        {
            return string.Format("Color: [{0}], BackgroundColor: [{1}]", Color, BackgroundColor);
        }
    }
}
