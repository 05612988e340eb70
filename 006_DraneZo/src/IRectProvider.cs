using System.Drawing;

internal interface IRectProvider
{
    RectangleF GetBounds(LayoutBox box);
    FontKey GetFontKey(DomElement element);
    /// <summary>
    /// Font lookup also takes the text, so the chosen font can depend on it.
    /// </summary>
    IFontInfo GetFont(ValueInterpolator interpolator, FontKey key, string text);
}
