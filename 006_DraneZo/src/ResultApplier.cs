/// <summary>
/// Pushes the start of the context's range value onto the state stack.
/// </summary>
internal sealed class ResultApplier : GuardedOperation
{
  protected override void Execute()
  {
    RangeValue range = (object) this.GetContext() as RangeValue;
    this.GetState().Push(range.RangeStart());
  }
}
