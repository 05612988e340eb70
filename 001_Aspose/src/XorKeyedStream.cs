/*
 * Wraps a stream and XORs every byte read or written with a mask built from a key and the byte's
 * absolute position, so the same transform both encodes and decodes. Length, position, seeking,
 * flushing and SetLength pass straight to the inner stream.
 */
using System;
using System.Diagnostics;
using System.IO;

internal sealed class XorKeyedStream : ByteStreamBase {
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private readonly int key;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private readonly Stream innerStream;

  public XorKeyedStream(Stream stream, int seed) {
    innerStream = stream;
    // The seed is mixed with a fixed constant once here. Only the low 8 bits of key ^ position
    // affect any byte.
    key = seed ^ -559030707;
  }

  public Stream GetInnerStream() {
    return innerStream;
  }

  public override bool CanRead() {
    return GetInnerStream().CanRead;
  }

  public override bool CanSeek() {
    return GetInnerStream().CanSeek;
  }

  public override bool CanWrite() {
    return GetInnerStream().CanWrite;
  }

  public override void Flush() {
    GetInnerStream().Flush();
  }

  public override long GetLength() {
    return GetInnerStream().Length;
  }

  public override long GetPosition() {
    return GetInnerStream().Position;
  }

  public override void SetPosition(long position) {
    GetInnerStream().Position = position;
  }

  private byte Transform(byte value, uint position) {
    // The mask is the low byte of key XOR position, so it repeats every 256 positions. For
    // example, a key low byte of 0x10 at position 3 gives mask 0x13.
    byte mask = (byte) (key ^ (int) position);
    return (byte) (value ^ mask);
  }

  public override void WriteBytes(byte[] buffer, int offset, int count) {
    // Position is read before writing so that each byte's mask matches the offset where it lands.
    // The uint cast drops high bits but leaves the low byte used by the mask unchanged.
    uint start = (uint) GetPosition();
    // Encodes into a copy, so the caller's buffer stays untouched.
    byte[] output = new byte[count];
    for (uint index = 0; index < count; index++) {
      output[index] = Transform(buffer[index + offset], start + index);
    }
    GetInnerStream().Write(output, 0, count);
  }

  public override int ReadBytes(byte[] buffer, int offset, int count) {
    // Decodes in place, covering only the bytes that Read actually returned.
    uint position = (uint) GetPosition();
    int read = GetInnerStream().Read(buffer, offset, count);
    for (int end = offset + read, index = offset; index < end; index++) {
      buffer[index] = Transform(buffer[index], position++);
    }
    return read;
  }

  /// <summary>
  /// Origins 0, 1 and 2 map to Begin, Current and End; any other value throws ArgumentException.
  /// </summary>
  public override long SeekFrom(long offset, int origin) {
    SeekOrigin seekOrigin;
    switch (origin) {
    case 0: {
      seekOrigin = SeekOrigin.Begin;
      break;
    }
    case 1: {
      seekOrigin = SeekOrigin.Current;
      break;
    }
    case 2: {
      seekOrigin = SeekOrigin.End;
      break;
    }
    default: {
      throw new ArgumentException();
    }
    }
    return GetInnerStream().Seek(offset, seekOrigin);
  }

  public override void SetLength(long length) {
    GetInnerStream().SetLength(length);
  }
}
