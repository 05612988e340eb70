/// <summary>
/// Opens a named descriptor given a create flag; the provider itself is disposable.
/// </summary>
internal interface IDescriptorProvider : System.IDisposable
{
    IDescriptor OpenDescriptor(string name, bool create);
}
