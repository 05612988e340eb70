/*
 * Node whose processing hands UnixTimeMillis() to the execution context and always reports
 * success.
 */
using System;

[Serializable]
internal sealed class ContextAction : NodeRegistry
{
	public override string GetKindName()
	{
		return StringDecoder2.GetString(1581232405);
	}

	public override bool Process(ExecutionContext context)
	{
		context.__n72e6ed4ee229fc2652542484(UnixTimeMillis());
		return true;
	}
}
