#pragma warning disable 1591

internal sealed partial class PrimaryRegistration : RegistrationBase
{
	/// <summary>
	/// Runs once, before first use of this class, so GetItemType never sees the field unset.
	/// </summary>
	static PrimaryRegistration()
	{
		primaryType = typeof(InputRecord);
	}
	public override void RegisterItems()
	{
		// Seven entries; the last two keys are also registered by every other registration shown,
		// so changing them affects all record types together.
		Register(ResourceLookup.GetString(-707606459), RegistrationKind.Standard);
		Register(ResourceLookup.GetString(-707606441), RegistrationKind.Standard);
		Register(ResourceLookup.GetString(-707111264), RegistrationKind.Standard);
		Register(ResourceLookup.GetString(-707606424), RegistrationKind.Standard);
		Register(ResourceLookup.GetString(-707606404), RegistrationKind.Standard);
		Register(ResourceLookup.GetString(-707126896), RegistrationKind.Standard);
		Register(ResourceLookup.GetString(-707593941), RegistrationKind.Standard);
	}
	public override global::System.Type GetItemType()
	{
		return primaryType;
	}
	protected override global::System.Type GetOwnerType()
	{
		return TypeRegistry.DefaultType;
	}
}
