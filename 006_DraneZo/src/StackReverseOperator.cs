/*
 * Operator that fills the array taken from the stack with as many items as it has slots, then
 * pushes the array back.
 */
using System;

[Serializable]
internal sealed class StackReverseOperator : ThreadScopedHandlers
{
	private bool initialized;

	public StackReverseOperator()
	{
		if (!initialized)
		{
			InitializeTypes();
			initialized = true;
		}
	}

	public override string GetName()
	{
		return StringTable5.Lookup(-845034851);
	}

	private void InitializeTypes()
	{
		coxn = new Type[] { typeof(ArrayNode) };
	}

	public override bool ThrowUnsupported(EvalStack stack)
	{
		ArrayNode array = stack.PeekAsDelegateValue();
		int size = array.Size();
		// With too few items, an error is reported and no items are taken.
		if (size > stack.Count())
		{
			DocumentItem.ReportError(stack, new RetryStep());
		}
		else
		{
			// Filling runs from the last slot down, so with a, b, c below a size-3 array the
			// result is [a, b, c].
			for (int index = size - 1; index >= 0; index--)
			{
				DocumentItem item = stack.PopItem();
				array.Set(index, item);
			}
			stack.Push((DocumentItem)array);
		}
		return true;
	}
}
