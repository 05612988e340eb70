/// <summary>
/// Provides an array of names and a single default name.
/// </summary>
internal interface INameList
{
    string[] GetNames();
    string GetDefaultName();
}
