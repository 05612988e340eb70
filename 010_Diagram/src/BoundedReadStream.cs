/*
 * Wraps another stream and passes reads and writes through while a Crc32 object counts the bytes
 * and updates a checksum, optionally capping how many bytes can be read. The value -99 in
 * maxLength means "no cap". The public length constructors reject any negative length, so only the
 * other constructors store that value. Position and GetPosition report the running byte total, not
 * the inner stream's position, and seeking is not supported. Closing also closes the inner stream
 * only when leaveOpen is false.
 */
using System;
using System.Diagnostics;
using System.IO;

internal sealed class BoundedReadStream : Stream, IDisposable {

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private long maxLength = -99L;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private Stream innerStream;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private Crc32 crc;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private bool leaveOpen;

  /// <summary>
  /// The constructors without a leaveOpen argument pass true, so the inner stream stays open after
  /// Close.
  /// </summary>
  public BoundedReadStream(Stream stream) : this(true, -99L, stream) {
  }

  public BoundedReadStream(Stream stream, bool leaveOpen) : this(leaveOpen, -99L, stream) {
  }

  public BoundedReadStream(Stream stream, long length) : this(true, length, stream) {
    // The check runs after the private constructor has already stored the length; a negative
    // value, including -99, throws.
    if (length < 0L) {
      throw new ArgumentException(StringTable.GetString2(-231385724));
    }
  }

  public BoundedReadStream(Stream stream, long length, bool leaveOpen) : this(leaveOpen, length, stream) {
    if (length < 0L) {
      throw new ArgumentException(StringTable.GetString2(-231385724));
    }
  }

  private BoundedReadStream(bool leaveOpen, long length, Stream stream) {
    innerStream = stream;
    crc = new Crc32();
    maxLength = length;
    this.leaveOpen = leaveOpen;
  }

  public long GetPosition() {
    return crc.GetTotalBytes();
  }

  public int GetCount() {
    return crc.GetCrcValue();
  }

  public bool GetLeaveOpen() {
    return leaveOpen;
  }

  public void SetLeaveOpen(bool value) {
    leaveOpen = value;
  }

  /// <summary>
  /// With a cap of 100 and 90 bytes already counted, a request for 32 is cut to 10. Once the total
  /// reaches 100, Read returns 0 as end of stream without touching the inner stream.
  /// </summary>
  public override int Read(byte[] buffer, int offset, int count) {
    int toRead = count;
    if (maxLength != -99L) {
      if (crc.GetTotalBytes() >= maxLength) {
        return 0;
      }

      long remaining = maxLength - crc.GetTotalBytes();
      if (remaining < count) {
        toRead = (int)remaining;
      }
    }

    int read = innerStream.Read(buffer, offset, toRead);
    // Only the bytes actually returned are added to the count and checksum, so a short read is
    // counted exactly.
    if (read > 0) {
      crc.UpdateCrc(buffer, offset, read);
    }

    return read;
  }

  public override void Write(byte[] buffer, int offset, int count) {
    // Written bytes feed the same counter and checksum as read bytes.
    if (count > 0) {
      crc.UpdateCrc(buffer, offset, count);
    }

    innerStream.Write(buffer, offset, count);
  }

  public override bool CanRead {
    get {
      return innerStream.CanRead;
    }
  }

  public override bool CanSeek {
    get {
      return false;
    }
  }

  public override bool CanWrite {
    get {
      return innerStream.CanWrite;
    }
  }

  public override void Flush() {
    innerStream.Flush();
  }

  /// <summary>
  /// Reports the cap when one is set, otherwise the inner stream's length.
  /// </summary>
  public override long Length {
    get {
      if (maxLength == -99L) {
        return innerStream.Length;
      }

      return maxLength;
    }
  }

  public override long Position {
    get {
      return crc.GetTotalBytes();
    }

    set {
      throw new NotSupportedException();
    }
  }

  public override long Seek(long offset, SeekOrigin origin) {
    throw new NotSupportedException();
  }

  public override void SetLength(long value) {
    throw new NotSupportedException();
  }

  /// <summary>
  /// The explicit interface method routes to Close, so the leaveOpen rule also applies in a using
  /// block.
  /// </summary>
  void IDisposable.Dispose() {
    Close();
  }

  public override void Close() {
    base.Close();
    if (!leaveOpen) {
      innerStream.Close();
    }
  }
}
