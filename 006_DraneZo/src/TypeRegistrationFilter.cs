/*
 * Its constructor sets acceptedTypes to ActionTypeBase alone. ThrowUnsupported reads the integer
 * on top of the evaluation stack without popping it, passes it to handlers.Dispatch and always
 * returns true.
 */
using System;

[Serializable]
internal sealed class TypeRegistrationFilter : ComponentHost
{
	public TypeRegistrationFilter()
	{
		if (!this.initialized)
		{
			this.RegisterTypes();
			this.initialized = true;
		}
	}

	public override string GetFilterName()
	{
		return StringTable5.Lookup(-844233149);
	}

	private void RegisterTypes()
	{
		base.acceptedTypes = new Type[]
		{
			typeof(ActionTypeBase)
		};
	}

	public override bool ThrowUnsupported(EvalStack stack)
	{
		IntegerValue value = stack.PeekAsIntValue();
		handlers.Dispatch(value.GetInt());
		return true;
	}

	private bool initialized;
}
