/// <summary>
/// Receives events through one handler as a sender object plus fvp arguments.
/// </summary>
internal interface IEventSink4 {
    void HandleEvent(object sender, fvp args);
}
