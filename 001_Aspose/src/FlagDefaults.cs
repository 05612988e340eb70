/// <summary>
/// Fixed flag: IsDisabled returns false on every call.
/// </summary>
internal static class FlagDefaults
{
	internal static bool IsDisabled()
	{
		return false;
	}
}
