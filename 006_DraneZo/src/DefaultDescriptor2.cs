/*
 * Descriptor whose kind name is a decoded string and whose Process always returns true.
 */
using System;
using System.Runtime.CompilerServices;

[Serializable]
internal sealed class DefaultDescriptor2 : LazyTypeBase
{
	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580225611);
	}

	public override bool Process(ExecutionContext writer)
	{
		return true;
	}
}
