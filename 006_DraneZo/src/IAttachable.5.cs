/// <summary>
/// Something that can be attached to a FeatureBase and that reports its type name as a string.
/// </summary>
internal interface IAttachable
{
    void Attach(FeatureBase feature);
    string GetTypeName();
}
