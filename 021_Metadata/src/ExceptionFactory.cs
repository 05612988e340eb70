using System;

/// <summary>
/// Exceptions.
/// </summary>
internal static class ExceptionFactory
{
    /// <summary>
    /// Creates .NET exception.
    /// </summary>
    /// <returns>.NET exception.</returns>
    internal static NotSupportedException CreateNotSupportedException()
    {
        // Returned rather than thrown, so the caller writes the throw.
        return new NotSupportedException("Skipped stream was there.");
    }
}
