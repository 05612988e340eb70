/// <summary>
/// Matches a shape when its fill's anlh equals fyqk, or when fyqk is zero and anlh is greater than
/// zero.
/// </summary>
internal sealed class ChildCountCondition : SelectorCondition
{
  public override bool Matches(IDrawingOptions shape)
  {
    return this.fyqk() != 0 ? shape.GetFill().anlh() == this.fyqk() : shape.GetFill().anlh() > this.fyqk();
  }
}
