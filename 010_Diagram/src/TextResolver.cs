/// <summary>
/// Resolves a name as the session's creation value formatted as a compact date.
/// </summary>
internal sealed class TextResolver : INameResolver {
    public TextResolver() {
    }

    public string ResolveName(SessionInfo info) {
        return ValueFormatter.FormatDateCompact(info.GetCreated());
    }
}
