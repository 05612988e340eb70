/*
 * Process pushes a text segment built from a decoded label and the context's operand, and always
 * reports success.
 */
using System;

[Serializable]
internal sealed class ReplyAction : NodeRegistry
{
	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580670036);
	}

	public override bool Process(ExecutionContext next)
	{
		next.Push(new TextSegment2(StringDecoder2.GetString(1580670551), next.GetOperand()));
		return true;
	}
}
