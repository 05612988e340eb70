/// <summary>
/// Combines transform and font info getters with text drawing, shape adding and border style
/// setting.
/// </summary>
internal interface IGraphicsContext3
{
  MarkerElement GetTransform();

  void DrawText(
    Axis p0,
    double p1,
    double p2,
    string p3,
    double p4,
    double p5);

  void AddShape(IStyleSettings value);

  void SetBorderStyle(IBorderStyle value);

  ChartPlot GetFontInfo();
}
