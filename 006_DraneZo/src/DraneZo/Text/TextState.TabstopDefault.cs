#pragma warning disable CS1591

namespace DraneZo.Text
{
    /// <summary>TextState class is a representation of the state in which the text should appear in PDF, and how it should be rendered.</summary>
    public partial class TextState
    {
        /// <summary>TabStop default value</summary>
        public readonly float TabstopDefaultValue = 8.0F;

        #region internal
        /// <summary>
        /// Each assignment runs the public property setter, so it also updates this state's
        /// explicit-set flags, the same as assigning the properties one by one.
        /// </summary>
        internal TextState(System.Drawing.Color backgroundColor, System.Drawing.Color foregroundColor, FontStyles fontStyle, Font font, float fontSize)
        {
            BackgroundColor = Color.FromRgb(backgroundColor);
            ForegroundColor = Color.FromRgb(foregroundColor);
            FontStyle = fontStyle;
            Font = font;
            FontSize = fontSize;
        }
        #endregion
    }
}
#pragma warning restore CS1591
