#pragma warning disable 1591

internal sealed partial class ErrorRegistration : RegistrationBase
{
	static ErrorRegistration()
	{
		errorType = typeof(ErrorRecord);
	}
	public override void RegisterItems()
	{
		// Only the two keys common to every registration shown; error records add no entries of
		// their own.
		Register(ResourceLookup.GetString(-707126896), RegistrationKind.Standard);
		Register(ResourceLookup.GetString(-707593941), RegistrationKind.Standard);
	}
	public override global::System.Type GetItemType()
	{
		return errorType;
	}
	protected override global::System.Type GetOwnerType()
	{
		return TypeRegistry.DefaultType;
	}
}
