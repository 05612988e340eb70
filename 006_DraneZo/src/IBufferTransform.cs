/// <summary>
/// Disposable transform that maps one byte array to another and also reports a ppm handle and a
/// name.
/// </summary>
internal interface IBufferTransform : global::System.IDisposable
{
    byte[] Transform(byte[] data);

    ppm GetHandle();

    string GetName();
}
