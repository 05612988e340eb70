/// <summary>
/// Exposes a NativeHandle through a single GetHandle call.
/// </summary>
internal interface IHandleProvider
{
    NativeHandle GetHandle();
}
