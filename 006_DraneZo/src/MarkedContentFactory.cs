/// <summary>
/// Operator whose execution exits the renderer's current content-holder scope, and which creates
/// EMC operator instances.
/// </summary>
internal sealed class MarkedContentFactory : OperatorBase
{
  protected override void ExecuteCore(PageRenderer2 renderer)
  {
    renderer.GetDrawState().GetContentHolder().Exit(renderer);
  }

  public override DraneZo.Operator GetOperator(int index)
  {
    return new DraneZo.Operators.EMC(index, this);
  }
}
