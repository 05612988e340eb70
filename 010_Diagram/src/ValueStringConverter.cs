/// <summary>
/// Resolves a session name from its version number.
/// </summary>
internal sealed class ValueStringConverter : INameResolver
{
	public ValueStringConverter()
	{
	}

	/// <summary>
	/// Only the major number is used, so sessions differing in minor number resolve to the same
	/// name.
	/// </summary>
	public string ResolveName(SessionInfo source)
	{
		return DataConversionHelper.Int32ToInvariantString(source.GetMajor());
	}
}
