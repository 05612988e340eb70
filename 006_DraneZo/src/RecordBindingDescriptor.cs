/*
 * Binding description for HatchPainter that declares three read-write members, the last two shared
 * with the other binding descriptors, and reports FieldKindRegistry.BaseType as its parent type.
 */
using System;

internal sealed class RecordBindingDescriptor : PropertyBindingBase
{
	private static readonly Type componentType;

	static RecordBindingDescriptor()
	{
		componentType = typeof(HatchPainter);
	}

	public override void RegisterMembers()
	{
		Set(StringDecoder2.GetString(1580698809), AccessFlags.Read | AccessFlags.Write);
		Set(StringDecoder2.GetString(1580374556), AccessFlags.Read | AccessFlags.Write);
		Set(StringDecoder2.GetString(1580917849), AccessFlags.Read | AccessFlags.Write);
	}

	public override Type ComponentType()
	{
		return componentType;
	}

	protected override Type ParentType()
	{
		return FieldKindRegistry.BaseType;
	}
}
