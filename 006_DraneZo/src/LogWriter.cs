/// <summary>
/// Console logger service that writes each given message to the sink. The service is registered
/// under IConsoleLogger.
/// </summary>
internal sealed class LogWriter : ServiceBase, IConsoleLogger {
    private readonly LogSink sink;
    public void Log(params object[] messages) {
        // A null or empty call returns without writing; each element must be non-null because
        // ToString is called on it.
        if (messages == null || messages.Length < 1) {
            return;
        }
        foreach (object message in messages) {
            sink.cxld(message.ToString(), new object[0]);
        }
    }
    public override System.Type GetServiceType() {
        return typeof(IConsoleLogger);
    }
}
