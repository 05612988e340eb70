/// <summary>
/// Errors and exceptions come back as ContentBase, while messages and warnings carry a read context
/// and a location and return IEventListener.
/// </summary>
internal interface IErrorReporter{ContentBase ReportError(string message);ContentBase ReportException(System.Exception exception,bool isFatal);IEventListener ReportMessage(ReadContext context,ReportLocation location,string message);IEventListener ReportWarning(ReadContext context,ReportLocation location,object info);}
