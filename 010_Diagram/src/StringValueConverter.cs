/// <summary>
/// Resolves a session to the formatted text of its creation time.
/// </summary>
internal sealed class StringValueConverter : INameResolver {

    public StringValueConverter() {
    }

    public string ResolveName(SessionInfo session) {
        // The result depends only on the creation time, so two sessions created at the same time
        // resolve to the same text.
        return ValueFormatter.FormatDateTime(session.GetCreated());
    }
}
