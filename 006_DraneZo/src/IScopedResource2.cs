/// <summary>
/// Disposable resource that exposes an IByteBuffer3 handle.
/// </summary>
internal interface IScopedResource2 : System.IDisposable {
    IByteBuffer3 GetHandle();
}
