/// <summary>
/// Passes the ReferenceHolder context's wrapped value to GetState().bcqk.
/// </summary>
internal sealed class StepHandler : GuardedOperation
{
    protected override void Execute()
    {
        ReferenceHolder holder = GetContext() as ReferenceHolder;
        GetState().bcqk(holder.GetWrappedValue());
    }
}
