/*
 * Holds two byte arrays, which are returned only through ArrayCopier.acrp and only while the
 * object is not disposed. Dispose hands both arrays to ArrayCopier.acrr once, after which every
 * accessor throws.
 */
using System;
using System.Diagnostics;

internal sealed class SecretKeyPair : IDisposableBuffer, IDisposable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private volatile bool disposed = false;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte[] data;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte[] checksum;
    /// <summary>
    /// Both arrays are stored as given.
    /// </summary>
    public SecretKeyPair(byte[] c, byte[] e) {
        data = c;
        checksum = e;
    }
    public byte[] Data() {
        CheckNotDisposed();
        return ArrayCopier.acrp(data);
    }
    public byte[] Checksum() {
        CheckNotDisposed();
        return ArrayCopier.acrp(checksum);
    }
    public void Dispose() {
        ReleaseBuffers(true);
        GC.SuppressFinalize(this);
    }
    /// <summary>
    /// Passing false, or calling a second time, does nothing. disposed is set only after both
    /// arrays have been handled.
    /// </summary>
    protected void ReleaseBuffers(bool flag) {
        if (!flag || disposed) {
            return;
        }
        ArrayCopier.acrr(data);
        ArrayCopier.acrr(checksum);
        disposed = true;
    }
    public bool IsDisposed() {
        return disposed;
    }
    private void CheckNotDisposed() {
        if (IsDisposed()) {
            throw new Exception(StringTable.xjd(-301619360));
        }
    }
}
