#pragma warning disable 1591

internal sealed partial class EventRegistration : RegistrationBase
{
	static EventRegistration()
	{
		eventType = typeof(EventRecord);
	}
	public override void RegisterItems()
	{
		// Registers only the two shared keys, the same pair that error records use.
		Register(ResourceLookup.GetString(-707126896), RegistrationKind.Standard);
		Register(ResourceLookup.GetString(-707593941), RegistrationKind.Standard);
	}
	public override global::System.Type GetItemType()
	{
		return eventType;
	}
	protected override global::System.Type GetOwnerType()
	{
		return TypeRegistry.DefaultType;
	}
}
