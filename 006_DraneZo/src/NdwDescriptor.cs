/*
 * Describes NdwElement for script binding. It registers four properties under names fetched from
 * the string table and reports ScriptObjectBinder.BinderType as the binder. The target type is
 * cached once in a static field.
 */
using System;

internal sealed partial class NdwDescriptor : BindingBase
{
	static NdwDescriptor()
	{
		ndwType = typeof(NdwElement);
	}

	public override void Register()
	{
		AddMember(StringTable.GetString(243334458), ComponentKind.Property);
		AddMember(StringTable.GetString(243639394), ComponentKind.Property);
		AddMember(StringTable.GetString(244007587), ComponentKind.Property);
		AddMember(StringTable.GetString(243301650), ComponentKind.Property);
	}

	public override Type GetTargetType()
	{
		return ndwType;
	}

	protected override Type GetBinderType()
	{
		return ScriptObjectBinder.BinderType;
	}
}
