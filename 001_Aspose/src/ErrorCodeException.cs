/*
 * Application exception carrying an integer error code, which is zero unless passed to the
 * constructor or set later; the field is hidden from debugger views.
 */
using System;
using System.Diagnostics;

internal sealed class ErrorCodeException : ApplicationException
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int errorCode;
    
    public ErrorCodeException() {
    }
    
    public ErrorCodeException(string message) : base(message) {
    }
    
    public ErrorCodeException(int errorCode, string message) : base(message) {
        this.errorCode = errorCode;
    }
    
    public int GetErrorCode() {
        return this.errorCode;
    }
    
    public void SetErrorCode(int errorCode) {
        this.errorCode = errorCode;
    }
}
