/// <summary>
/// Reports a label, a description, a code string and a metadata attribute set.
/// </summary>
internal interface IDescriptor
{
    string Label();
    string Description();
    string Code();
    IAttributeSet GetMetadata();
}
