/*
 * A command that replaces the top value-stack entry with a fixed string from StringDecoder2. It
 * returns false.
 */
using System;

[Serializable]
internal sealed class ObjectStringCommand : DescriptorBase3
{
	public override string GetName()
	{
		return StringDecoder2.GetString(1581233241);
	}

	public override bool Execute(ExecutionContext context)
	{
		// The current top entry is discarded before the string is pushed, so the stack depth stays
		// the same.
		context.GetValueStackView().Pop();
		context.GetValueStackView().PushString(StringDecoder2.GetString(1580374644));
		return false;
	}
}
