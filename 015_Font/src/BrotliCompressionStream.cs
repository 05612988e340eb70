internal sealed partial class BrotliCompressionStream : System.IO.Stream {
    /// <summary>
    /// Set to null once disposed here; CanRead, CanWrite and EnsureNotDisposed all test for that.
    /// </summary>
    private System.IO.Stream stream;
    private System.IO.Compression.CompressionMode mode;
    private bool leaveOpen;
    /// <summary>
    /// Guards the native cleanup, so a second Dispose does not destroy the encoder or decoder
    /// again.
    /// </summary>
    private bool disposed;
    private byte[] inputBuffer;
    private int inputOffset;
    private int inputCount;
    private BrotliNative.BrotliEncoderState encoder;
    private BrotliNative.BrotliDecoderState decoder;
    /// <summary>
    /// Unmanaged copy of the bytes given to SetInput. The native state is handed a pointer into it,
    /// so it is freed only when replaced or on Dispose.
    /// </summary>
    private System.IntPtr dictionary = System.IntPtr.Zero;
    private BrotliNative.BrotliFlushMode lastResult = BrotliNative.BrotliFlushMode.NeedsMoreInput;
    /// <summary>
    /// Rejects a null stream and any mode other than Compress or Decompress. It then checks that
    /// the stream supports the chosen direction and creates the matching native state, so an
    /// instance holds an encoder or a decoder, not both.
    /// </summary>
    public unsafe BrotliCompressionStream(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen) {
        if (stream == null) {
            throw new System.ArgumentNullException(StringDecoder.GetString(1905188665));
        }
        if (System.IO.Compression.CompressionMode.Compress != mode && mode != System.IO.Compression.CompressionMode.Decompress) {
            throw new System.ArgumentOutOfRangeException(StringDecoder.GetString(1905188676));
        }
        this.stream = stream;
        this.mode = mode;
        this.leaveOpen = leaveOpen;
        System.IO.Compression.CompressionMode current = this.mode;
        if (current != System.IO.Compression.CompressionMode.Decompress) {
            if (current != System.IO.Compression.CompressionMode.Compress) {
                return;
            }
        } else {
            // Decompression needs a readable stream. The decoder is initialized and a 65520-byte
            // input buffer is allocated.
            if (!this.stream.CanRead) {
                throw new System.ArgumentException(StringDecoder.GetString(1905188691), StringDecoder.GetString(1905188726));
            }
            decoder = BrotliNative.CreateDecoder();
            BrotliNative.InitializeDecoder(ref decoder);
            inputBuffer = new byte[65520];
            return;
        }
        // Compression needs a writable stream. The encoder starts at quality 1 unless SetQuality
        // is called afterwards.
        if (!this.stream.CanWrite) {
            throw new System.ArgumentException(StringDecoder.GetString(1905188733), StringDecoder.GetString(1905188769));
        }
        encoder = BrotliNative.CreateEncoder(null, null, null);
        SetQuality(1);
    }
    /// <summary>
    /// Allowed only in Compress mode and only for quality 0 to 11. The mode and range checks run
    /// before the disposed check, so on a disposed stream those errors come first.
    /// </summary>
    public void SetQuality(int quality) {
        const int minQuality = 0;
        const int maxQuality = 11;
        if (mode != System.IO.Compression.CompressionMode.Compress) {
            throw new System.InvalidOperationException(StringDecoder.GetString(1905188780));
        }
        if (quality < minQuality || quality > maxQuality) {
            throw new System.ArgumentOutOfRangeException(StringDecoder.GetString(1905188824), StringDecoder.GetString(1905188839) + minQuality.ToString() + StringDecoder.GetString(1905185115) + maxQuality.ToString());
        }
        EnsureNotDisposed();
        BrotliNative.SetEncoderParameter(ref encoder, BrotliNative.BrotliParameter.Quality, (uint)quality);
    }
    /// <summary>
    /// Works in both modes: the bytes are copied into newly allocated unmanaged memory after any
    /// earlier block is freed. The pointer and length then go to the encoder or the decoder,
    /// depending on the mode.
    /// </summary>
    public unsafe void SetInput(byte[] data) {
        if (data == null) {
            throw new System.ArgumentNullException(StringDecoder.GetString(1905172492));
        }
        EnsureNotDisposed();
        if (dictionary != System.IntPtr.Zero) {
            System.Runtime.InteropServices.Marshal.FreeHGlobal(dictionary);
        }
        dictionary = System.Runtime.InteropServices.Marshal.AllocHGlobal(data.Length);
        System.Runtime.InteropServices.Marshal.Copy(data, 0, dictionary, data.Length);
        if (mode == System.IO.Compression.CompressionMode.Compress) {
            BrotliNative.SetEncoderDictionary(ref encoder, (BrotliNative.NativeSize)data.Length, (byte*)dictionary.ToPointer());
            return;
        }
        BrotliNative.SetDecoderDictionary(ref decoder, (BrotliNative.NativeSize)data.Length, (byte*)dictionary.ToPointer());
    }
    /// <summary>
    /// Same pattern as SetQuality: Compress mode only, window bits 10 to 24, then passed on as an
    /// encoder parameter.
    /// </summary>
    public void SetWindowBits(int windowBits) {
        const int minWindowBits = 10;
        const int maxWindowBits = 24;
        if (mode != System.IO.Compression.CompressionMode.Compress) {
            throw new System.InvalidOperationException(StringDecoder.GetString(1905172507));
        }
        if (windowBits < minWindowBits || windowBits > maxWindowBits) {
            throw new System.ArgumentOutOfRangeException(StringDecoder.GetString(1905172550), StringDecoder.GetString(1905172557) + minWindowBits.ToString() + StringDecoder.GetString(1905185115) + maxWindowBits.ToString());
        }
        EnsureNotDisposed();
        BrotliNative.SetEncoderParameter(ref encoder, BrotliNative.BrotliParameter.WindowBits, (uint)windowBits);
    }
    /// <summary>
    /// Finishes the encoder through FlushEncoder before destroying it; in Decompress mode that call
    /// returns at once. The native cleanup runs only once, guarded by the disposed flag.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if (!disposed) {
            FlushEncoder(true);
            if (mode == System.IO.Compression.CompressionMode.Compress) {
                BrotliNative.DestroyEncoder(ref encoder);
            } else {
                BrotliNative.DestroyDecoder(ref decoder);
            }
            if (dictionary != System.IntPtr.Zero) {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(dictionary);
                dictionary = System.IntPtr.Zero;
            }
            disposed = true;
        }
        // The wrapped stream is closed only when disposing is true and leaveOpen is false; with
        // leaveOpen the caller keeps ownership and the field stays set.
        if (disposing && !leaveOpen && stream != null) {
            stream.Dispose();
            stream = null;
        }
        base.Dispose(disposing);
    }
    public override void Flush() {
        EnsureNotDisposed();
        // Passes Flush rather than Finish, so the encoder is not finished and further writes
        // remain possible.
        FlushEncoder(false);
    }
    /// <summary>
    /// Returns outside Compress mode and once the encoder reports finished, so Dispose after an
    /// earlier finish sends no second Finish. Otherwise an empty chunk goes through CompressChunk,
    /// so only the chosen operation drives the encoder.
    /// </summary>
    private void FlushEncoder(bool finish) {
        if (mode != System.IO.Compression.CompressionMode.Compress) {
            return;
        }
        if (BrotliNative.IsEncoderFinished(ref encoder)) {
            return;
        }
        BrotliNative.BrotliOperation operation = finish ? BrotliNative.BrotliOperation.Finish : BrotliNative.BrotliOperation.Flush;
        byte[] empty = new byte[0];
        CompressChunk(empty, 0, 0, operation);
    }
    public override long Seek(long offset, System.IO.SeekOrigin origin) {
        throw new System.NotSupportedException();
    }
    public override void SetLength(long value) {
        throw new System.NotSupportedException();
    }
    /// <summary>
    /// Compares buffer.Length - offset with count instead of adding offset and count, which avoids
    /// overflow. A 10-byte buffer with offset 12 and count 0 gives -2 &lt; 0 and throws.
    /// </summary>
    private void ValidateArguments(byte[] buffer, int offset, int count) {
        if (buffer == null) {
            throw new System.ArgumentNullException(StringDecoder.GetString(1905172606));
        }
        if (offset < 0) {
            throw new System.ArgumentOutOfRangeException(StringDecoder.GetString(1905172613));
        }
        if (count < 0) {
            throw new System.ArgumentOutOfRangeException(StringDecoder.GetString(1905172624));
        }
        if (buffer.Length - offset < count) {
            throw new System.ArgumentException(StringDecoder.GetString(1905172639));
        }
    }
    /// <summary>
    /// The mode is checked before the disposed and argument checks. Each accepted range goes to
    /// CompressChunk with the Process operation.
    /// </summary>
    public override void Write(byte[] buffer, int offset, int count) {
        if (mode != System.IO.Compression.CompressionMode.Compress) {
            throw new System.InvalidOperationException(StringDecoder.GetString(1905172865));
        }
        EnsureNotDisposed();
        ValidateArguments(buffer, offset, count);
        CompressChunk(buffer, offset, count, BrotliNative.BrotliOperation.Process);
    }
    /// <summary>
    /// False once disposed, since the stream is then null, and in Compress mode; otherwise it
    /// follows the wrapped stream.
    /// </summary>
    public override bool CanRead {
        get {
            if (stream == null) {
                return false;
            }
            if (mode != System.IO.Compression.CompressionMode.Decompress) {
                return false;
            }
            return stream.CanRead;
        }
    }
    public override bool CanSeek {
        get {
            return false;
        }
    }
    public override bool CanWrite {
        get {
            if (stream == null) {
                return false;
            }
            if (mode != System.IO.Compression.CompressionMode.Compress) {
                return false;
            }
            return stream.CanWrite;
        }
    }
    public override long Length {
        get {
            throw new System.NotSupportedException();
        }
    }
    public override long Position {
        get {
            throw new System.NotSupportedException();
        }
        set {
            throw new System.NotSupportedException();
        }
    }
    /// <summary>
    /// The null check comes first, so after Dispose has closed the wrapped stream the exception
    /// carries a message. With leaveOpen the stream stays set and the disposed flag throws the
    /// exception without a message.
    /// </summary>
    private void EnsureNotDisposed() {
        if (stream == null) {
            throw new System.ObjectDisposedException((string)null, StringDecoder.GetString(1905172912));
        }
        if (disposed) {
            throw new System.ObjectDisposedException((string)null);
        }
    }
}
