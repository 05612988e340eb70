/// <summary>
/// Copies a stream in chunks of bufferSize until Read returns 0. A seekable source is flushed and
/// rewound first, so its whole content is copied regardless of its position.
/// </summary>
internal static class StreamCopier
{
    public static void CopyStream(global::System.IO.Stream source, global::System.IO.Stream destination, int bufferSize)
    {
        bool canSeek = source.CanSeek;
        if (canSeek)
        {
            source.Flush();
            source.Position = 0L;
        }
        // A bufferSize of 0 copies nothing, because Read then returns 0 at once.
        byte[] array = new byte[bufferSize];
        int count;
        while ((count = source.Read(array, 0, array.Length)) != 0)
        {
            destination.Write(array, 0, count);
        }
    }
}
