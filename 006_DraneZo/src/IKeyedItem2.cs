/// <summary>
/// Item identified by both an integer id and a string name.
/// </summary>
internal interface IKeyedItem2
{
    int GetId();
    string GetName();
}
