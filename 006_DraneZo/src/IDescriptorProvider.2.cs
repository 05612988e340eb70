/// <summary>
/// Supplies a zvs descriptor through a single parameterless getter.
/// </summary>
internal interface IDescriptorProvider
{
    zvs GetDescriptor();
}
