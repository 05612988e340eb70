/*
 * Exception carrying an error code, the formula cell involved and a detail string. The constructor
 * sets all three once, they are hidden from debugger views, and no message is passed to the base
 * exception.
 */
using System;

internal sealed class ExportException : System.Exception
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int ErrorCode;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly FormulaCell Context;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly string Detail;
    internal ExportException(int errorCode, FormulaCell context, string detail)
    {
        this.ErrorCode = errorCode;
        this.Context = context;
        this.Detail = detail;
    }
}
