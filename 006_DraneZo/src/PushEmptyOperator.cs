/*
 * Operator that calls the stack's BeginGuard, then pushes a new NamedValueNode, and always reports
 * success.
 */
using System;

[Serializable]
internal sealed class PushEmptyOperator : ThreadScopedHandlers
{
	public override string GetName()
	{
		return StringTable5.Lookup(-844752421);
	}

	public override bool ThrowUnsupported(EvalStack stack)
	{
		stack.BeginGuard();
		stack.Push((DocumentItem)new NamedValueNode());
		return true;
	}
}
