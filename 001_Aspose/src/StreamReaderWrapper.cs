/// <summary>
/// Passes the stream and the wrapped flag on to ArrayConverter, and reports Kind 3.
/// </summary>
sealed class StreamReaderWrapper : ArrayConverter
{
    /// <summary>
    /// 创建
    /// </summary>
    internal StreamReaderWrapper(System.IO.Stream s, bool wrapped)
        : base(s, wrapped)
    {
    }

    internal override int Kind()
    {
        return 3;
    }
}
