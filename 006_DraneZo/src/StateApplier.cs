/// <summary>
/// Copies the amount from the context, taken as a Measure, into the current state.
/// </summary>
internal sealed class StateApplier : GuardedOperation
{
    protected override void Execute()
    {
        Measure measure = GetContext() as Measure;
        GetState().SetAmount(measure.GetAmount());
    }
}
