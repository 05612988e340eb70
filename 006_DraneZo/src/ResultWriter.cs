/// <summary>
/// Pushes the capacity of the context cell onto the state stack. The context must be a GridCell2;
/// any other type gives null, and the call then throws.
/// </summary>
internal sealed class ResultWriter : GuardedOperation
{
  protected override void Execute()
  {
    GridCell2 cell = this.GetContext() as GridCell2;
    this.GetState().Push(cell.GetCapacity());
  }
}
