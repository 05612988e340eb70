/// <summary>
/// Draws an egu element in a zfg context, either whole, as its outline only, or as its fill only.
/// </summary>
internal interface IDrawingVisitor2
{
  void DrawElement(egu element, zfg context);

  void DrawElementOutline(egu element, zfg context);

  void DrawElementFill(egu element, zfg context);
}
