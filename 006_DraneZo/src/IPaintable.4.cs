/// <summary>
/// Paints onto a path builder, optionally with an explicit float width.
/// </summary>
internal interface IPaintable {
  void Paint(IPathBuilder7 path);
  void Paint(IPathBuilder7 path, float width);
}
