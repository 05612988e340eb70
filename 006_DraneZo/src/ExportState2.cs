/*
 * Holds the details of one failure for later reporting: a numeric code, message, source text, the
 * related parse result, and the exception with its inner exception. Each value has a plain getter
 * and setter with no checks, so unset values read as zero or null.
 */
using System;

internal sealed class ExportState2
{
    private int errorCode;

    private string message;

    private string source;

    private ParseResult2 context;

    private Exception exception;

    private Exception innerException;

    internal int GetErrorCode()
    {
        return errorCode;
    }

    internal void SetErrorCode(int value)
    {
        errorCode = value;
    }

    internal string GetMessage()
    {
        return message;
    }

    internal void SetMessage(string value)
    {
        message = value;
    }

    internal string GetSource()
    {
        return source;
    }

    internal void SetSource(string value)
    {
        source = value;
    }

    internal ParseResult2 GetContext()
    {
        return context;
    }

    internal void SetContext(ParseResult2 value)
    {
        context = value;
    }

    internal Exception GetException()
    {
        return exception;
    }

    internal void SetException(Exception value)
    {
        exception = value;
    }

    internal Exception GetInnerException()
    {
        return innerException;
    }

    internal void SetInnerException(Exception value)
    {
        innerException = value;
    }
}
