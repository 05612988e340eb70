#pragma warning disable 1591

internal sealed partial class ConfigRegistration : RegistrationBase
{
	/// <summary>
	/// Assigned once by the static constructor before any instance member can read it.
	/// </summary>
	static ConfigRegistration()
	{
		configType = typeof(ConfigRecord);
	}
	public override void RegisterItems()
	{
		// Four configuration-specific entries come first, followed by the two keys shared with
		// every other registration.
		Register(ResourceLookup.GetString(-707072946), RegistrationKind.Standard);
		Register(ResourceLookup.GetString(-707075137), RegistrationKind.Standard);
		Register(ResourceLookup.GetString(-707072932), RegistrationKind.Standard);
		Register(ResourceLookup.GetString(-707075154), RegistrationKind.Standard);
		Register(ResourceLookup.GetString(-707126896), RegistrationKind.Standard);
		Register(ResourceLookup.GetString(-707593941), RegistrationKind.Standard);
	}
	public override global::System.Type GetItemType()
	{
		return configType;
	}
	protected override global::System.Type GetOwnerType()
	{
		return TypeRegistry.DefaultType;
	}
}
