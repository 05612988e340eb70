/*
 * Serializable synchronizer whose processing does nothing and always returns true.
 */
using System;

[Serializable]
internal sealed class PassThroughSurrogate : StyleSynchronizer
{
	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580236734);
	}

	public override bool Process(ExecutionContext context)
	{
		return true;
	}
}
