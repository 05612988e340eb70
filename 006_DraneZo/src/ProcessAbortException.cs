/*
 * Exception that carries whether the aborted process can recover; the constructor always
 * overwrites the default of true.
 */
using System;

internal sealed class ProcessAbortException : Exception
{
    private bool recoverable = true;

    internal ProcessAbortException(bool recoverable)
    {
        this.recoverable = recoverable;
    }

    internal bool IsRecoverable()
    {
        return recoverable;
    }
}
