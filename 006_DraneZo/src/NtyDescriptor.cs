/*
 * Binds NtyElement to ScriptObjectBinder.BinderType; Register adds no members.
 */
using System;

internal sealed partial class NtyDescriptor : ElementBindingBase
{
	static NtyDescriptor()
	{
		ntyType = typeof(NtyElement);
	}

	public override void Register()
	{
	}

	public override Type GetTargetType()
	{
		return ntyType;
	}

	protected override Type GetBinderType()
	{
		return ScriptObjectBinder.BinderType;
	}
}
