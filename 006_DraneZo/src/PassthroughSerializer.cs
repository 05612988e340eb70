using System;

[Serializable]
internal sealed class PassthroughSerializer : ActionRegistry3
{
	public override string GetTypeName()
	{
		return StringTable5.Lookup(-845032688);
	}

	/// <summary>
	/// Pushes one value taken from the stack's context, without popping any operand, and always
	/// succeeds.
	/// </summary>
	public override bool Execute(EvalStack stack)
	{
		stack.Push(stack.__n9ceaa4ac80af10b144b7e2f3().__nf4bd7805485f642ca141a667());
		return true;
	}
}
