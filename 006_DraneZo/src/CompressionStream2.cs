/*
 * Stream wrapper that hands all real work to an aabh instance in Zlib format. Read, Write, Flush
 * and the byte counters go through Inner, while seeking, Length and setting Position throw
 * NotSupportedException. Most members throw ObjectDisposedException once ReleaseResources has run.
 * The window size can only be changed before Inner.grpd is set. The static helpers forward to aabh
 * static methods and pass this type.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

internal sealed class CompressionStream2 : jle, System.IDisposable {
    /// <summary>
    /// Created in the constructor with the caller's stream, mode, level and leaveOpen flag. It is
    /// closed only through ReleaseResources.
    /// </summary>
    internal aabh Inner;
    /// <summary>
    /// Set once by ReleaseResources and never cleared. It guards the settings setters, CanRead,
    /// CanWrite, Flush, Read and Write.
    /// </summary>
    private bool disposed;
    public CompressionStream2(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, awr level, bool leaveOpen) {
        Inner = new aabh(stream, mode, level, eqk.Zlib, leaveOpen);
    }
    internal FlushMode GetInnerSettings() {
        return Inner.groy;
    }
    internal void SetInnerSettings(FlushMode value) {
        if (disposed) {
            throw new System.ObjectDisposedException(StringTable5.Lookup(-845052361));
        }
        Inner.groy = value;
    }
    internal int GetWindowSize() {
        return Inner.grpe;
    }
    /// <summary>
    /// Must be called before Inner.grpd becomes non-null, or it throws ZStreamException. Sizes
    /// under 128 are rejected, so 64 throws and 128 is accepted.
    /// </summary>
    internal void SetWindowSize(int size) {
        if (disposed) {
            throw new System.ObjectDisposedException(StringTable5.Lookup(-845052361));
        }
        if (Inner.grpd != null) {
            throw new ZStreamException(StringTable5.Lookup(-845060770));
        }
        if (size < 128) {
            throw new ZStreamException(string.Format(StringTable5.Lookup(-845060859), size));
        }
        Inner.grpe = size;
    }
    internal long GetBytesOut() {
        return Inner.grow.fpfv;
    }
    internal long GetBytesIn() {
        return Inner.grow.fpfz;
    }
    /// <summary>
    /// Close and Dispose take the same path. A second call does nothing because disposed is already
    /// true.
    /// </summary>
    public override void Close() {
        ReleaseResources(true);
        System.GC.SuppressFinalize(this);
    }
    /// <summary>
    /// disposed is set even when Inner is null, so the guarded members throw after this call either
    /// way.
    /// </summary>
    protected void ReleaseResources(bool disposing) {
        if (!disposed) {
            if (disposing && Inner != null) {
                Inner.Close();
            }
            disposed = true;
        }
    }
    public override bool CanRead {
        get {
            if (disposed) {
                throw new System.ObjectDisposedException(StringTable5.Lookup(-845052361));
            }
            return Inner.grpg.CanRead;
        }
    }
    public override bool CanSeek {
        get {
            return false;
        }
    }
    public override bool CanWrite {
        get {
            if (disposed) {
                throw new System.ObjectDisposedException(StringTable5.Lookup(-845052361));
            }
            return Inner.grpg.CanWrite;
        }
    }
    public override void Flush() {
        if (disposed) {
            throw new System.ObjectDisposedException(StringTable5.Lookup(-845052361));
        }
        Inner.Flush();
    }
    public override long Length {
        get {
            throw new System.NotSupportedException();
        }
    }
    /// <summary>
    /// The counter chosen depends on Inner's mode. In Writer mode it returns fpfz (the same as
    /// GetBytesIn), in Reader mode fpfv (the same as GetBytesOut), otherwise 0. There is no
    /// disposed check here.
    /// </summary>
    public override long Position {
        get {
            if (Inner.grox == aabh.aabi.Writer) {
                return Inner.grow.fpfz;
            }
            if (Inner.grox == aabh.aabi.Reader) {
                return Inner.grow.fpfv;
            }
            return 0L;
        }
        set {
            throw new System.NotSupportedException();
        }
    }
    public override int Read(byte[] buffer, int offset, int count) {
        if (disposed) {
            throw new System.ObjectDisposedException(StringTable5.Lookup(-845052361));
        }
        return Inner.Read(buffer, offset, count);
    }
    public override long Seek(long offset, System.IO.SeekOrigin origin) {
        throw new System.NotSupportedException();
    }
    public override void SetLength(long value) {
        throw new System.NotSupportedException();
    }
    public override void Write(byte[] buffer, int offset, int count) {
        if (disposed) {
            throw new System.ObjectDisposedException(StringTable5.Lookup(-845052361));
        }
        Inner.Write(buffer, offset, count);
    }
    /// <summary>
    /// The four static helpers keep no state. They pass their argument and
    /// typeof(CompressionStream2) to the matching aabh static method.
    /// </summary>
    public static byte[] ParseBytes(string text) {
        return aabh.grpw(text, typeof(CompressionStream2));
    }
    public static byte[] EncodeBytes(byte[] data) {
        return aabh.grpy(data, typeof(CompressionStream2));
    }
    public static string DecodeBytesToString(byte[] data) {
        return aabh.grpx(data, typeof(CompressionStream2));
    }
    public static byte[] DecodeBytes(byte[] data) {
        return aabh.grpz(data, typeof(CompressionStream2));
    }
    public void Dispose() {
        ReleaseResources(true);
        System.GC.SuppressFinalize(this);
    }
}
