/// <summary>
/// Contract that returns flags, names, default and current values, and a descriptor.
/// </summary>
internal interface IMetadataSource
{
    byte GetFlags();
    string GetName();
    string GetTypeName();
    object GetDefaultValue();
    object GetValue();
    qls GetDescriptor();
}
