/// <summary>
/// Stores the context's WeightedValue3 value, cast to int, as the state's count.
/// </summary>
internal sealed class CountOperandWriter : GuardedOperation
{
	protected override void Execute()
	{
		WeightedValue3 value = GetContext() as WeightedValue3;
		GetState().SetCount((int)value.GetValue());
	}
}
