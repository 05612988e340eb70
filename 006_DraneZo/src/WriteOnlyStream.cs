/*
 * Wraps a stream so that only block writes and reading Length and Position reach it. Reading,
 * seeking, resizing, single-byte writes and setting Position all throw InvalidOperationException.
 */
using System;
using System.IO;

internal class WriteOnlyStream : Stream {
    protected readonly Stream innerStream;

    internal WriteOnlyStream(Stream stream) {
        innerStream = stream;
    }

    /// <summary>
    /// Flush and Close do nothing, so disposing this wrapper leaves the inner stream open and
    /// unflushed; its owner must close it.
    /// </summary>
    public override void Flush() {
    }

    public override void Close() {
    }

    public override long Seek(long offset, SeekOrigin origin) {
        throw new InvalidOperationException();
    }

    public override void SetLength(long value) {
        throw new InvalidOperationException();
    }

    public override int ReadByte() {
        throw new InvalidOperationException();
    }

    public override int Read(byte[] buffer, int offset, int count) {
        throw new InvalidOperationException();
    }

    [Exclude(true)]
    public override void WriteByte(byte value) {
        // Single-byte writes throw even though CanWrite is true, so callers must use Write with a
        // buffer.
        throw new InvalidOperationException();
    }

    public override void Write(byte[] buffer, int offset, int count) {
        innerStream.Write(buffer, offset, count);
    }

    public override bool CanRead {
        get {
            return false;
        }
    }

    public override bool CanSeek {
        get {
            return false;
        }
    }

    public override bool CanWrite {
        get {
            return true;
        }
    }

    public override long Length {
        get {
            return innerStream.Length;
        }
    }

    public override long Position {
        get {
            return innerStream.Position;
        }

        set {
            throw new InvalidOperationException();
        }
    }
}
