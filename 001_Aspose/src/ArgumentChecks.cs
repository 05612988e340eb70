/// <summary>
/// Guard helpers that throw when a condition holds or a range overruns a byte buffer: ThrowIf and
/// ThrowIfOutOfRange raise ProcessingBaseException, while ThrowIfInvalid and ThrowIfInvalidRange
/// raise ProcessingException3. A range fails when offset exceeds buffer.Length - length, so offset
/// 8 with length 4 on a 10-byte buffer throws.
/// </summary>
internal static class ArgumentChecks
{
    internal static void ThrowIf(bool condition, string message)
    {
        if (condition) ThrowIfFailed(message);
    }
    internal static void ThrowIfOutOfRange(byte[] buffer, int offset, int length, string message)
    {
        if (offset > buffer.Length - length) ThrowIfFailed(message);
    }
    internal static void ThrowIfInvalid(bool condition, string message)
    {
        if (condition) ThrowInvalid(message);
    }
    internal static void ThrowIfInvalidRange(byte[] buffer, int offset, int length, string message)
    {
        if (offset > buffer.Length - length) ThrowInvalid(message);
    }
    internal static void ThrowIfFailed(string message)
    {
        throw new ProcessingBaseException(message);
    }
    internal static void ThrowInvalid(string message)
    {
        throw new ProcessingException3(message);
    }
}
