/// <summary>
/// Both Compute overloads take the same inputs and return four edges.
/// </summary>
internal interface IMatrixOperations
{
    int GetCount();
    void Compute(
      int x,
      int y,
      int width,
      int height,
      int stride,
      int offset,
      int mode,
      int[] values,
      out float left,
      out float top,
      out float right,
      out float bottom);
    /// <summary>
    /// Same inputs as the float overload, but the edges come back as ints.
    /// </summary>
    void Compute(
      int x,
      int y,
      int width,
      int height,
      int stride,
      int offset,
      int mode,
      int[] values,
      out int left,
      out int top,
      out int right,
      out int bottom);
}
