/// <summary>
/// Resolves a name by formatting the session's creation value with ValueFormatter.FormatDateShort.
/// </summary>
sealed class UnitFormatter : INameResolver
{
    public UnitFormatter()
    {
    }
    public string ResolveName(SessionInfo session)
    {
        return ValueFormatter.FormatDateShort(session.GetCreated());
    }
}
