/// <summary>
/// Component-based log sink whose handlers all take a sender: symbol transitions, errors with
/// exceptions, characters with messages, info and warnings.
/// </summary>
internal interface ILogSink2 : Component2 {
    void OnTransition(object sender, SymbolInfo from, SymbolInfo to);
    void OnError(object sender, string message, System.Exception exception);
    void OnCharacter(object sender, char character, string message);
    void OnInfo(object sender, string message);
    void OnWarning(object sender, string message);
}
