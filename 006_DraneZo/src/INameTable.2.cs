/// <summary>
/// Returns an array of names and a single prefix string.
/// </summary>
internal interface INameTable
{
    string[] GetNames();
    string GetPrefix();
}
