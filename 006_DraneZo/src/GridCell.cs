/// <summary>
/// Mutable grid cell position with int row and column, and a span stored in one byte, so spans
/// above 255 do not fit.
/// </summary>
internal struct GridCell {
  public int Row;
  public int Column;
  public byte Span;
}
