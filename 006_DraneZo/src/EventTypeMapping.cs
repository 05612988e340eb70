using System;

/// <summary>
/// Binds EventModel for script access: RegisterMappings declares three properties by string-table
/// name, and the type reports EventModel as its mapped type and the shared script object binder
/// type.
/// </summary>
internal sealed class EventTypeMapping : BindingBase
{
	private static readonly Type MappedEventType;

	static EventTypeMapping()
	{
		MappedEventType = typeof(EventModel);
	}

	public override void RegisterMappings()
	{
		RegisterMember(StringTable.GetString(243324149), ComponentKind.Property);
		RegisterMember(StringTable.GetString(243639394), ComponentKind.Property);
		RegisterMember(StringTable.GetString(244007587), ComponentKind.Property);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetMappedType()
	{
		return MappedEventType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetBinderType()
	{
		return ScriptObjectBinder.ObjectType;
	}
}
