/*
 * A serializable key whose validation refreshes the context's target and then always passes.
 */
using System;
[Serializable]
internal sealed class ValidatingKey : ValidatingBase
{
	public override string GetKeyName()
	{
		return StringTable.Get(391232081);
	}

	public override bool Validate(BrushContext context)
	{
		context.GetTarget().Refresh();
		return true;
	}
}
