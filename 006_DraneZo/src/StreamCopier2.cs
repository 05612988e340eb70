/// <summary>
/// Copies all bytes of one stream into another through a single reused buffer, which is 81920 bytes
/// unless a size is given.
/// </summary>
internal static class StreamCopier2 {
    public static void CopyTo(System.IO.Stream source, System.IO.Stream destination) {
        CopyTo(source, destination, 81920);
    }
    public static void CopyTo(System.IO.Stream source, System.IO.Stream destination, int bufferSize) {
        // Seekable sources restart at position zero, while other sources copy from wherever they
        // currently stand.
        if (source.CanSeek) {
            source.Flush();
            source.Position = 0L;
        }
        byte[] buffer = new byte[bufferSize];
        int read;
        while ((read = source.Read(buffer, 0, buffer.Length)) != 0) {
            destination.Write(buffer, 0, read);
        }
    }
}
