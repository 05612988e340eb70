/// <summary>
/// Forwards console-style messages to an output writer, using its info, warning or error channel
/// for Log, Warn and Error. A null or empty message array writes nothing. Otherwise each message
/// becomes its own write with no format arguments, and a null message or a null ToString result is
/// replaced by a fixed lookup string.
/// </summary>
internal sealed class MessageLogger : BrushBase4, IConsole {
    private readonly IScheduler output;
    public void Log(params object[] messages) {
        if (messages == null || messages.Length < 1) {
            return;
        }
        foreach (object message in messages) {
            output.WriteInfo((message != null ? message.ToString() : null) ?? StringTable5.Lookup(-844753787), new object[0]);
        }
    }
    public void Warn(params object[] messages) {
        if (messages == null || messages.Length == 0) {
            return;
        }
        foreach (object message in messages) {
            output.WriteWarning((message != null ? message.ToString() : null) ?? StringTable5.Lookup(-844753787), new object[0]);
        }
    }
    public void Error(params object[] messages) {
        if (messages == null || messages.Length == 0) {
            return;
        }
        foreach (object message in messages) {
            output.WriteError((message != null ? message.ToString() : null) ?? StringTable5.Lookup(-844753787), new object[0]);
        }
    }
    /// <summary>
    /// Reports IConsole as the interface this object serves.
    /// </summary>
    public override System.Type GetInterfaceType() {
        return typeof(IConsole);
    }
}
