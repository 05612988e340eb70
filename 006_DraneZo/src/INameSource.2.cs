/// <summary>
/// Supplies a name as a string.
/// </summary>
internal interface INameSource
{
    string GetName();
}
