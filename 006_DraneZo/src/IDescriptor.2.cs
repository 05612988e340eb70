/// <summary>
/// Supplies a record accessor together with a text description.
/// </summary>
internal interface IDescriptor
{
    IRecordAccessor GetAccessor();
    string GetDescription();
}
