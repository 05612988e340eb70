/// <summary>
/// Contract returning a NumberKind descriptor and a Handle of metadata.
/// </summary>
internal interface IDescriptorSource
{
    NumberKind GetDescriptor();

    Handle GetMetadata();
}
