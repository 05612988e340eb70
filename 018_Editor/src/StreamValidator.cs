/// <summary>
/// Checks that a stream is readable and seekable, and optionally that data remains, throwing an
/// argument exception at the first failed check.
/// </summary>
internal static class StreamValidator
{
    // Метод проверки доступности потока и возможности его чтения
    internal static void ValidateReadable(System.IO.Stream stream, bool requireData)
    {
        // Stream.Null is rejected the same way as null.
        if (stream == null || stream == System.IO.Stream.Null)
        {
            throw new System.ArgumentNullException(StringResolver.GetString(-1069201378));
        }

        if (!stream.CanRead)
        {
            throw new System.ArgumentException(StringResolver.GetString(-1069201365), StringResolver.GetString(-1069200437));
        }

        // Seeking is checked before Length and Position are read, since those throw
        // NotSupportedException on streams that cannot seek.
        if (!stream.CanSeek)
        {
            throw new System.ArgumentException(StringResolver.GetString(-1069200448), StringResolver.GetString(-1069200416));
        }

        if (requireData)
        {
            if (stream.Length < 1L)
            {
                throw new System.ArgumentException(StringResolver.GetString(-1069200387), StringResolver.GetString(-1069200496));
            }
            // At least two bytes must remain after the position. With Length 10, Position 8 passes
            // and Position 9 throws, and a one-byte stream always fails here.
            if (stream.Position >= stream.Length - 1L)
            {
                throw new System.ArgumentException(StringResolver.GetString(-1069200467), StringResolver.GetString(-1069200545));
            }
        }
    }
}
