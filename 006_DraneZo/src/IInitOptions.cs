/// <summary>
/// Text drawing surface that draws positioned strings, sets brush and paint, and exposes its
/// commands.
/// </summary>
internal interface IInitOptions
{
  TextCanvas GetTarget();

  void DrawText(IEntryResult p0, double p1, double p2, string p3, double p4, double p5);

  void SetBrush(BrushInfo p0);

  void SetPaint(PaintInfo p0);

  CommandList GetCommands();
}
