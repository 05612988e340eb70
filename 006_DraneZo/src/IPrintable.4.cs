/// <summary>
/// Contract for printing an object onto a given layer.
/// </summary>
internal interface IPrintable {
  void Print(ILayer layer);
}
