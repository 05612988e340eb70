/*
 * Process empties the context's stack and always returns true.
 */
using System;

[Serializable]
internal sealed class ResetStep2 : ComponentRegistry6
{
	public override string GetKindName()
	{
		return StringDecoder2.GetString(1581228386);
	}

	public override bool Process(ExecutionContext context)
	{
		context.ClearStack();
		return true;
	}
}
