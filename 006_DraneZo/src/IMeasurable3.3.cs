/// <summary>
/// Measures width and height as vhr for a jqq font at a size, and reports whether it has been
/// measured.
/// </summary>
internal interface IMeasurable3
{
  bool IsMeasured();

  vhr MeasureWidth(jqq font, double size);

  vhr MeasureHeight(jqq font, double size);
}
