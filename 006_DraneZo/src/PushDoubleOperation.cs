/*
 * Operator that pushes the current scope's integer value onto the execution context as a double.
 */
using System;

[Serializable]
internal sealed class PushDoubleOperation : OperatorSet
{
	public override string GetKeyword()
	{
		return StringDecoder2.GetString(1580234828);
	}

	public override bool Process(ExecutionContext context)
	{
		context.Push((double)context.GetCurrentScope().GetIntValue());
		return true;
	}
}
