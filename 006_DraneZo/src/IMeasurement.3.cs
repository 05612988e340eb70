/// <summary>
/// Measurement exposing a value, height, depth, offset, style and unit; only width and depth can be
/// set.
/// </summary>
internal interface IMeasurement
{
  MeasurementOffset GetOffset();

  double GetValue();

  void SetWidth(double width);

  double GetHeight();

  MeasurementStyle GetStyle();

  UnitSpec GetUnit();

  double GetDepth();

  void SetDepth(double depth);

  string ToString();
}
