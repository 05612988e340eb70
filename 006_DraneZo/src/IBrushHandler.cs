/// <summary>
/// Contract for applying a bki brush, with separate Begin and End calls.
/// </summary>
internal interface IBrushHandler {
  void Begin();
  void Apply(bki brush);
  void End();
}
