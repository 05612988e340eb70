/// <summary>
/// Item identified by an integer version and a name.
/// </summary>
internal interface IVersionedItem
{
    int GetVersion();
    string GetName();
}
