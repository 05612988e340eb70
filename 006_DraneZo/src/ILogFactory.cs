/// <summary>
/// Creates log entries either from a message or from an exception with a flag. It also creates
/// event listener messages from a source and a level, with either a string or an object payload.
/// </summary>
internal interface ILogFactory
{
    LogEntry CreateLog(string p0);
    LogEntry CreateErrorLog(System.Exception p0, bool p1);
    IEventListener CreateMessage(LogSource p0, LogLevel p1, string p2);
    IEventListener CreateObjectMessage(LogSource p0, LogLevel p1, object p2);
}
