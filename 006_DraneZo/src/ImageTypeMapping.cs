using System;

/// <summary>
/// Binds ImageModel for script access: RegisterMappings declares four properties by string-table
/// name, and the type reports ImageModel as its mapped type and the shared script object binder
/// type.
/// </summary>
internal sealed class ImageTypeMapping : BindingBase
{
	private static readonly Type MappedImageType;

	static ImageTypeMapping()
	{
		MappedImageType = typeof(ImageModel);
	}

	public override void RegisterMappings()
	{
		// The last three ids also appear in PropertyTypeMap, in the same order.
		RegisterMember(StringTable.GetString(244020115), ComponentKind.Property);
		RegisterMember(StringTable.GetString(243296014), ComponentKind.Property);
		RegisterMember(StringTable.GetString(243639394), ComponentKind.Property);
		RegisterMember(StringTable.GetString(244007587), ComponentKind.Property);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetMappedType()
	{
		return MappedImageType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetBinderType()
	{
		return ScriptObjectBinder.ObjectType;
	}
}
