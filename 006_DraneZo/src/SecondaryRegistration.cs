#pragma warning disable 1591

internal sealed partial class SecondaryRegistration : RegistrationBase
{
	static SecondaryRegistration()
	{
		secondaryType = typeof(OutputRecord);
	}
	public override void RegisterItems()
	{
		// Five entries: three specific to output records, then the two keys that every
		// registration shown ends with.
		Register(ResourceLookup.GetString(-707076111), RegistrationKind.Standard);
		Register(ResourceLookup.GetString(-707124988), RegistrationKind.Standard);
		Register(ResourceLookup.GetString(-706771142), RegistrationKind.Standard);
		Register(ResourceLookup.GetString(-707126896), RegistrationKind.Standard);
		Register(ResourceLookup.GetString(-707593941), RegistrationKind.Standard);
	}
	public override global::System.Type GetItemType()
	{
		return secondaryType;
	}
	/// <summary>
	/// Same owner type as every other registration shown, so all record kinds report one shared
	/// owner.
	/// </summary>
	protected override global::System.Type GetOwnerType()
	{
		return TypeRegistry.DefaultType;
	}
}
