/*
 * Exposes a GzipCore as a forward-only Stream: reads, writes and flushes go to Inner, and settings
 * and byte counters are read or set on its fields. Each public constructor ends in the
 * four-argument one, filling in CompressionLevel.Default and false where omitted. After Close or
 * IDisposable.Dispose, the guarded members throw ObjectDisposedException. Seek, SetLength, Length
 * and the Position setter throw NotImplementedException. Static Encode and Decode helpers forward
 * whole buffers or strings to GzipCore.
 */
using System;
using System.IO;

internal sealed class SecureStream : Stream, IDisposable {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal GzipCore Inner = null;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool disposed = false;
    public SecureStream(Stream instream, CompressionMode4 mode) : this(instream, mode, CompressionLevel.Default, false) {
    }
    public SecureStream(Stream instream, CompressionMode4 mode, CompressionLevel encoding) : this(instream, mode, encoding, false) {
    }
    public SecureStream(Stream instream, CompressionMode4 mode, bool isLittleEndian) : this(instream, mode, CompressionLevel.Default, isLittleEndian) {
    }
    public SecureStream(Stream instream, CompressionMode4 mode, CompressionLevel encoding, bool isLittleEndian) {
      this.Inner = new GzipCore(instream, mode, encoding, (ByteCount)1950, isLittleEndian);
    }
    /// <summary>
    /// GetOptions, GetBufferSize and the totals do not check disposed, so they still answer after
    /// Close.
    /// </summary>
    public CompressionOptions GetOptions() {
      return this.Inner.rhn;
    }
    public void SetOptions(CompressionOptions value) {
      if (this.disposed) {
        throw new System.ObjectDisposedException(StringTable.GetString2(-231391882));
      }
      this.Inner.rhn = value;
    }
    public int GetBufferSize() {
      return this.Inner.rht;
    }
    /// <summary>
    /// Refused once Inner.rhs is non-null, and for values under 128: 64 throws ReaderException,
    /// while 128 is accepted.
    /// </summary>
    public void SetBufferSize(int value) {
      if (this.disposed) {
        throw new System.ObjectDisposedException(StringTable.GetString2(-231391882));
      }
      if (this.Inner.rhs != null) {
        throw new ReaderException(StringTable.GetString2(-231386555));
      }
      if (value < 128) {
        throw new ReaderException(string.Format(StringTable.GetString2(-231308505), value));
      }
      this.Inner.rht = value;
    }
    public long GetTotalIn() {
      return this.Inner.rhl.mtk;
    }
    public long GetTotalOut() {
      return this.Inner.rhl.mto;
    }
    public override void Close() {
      this.DisposeCore(true);
      System.GC.SuppressFinalize(this);
    }
    /// <summary>
    /// Inner.Close runs only when disposing and Inner exists; disposed is set either way, so a
    /// second call skips everything.
    /// </summary>
    protected void DisposeCore(bool disposing) {
      if (!this.disposed) {
        if (disposing && this.Inner != null) {
          this.Inner.Close();
        }
        this.disposed = true;
      }
    }
    public override bool CanRead {
      get {
        if (this.disposed) {
          throw new System.ObjectDisposedException(StringTable.GetString2(-231391882));
        }
        return this.Inner.rhv.CanRead;
      }
    }
    public override bool CanSeek {
      get {
        return false;
      }
    }
    public override bool CanWrite {
      get {
        if (this.disposed) {
          throw new System.ObjectDisposedException(StringTable.GetString2(-231391882));
        }
        return this.Inner.rhv.CanWrite;
      }
    }
    public override void Flush() {
      if (this.disposed) {
        throw new System.ObjectDisposedException(StringTable.GetString2(-231391882));
      }
      this.Inner.Flush();
    }
    public override long Length {
      get {
        throw new System.NotImplementedException();
      }
    }
    /// <summary>
    /// Matches GetTotalOut when Inner is in Writer mode and GetTotalIn in Reader mode; any other
    /// mode gives 0.
    /// </summary>
    public override long Position {
      get {
        if (this.Inner.rhm == GzipCore.PositionMode.Writer) {
          return this.Inner.rhl.mto;
        }
        if (this.Inner.rhm == GzipCore.PositionMode.Reader) {
          return this.Inner.rhl.mtk;
        }
        return (long)0;
      }
      set {
        throw new System.NotImplementedException();
      }
    }
    public override int Read(byte[] buffer, int offset, int count) {
      if (this.disposed) {
        throw new System.ObjectDisposedException(StringTable.GetString2(-231391882));
      }
      return this.Inner.Read(buffer, offset, count);
    }
    public override long Seek(long offsetext, System.IO.SeekOrigin origin) {
      throw new System.NotImplementedException();
    }
    public override void SetLength(long value) {
      throw new System.NotImplementedException();
    }
    public override void Write(byte[] buffer, int offset, int count) {
      if (this.disposed) {
        throw new System.ObjectDisposedException(StringTable.GetString2(-231391882));
      }
      this.Inner.Write(buffer, offset, count);
    }
    /// <summary>
    /// The static helpers pass typeof(SecureStream) to GzipCore; the string Encode and DecodeText
    /// both go through overloads of rid.
    /// </summary>
    public static byte[] Encode(string str) {
      return GzipCore.rid(str, typeof(SecureStream));
    }
    public static byte[] Encode(byte[] byteArray) {
      return GzipCore.rik(byteArray, typeof(SecureStream));
    }
    public static string DecodeText(byte[] byteArray) {
      return GzipCore.rid(byteArray, typeof(SecureStream));
    }
    public static byte[] Decode(byte[] byteArray) {
      return GzipCore.rie(byteArray, typeof(SecureStream));
    }
    /// <summary>
    /// Explicit IDisposable implementation that does what Close does, so disposal through the
    /// interface, including a using block, also closes Inner and suppresses finalization.
    /// </summary>
    void System.IDisposable.Dispose() {
      this.DisposeCore(true);
      System.GC.SuppressFinalize(this);
    }
}
