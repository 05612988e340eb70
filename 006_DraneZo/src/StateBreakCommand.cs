/// <summary>
/// Pushes a Break state on break and pops it on flush, returning false from both.
/// </summary>
internal sealed class StateBreakCommand : CommandBase5
{
  public override bool TryWriteBreak(Element6 element, EmitContext context)
  {
    context.PushState(GroupKind.Break);
    return false;
  }

  public override bool TryWriteFlush(Element6 element, EmitContext context)
  {
    context.PopAndRelease();
    return false;
  }
}
