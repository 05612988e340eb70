/// <summary>
/// Declares a disposable container and layer holding a replaceable list of content items, settings,
/// and a replaceable state.
/// </summary>
internal interface ISessionContext : IContainer, ILayer, System.IDisposable {
    System.Collections.Generic.List<ContentItem2> GetEntries();

    void SetEntries(System.Collections.Generic.List<ContentItem2> entries);

    SessionSettings GetSettings();

    SessionState3 GetState();

    void SetState(SessionState3 state);
}
