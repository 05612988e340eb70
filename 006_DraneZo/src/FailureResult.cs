/*
 * Represents a failure event. CreateFailure tags a new instance with NodeKind11.Failure and stores
 * the name, the origin and the exception. GetCause returns that exception, and GetMessage returns
 * the origin's text.
 */
using System;

internal sealed class FailureResult : ItemEventArgs
{
    private Exception cause;

    internal static FailureResult CreateFailure(string name, StyleOrigin origin, Exception cause)
    {
        FailureResult result = new FailureResult();
        result.SetSource(NodeKind11.Failure);
        result.SetName(name);
        result.SetTarget(origin);
        result.cause = cause;
        return result;
    }

    internal Exception GetCause()
    {
        return cause;
    }

    internal string GetMessage()
    {
        return GetTarget().GetText();
    }
}
