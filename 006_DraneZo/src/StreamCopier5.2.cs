/// <summary>
/// Copies one stream into another in fixed-size chunks of 81920 bytes by default. A seekable source
/// is flushed and rewound to position 0 first, so copying starts at the beginning whatever its
/// current position.
/// </summary>
internal static class StreamCopier5
{
    public static void CopyTo(System.IO.Stream source, System.IO.Stream destination)
    {
        CopyTo(source, destination, 81920);
    }

    public static void CopyTo(System.IO.Stream source, System.IO.Stream destination, int bufferSize)
    {
        int count;
        if (source.CanSeek)
        {
            source.Flush();
            source.Position = 0L;
        }

        byte[] array = new byte[bufferSize];
        // A Read result of 0 ends the loop; partial reads write exactly count bytes.
        while ((count = source.Read(array, 0, array.Length)) != 0)
        {
            destination.Write(array, 0, count);
        }
    }
}
