/// <summary>
/// Resolves a name as the session's creation time formatted by FormatTimeOfDay.
/// </summary>
internal sealed class ValueFormatter2 : INameResolver
{
	public ValueFormatter2()
	{
	}
	public string ResolveName(SessionInfo session)
	{
		return ValueFormatter.FormatTimeOfDay(session.GetCreated());
	}
}
