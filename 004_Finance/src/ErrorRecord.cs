/*
 * Builds error notifications. The private constructor leaves Create as the only way to make one,
 * and Create marks the record as an error and stores the message, source entry and exception,
 * which GetError returns.
 */
using System;

internal sealed class ErrorRecord : NotificationArgs
{
    private Exception error;

    private ErrorRecord()
    {
    }

    internal static ErrorRecord Create(string message, FileEntry source, Exception error)
    {
        ErrorRecord record = new ErrorRecord();
        record.SetContext(ConditionKind.Error);
        record.SetMessage(message);
        record.SetSource(source);
        record.error = error;
        return record;
    }

    public Exception GetError()
    {
        return error;
    }

    public string GetMessage2()
    {
        return GetSource().msw();
    }
}
