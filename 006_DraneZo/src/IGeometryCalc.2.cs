/// <summary>
/// Computes left, top, right and bottom outputs from a rectangle, a start-end-step range and an int
/// array, in either float or int form. GetPointCount reports a point count.
/// </summary>
internal interface IGeometryCalc
{
  int GetPointCount();
  void Calculate(int x, int y, int width, int height, int start, int end, int step, int[] values, out float left, out float top, out float right, out float bottom);
  void Calculate(int x, int y, int width, int height, int start, int end, int step, int[] values, out int left, out int top, out int right, out int bottom);
}
