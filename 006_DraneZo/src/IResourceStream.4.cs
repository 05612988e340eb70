/// <summary>
/// Disposable descriptor provider that opens resources by string name.
/// </summary>
internal interface IResourceStream : IDescriptorProvider, System.IDisposable
{
    IDescriptor OpenResource(string p0);
}
