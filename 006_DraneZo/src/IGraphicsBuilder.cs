/// <summary>
/// Path and text drawing builder that extends IPageFactory. Every method returns an
/// IGraphicsBuilder, so calls can be chained, for example MoveTo2, then LineTo2, then ClosePath, in
/// a single expression.
/// </summary>
internal interface IGraphicsBuilder : IPageFactory
{
    IGraphicsBuilder SaveState2();

    IGraphicsBuilder RestoreState2();

    IGraphicsBuilder MoveTo2(double x, double y);

    IGraphicsBuilder LineTo2(double x, double y);

    IGraphicsBuilder ClosePath();

    IGraphicsBuilder CurveTo(double x1, double y1, double x2, double y2, double x3, double y3);

    /// <summary>
    /// The three AddText overloads take a FontDescriptor4, no font, or a descriptor with an
    /// explicit size. The three named variants below instead take a family name, a font name or an
    /// IFontHost, each with a size.
    /// </summary>
    IGraphicsBuilder AddText(string text, double x, double y, FontDescriptor4 font);

    IGraphicsBuilder AddText(string text, double x, double y);

    IGraphicsBuilder AddText(string text, double x, double y, FontDescriptor4 font, double fontSize);

    IGraphicsBuilder AddTextWithFontFamily(string text, double x, double y, string fontFamily, double fontSize);

    IGraphicsBuilder AddTextWithFontName(string text, double x, double y, string fontName, double fontSize);

    IGraphicsBuilder AddTextWithFont(string text, double x, double y, IFontHost font, double fontSize);

    IGraphicsBuilder SetLineWidth(double width);

    IGraphicsBuilder SetMiterLimit(double limit);

    IGraphicsBuilder SetFlatness2(double flatness);

    IGraphicsBuilder SetCharacterSpacing(double spacing);

    IGraphicsBuilder SetFontSize(string fontName, double fontSize);

    IGraphicsBuilder SetTextRenderingMode(DraneZo.Text.TextRenderingMode mode);

    IGraphicsBuilder SetOpacity(double opacity);
}
