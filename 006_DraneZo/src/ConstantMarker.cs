/*
 * Pushes TimestampProvider's current millisecond timestamp onto the stack and always succeeds.
 */
using System;

[Serializable]
internal sealed class ConstantMarker : TimestampProvider
{
	public override string GetTagName()
	{
		return StringTable5.Lookup(-844233639);
	}

	public override bool Validate(EvalStack stack)
	{
		stack.Push(TimestampProvider.GetTimestampMillis());
		return true;
	}
}
