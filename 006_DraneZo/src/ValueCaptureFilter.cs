/*
 * Its constructor sets acceptedTypes to DocumentItem alone. Matches pops one value from the
 * evaluation stack and returns true whatever it was, so each call removes one entry.
 */
using System;

[Serializable]
internal sealed class ValueCaptureFilter : NodeRegistry
{
	public ValueCaptureFilter()
	{
		if (!this.initialized)
		{
			this.RegisterTypes();
			this.initialized = true;
		}
	}

	public override string GetFilterName()
	{
		return StringTable5.Lookup(-844779475);
	}

	private void RegisterTypes()
	{
		base.acceptedTypes = new Type[]
		{
			typeof(DocumentItem)
		};
	}

	public override bool Matches(EvalStack stack)
	{
		object value = stack.Pop();
		return true;
	}

	private bool initialized;
}
