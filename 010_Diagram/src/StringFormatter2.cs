/// <summary>
/// Names a session by its minor number as an invariant integer string.
/// </summary>
internal sealed class StringFormatter2 : INameResolver
{
    public StringFormatter2()
    {
    }

    public string ResolveName(SessionInfo session)
    {
        return DataConversionHelper.Int32ToInvariantString(session.GetMinor());
    }
}
