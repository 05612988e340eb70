/// <summary>
/// Describes an entry by its name, its EntryValue and an owning IStringFormatter.
/// </summary>
internal interface IEntryDescriptor
{
    string GetName();
    EntryValue GetValue();
    IStringFormatter GetOwner();
}
