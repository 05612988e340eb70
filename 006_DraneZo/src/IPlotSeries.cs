/// <summary>
/// Sets an index, a double at a given position, and a label; it also exposes a RootNode.
/// </summary>
internal interface IPlotSeries
{
  void SetIndex(int p0);

  void SetValueAt(int p0, double p1);

  void SetLabel(string p0);

  RootNode GetRoot();
}
