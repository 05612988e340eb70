/// <summary>
/// Supplies an array of names and a default string.
/// </summary>
interface IStringSource
{
    string[] GetNames();
    string GetDefault();
}
