using System;

/// <summary>
/// Binds DataModel for script access with two properties, whose ids every other mapping here also
/// registers, and reports the shared script object binder type.
/// </summary>
internal sealed class ModelTypeMapping : BindingBase
{
	private static readonly Type MappedModelType;

	static ModelTypeMapping()
	{
		MappedModelType = typeof(DataModel);
	}

	public override void RegisterMappings()
	{
		RegisterMember(StringTable.GetString(243639394), ComponentKind.Property);
		RegisterMember(StringTable.GetString(244007587), ComponentKind.Property);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetMappedType()
	{
		return MappedModelType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetBinderType()
	{
		return ScriptObjectBinder.ObjectType;
	}
}
