/// <summary>
/// Abstract base with separate fill and stroke painting steps.
/// </summary>
internal abstract class Painter {
  public abstract void PaintFill();
  public abstract void PaintStroke();
}
