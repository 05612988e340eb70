/// <summary>
/// Attaches and detaches MessageHandler instances.
/// </summary>
internal interface IStreamHandler {
    void Attach(MessageHandler handler);
    void Detach(MessageHandler handler);
}
