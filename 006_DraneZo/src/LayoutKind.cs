/*
 * Declares what layout reads from an element: brush metrics, font, image and text, visible and
 * enabled state, width and a settable height. It also covers margins on four sides, padding on
 * three, optional x and y, and line spacing. Measuring is offered by char, whole string,
 * substring, kerning pair and advance pair. ProcessItems takes a list of layout nodes and returns
 * a list.
 */
using System;
using System.Collections.Generic;
using DraneZo;

internal interface LayoutKind
{
    IFontMetrics GetBrush();
    fgt GetFont();
    bool IsVisible();
    bool IsEnabled();
    mmd GetImage();
    float GetWidth();
    string GetText();
    float GetHeight();
    void SetHeight(float height);
    float GetMarginTop();
    float GetMarginLeft();
    float GetMarginRight();
    float GetMarginBottom();
    float GetPaddingTop();
    float GetPaddingLeft();
    float GetPaddingRight();
    /// <summary>
    /// The nullable x and y let an implementation report that there is no position, which is
    /// distinct from a position of zero.
    /// </summary>
    System.Nullable<float> GetOptionalX();
    System.Nullable<float> GetOptionalY();
    float GetLineSpacing();
    float GetCharWidth(char value);
    float GetTextWidth(string text);
    float GetTextWidth(string text, int start, int length);
    System.Drawing.SizeF MeasureText(string text);
    float GetKerning(ushort first, ushort second);
    float GetAdvance(int first, int second);
    System.Collections.Generic.List<ILayoutNode> ProcessItems(System.Collections.Generic.List<ILayoutNode> items);
}
