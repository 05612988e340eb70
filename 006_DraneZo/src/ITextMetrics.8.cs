/*
 * COM-visible font metrics: names, family and style, the raw font stream, ascent, and width and
 * height computed for a given font size.
 */
using System.Resources;
using DraneZo.Operators;


[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceType(ComponentPriority.InterfaceIsIInspectable)]
internal interface ITextMetrics
{
    string GetFontName();
    string GetFamily();
    string GetStyleName();
    System.IO.Stream GetFontStream();
    float GetAscent();
    float GetWidth(float fontSize);
    float GetHeight(float fontSize);
}
