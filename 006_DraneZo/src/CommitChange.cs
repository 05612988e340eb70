/*
 * A serializable change handler that calls one method on the render context when applied and
 * always reports success.
 */
using System;

[Serializable]
internal sealed class CommitChange : ChangeHandlerBase
{
	public override string GetTypeName()
	{
		return StringTable2.ezih(937195748);
	}

	public override bool Apply(RenderContext2 A_0)
	{
		A_0.__na11cf9e922335af4def2ad88();
		return true;
	}
}
