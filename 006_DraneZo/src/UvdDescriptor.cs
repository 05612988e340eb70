/*
 * Describes UvdElement for script binding. It registers three properties under the same first
 * three string-table names that NdwDescriptor uses, with ScriptObjectBinder.BinderType as the
 * binder.
 */
using System;

internal sealed partial class UvdDescriptor : BindingBase
{
	static UvdDescriptor()
	{
		uvdType = typeof(UvdElement);
	}

	public override void Register()
	{
		AddMember(StringTable.GetString(243334458), ComponentKind.Property);
		AddMember(StringTable.GetString(243639394), ComponentKind.Property);
		AddMember(StringTable.GetString(244007587), ComponentKind.Property);
	}

	public override Type GetTargetType()
	{
		return uvdType;
	}

	protected override Type GetBinderType()
	{
		return ScriptObjectBinder.BinderType;
	}
}
