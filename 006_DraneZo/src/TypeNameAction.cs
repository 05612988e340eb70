/*
 * Action that stores the source's current value, cast to Item, as the container's item and always
 * reports success.
 */
using System;

[Serializable]
internal sealed class TypeNameAction : ActionBase
{
	public override string GetTypeName()
	{
		return StringTable2.GetString2(2121799803);
	}

	public override bool Apply(Container container)
	{
		container.SetItem((Item)container.GetSource().GetCurrent());
		return true;
	}
}
