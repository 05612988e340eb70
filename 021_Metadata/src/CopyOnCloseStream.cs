internal sealed partial class CopyOnCloseStream : CloseableStream {
    private readonly System.IO.Stream target;
    public CopyOnCloseStream(System.IO.Stream target) : this() {
        this.target = target;
    }
    /// <summary>
    /// Writes are buffered in gqs; target sees nothing until Close.
    /// </summary>
    public override void Write(byte[] buffer, int offset, int count) {
        gqs.Write(buffer, offset, count);
    }
    public override bool CanRead {
        get {
            return false;
        }
    }
    public override bool CanWrite {
        get {
            return true;
        }
    }
    public override void Close() {
        // Copying needs gqs to be rewound and read back; if it cannot be, or target is null,
        // target is neither written nor closed.
        if (target != null && gqs.CanSeek && gqs.CanRead) {
            gqs.Seek(0L, System.IO.SeekOrigin.Begin);
            byte[] buffer = new byte[16384];
            int read;
            while ((read = gqs.Read(buffer, 0, buffer.Length)) > 0) {
                target.Write(buffer, 0, read);
            }
            target.Flush();
            // Closing target here closes the caller's stream too.
            target.Close();
        }
        gqs.Close();
        base.Close();
    }
}
