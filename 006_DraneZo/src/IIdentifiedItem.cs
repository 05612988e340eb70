/// <summary>
/// Item identified by an integer id and a name.
/// </summary>
internal interface IIdentifiedItem
{
    int GetId();

    string GetName();
}
