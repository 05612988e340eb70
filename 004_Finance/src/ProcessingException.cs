/*
 * An ApplicationException that also carries an ErrorCode next to its message and optional inner
 * exception; after catching it, callers read the code through GetErrorInfo.
 */
using System;

internal sealed class ProcessingException : ApplicationException
{
    private ErrorCode errorCode;

    internal ProcessingException(ErrorCode errorCode, string message)
        : base(message)
    {
        this.errorCode = errorCode;
    }

    internal ProcessingException(ErrorCode errorCode, string message, Exception cause)
        : base(message, cause)
    {
        this.errorCode = errorCode;
    }

    public ErrorCode GetErrorInfo()
    {
        return errorCode;
    }
}
