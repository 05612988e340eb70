/*
 * A serializable operation that, when processed, sets the flag on the current scope's graphics
 * state and always reports success.
 */
using System;

[Serializable]
internal sealed class FlagTransform : ElementSet
{
	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580665385);
	}

	public override bool Process(ExecutionContext context)
	{
		context.GetCurrentScope().GetGraphicsState().SetFlag(true);
		return true;
	}
}
