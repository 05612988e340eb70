/*
 * Disposable state that is read through getters, apart from Fill and Stroke. Those two take a
 * render session and return a typed resource. The getters cover scale on each axis, a matrix, a
 * gradient, opacity, a dash pattern, spacing, box edges and many colours. Font getters cover base,
 * fallback, bold and italic variants, generic families and interface roles.
 */
using System;
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IGraphicsState : System.IDisposable
{
    IScale GetScaleX();

    IScale GetScaleY();

    ITypedResource Fill(IRenderSession2 session);

    ITypedResource Stroke(IRenderSession2 session);

    IMatrix2D GetMatrix();

    IFontInfo GetFont();

    IFontInfo GetFallbackFont();

    IGradient GetGradient();

    float GetOpacity();

    IUnderline GetUnderline();

    IFontInfo GetBoldFont();

    float[] GetDashPattern();

    IFontInfo GetItalicFont();

    IFontInfo GetBoldItalicFont();

    IFontInfo GetSerifFont();

    IFontInfo GetSansSerifFont();

    IFontInfo GetMonospaceFont();

    IFontInfo GetCursiveFont();

    IFontInfo GetFantasyFont();

    IFontInfo GetSymbolFont();

    IFontInfo GetHeadingFont();

    IFontInfo GetCaptionFont();

    IFontInfo GetMenuFont();

    CssValue GetColor();

    IFontInfo GetStatusFont();

    float GetLineWidth();

    float GetLetterSpacing();

    float GetWordSpacing();

    CssValue GetBackgroundColor();

    /// <summary>
    /// Padding, margin and border share one return type.
    /// </summary>
    rdg GetPadding();

    rdg GetMargin();

    rdg GetBorder();

    CssValue GetBorderColor();

    ResultValue GetResult();

    CssValue GetOutlineColor();

    CssValue GetShadowColor();

    CssValue GetTextColor();

    CssValue GetLinkColor();

    CssValue GetSelectionColor();

    IStyleRef GetStyleRef();
}
