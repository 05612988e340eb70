/// <summary>
/// Supplies a list of names and a default name.
/// </summary>
internal interface IStringListProvider
{
    string[] GetNames();

    string GetDefaultName();
}
