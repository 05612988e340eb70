/// <summary>
/// Supplies a CompositeFontProgram layout.
/// </summary>
internal interface ILayoutProvider {
  CompositeFontProgram GetLayout();
}
