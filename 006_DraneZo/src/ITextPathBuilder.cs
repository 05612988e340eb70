/// <summary>
/// Chainable text builder in which every method returns an ITextPathBuilder. It extends
/// IPathBuilderBase, whose GetLabel returns this type. NextLine takes either no arguments or two
/// doubles. Each ShowText overload takes text and two doubles, then either nothing, an IFontSource
/// with or without a double, a string and a double, or an IWorkbookView and a double. CurveTo here
/// takes six doubles, not four as on IPathBuilder2.
/// </summary>
interface ITextPathBuilder : IPathBuilderBase
{
    ITextPathBuilder Reset();
    ITextPathBuilder Close();
    ITextPathBuilder NextLine(double p0, double p1);
    ITextPathBuilder MoveTextPosition(double p0, double p1);
    ITextPathBuilder NextLine();
    ITextPathBuilder CurveTo(double p0, double p1, double p2, double p3, double p4, double p5);
    ITextPathBuilder ShowText(string p0, double p1, double p2, IFontSource p3);
    ITextPathBuilder ShowText(string p0, double p1, double p2);
    ITextPathBuilder ShowText(string p0, double p1, double p2, IFontSource p3, double p4);
    ITextPathBuilder ShowTextWithSpacing(string p0, double p1, double p2, string p3, double p4);
    ITextPathBuilder ShowText(string p0, double p1, double p2, string p3, double p4);
    ITextPathBuilder ShowText(string p0, double p1, double p2, IWorkbookView p3, double p4);
    ITextPathBuilder SetCharSpacing(double p0);
    ITextPathBuilder SetWordSpacing(double p0);
    ITextPathBuilder SetHorizontalScaling(double p0);
    ITextPathBuilder SetLeading(double p0);
    ITextPathBuilder SetFont(string p0, double p1);
    ITextPathBuilder SetRenderingMode(DraneZo.Text.TextRenderingMode p0);
    ITextPathBuilder SetRise(double p0);
}
