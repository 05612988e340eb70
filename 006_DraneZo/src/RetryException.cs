/*
 * Exception carrying a retryable flag, fixed at construction and read through IsRetryable.
 */
using System;

internal sealed class RetryException : Exception
{
    private bool retryable = true;

    internal RetryException(bool retryable)
    {
        this.retryable = retryable;
    }

    internal bool IsRetryable()
    {
        bool result = retryable;
        return result;
    }
}
