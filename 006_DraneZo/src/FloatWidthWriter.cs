/// <summary>
/// Stores the context's real operand value, narrowed to float, as the state's width.
/// </summary>
internal sealed class FloatWidthWriter : GuardedOperation
{
    protected override void Execute()
    {
        RealOperand operand = (object)GetContext() as RealOperand;
        GetState().SetWidth((float)operand.GetValue());
    }
}
