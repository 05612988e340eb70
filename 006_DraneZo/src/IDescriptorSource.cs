/// <summary>
/// Returns an IImageProcessor through a method named GetDescriptor.
/// </summary>
internal interface IDescriptorSource
{
IImageProcessor GetDescriptor();
}
