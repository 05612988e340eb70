using System;

/// <summary>
/// Binds PropertyModel for script access: four properties are registered by string-table name, and
/// the type reports PropertyModel as its mapped type and the shared script object binder type.
/// </summary>
internal sealed class PropertyTypeMap : BindingBase
{
	private static readonly Type MappedType;

	static PropertyTypeMap()
	{
		MappedType = typeof(PropertyModel);
	}

	public override void RegisterMappings()
	{
		RegisterMember(StringTable.GetString(244020785), ComponentKind.Property);
		RegisterMember(StringTable.GetString(243296014), ComponentKind.Property);
		RegisterMember(StringTable.GetString(243639394), ComponentKind.Property);
		RegisterMember(StringTable.GetString(244007587), ComponentKind.Property);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetMappedType()
	{
		return MappedType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetBinderType()
	{
		return ScriptObjectBinder.ObjectType;
	}
}
