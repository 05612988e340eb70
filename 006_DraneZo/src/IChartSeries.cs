/// <summary>
/// Index-based series values: TrySetValue reports success as a bool, and IsInRange checks a
/// candidate value at an index.
/// </summary>
internal interface IChartSeries
{
  int SeriesCount();
  int PointCount();
  double GetValue(int p0);
  bool TrySetValue(int p0, double p1);
  bool IsInRange(int p0, double p1);
  bool IsVisible(int p0);
  IPdfObject[] GetChildren();
}
