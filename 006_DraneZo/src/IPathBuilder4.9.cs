/*
 * Fluent path and text builder in which every method returns IPathBuilder4, so calls can be
 * chained one after another.
 */
#nullable disable
internal interface IPathBuilder4 : INodeTree
{
  IPathBuilder4 BeginPath();

  IPathBuilder4 ClosePath();

  IPathBuilder4 MoveTo(double p0, double p1);

  IPathBuilder4 LineTo(double p0, double p1);

  IPathBuilder4 Stroke();

  IPathBuilder4 Transform(
    double p0,
    double p1,
    double p2,
    double p3,
    double p4,
    double p5);

  /// <summary>
  /// Every AddText overload starts with a string and two doubles, then varies in how font details
  /// are given: an iix, a string, an IFontFamily, or none at all.
  /// </summary>
  IPathBuilder4 AddText(string p0, double p1, double p2, iix p3);

  IPathBuilder4 AddText(string p0, double p1, double p2);

  IPathBuilder4 AddText(string p0, double p1, double p2, iix p3, double p4);

  IPathBuilder4 AddTextStyled(string p0, double p1, double p2, string p3, double p4);

  IPathBuilder4 AddText(string p0, double p1, double p2, string p3, double p4);

  IPathBuilder4 AddText(string p0, double p1, double p2, IFontFamily p3, double p4);

  IPathBuilder4 SetLeft(double p0);

  IPathBuilder4 SetTop(double p0);

  IPathBuilder4 SetRight(double p0);

  IPathBuilder4 SetBottom(double p0);

  IPathBuilder4 SetFont(string p0, double p1);

  IPathBuilder4 SetRenderingMode(DraneZo.Text.TextRenderingMode p0);

  IPathBuilder4 SetWidth(double p0);
}
