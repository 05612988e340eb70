/// <summary>
/// Contract exposing an int id and a string name.
/// </summary>
internal interface IIdentified
{
    int GetId();
    string GetName();
}
