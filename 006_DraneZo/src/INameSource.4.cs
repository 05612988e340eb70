/// <summary>
/// Declares a single accessor returning a name string.
/// </summary>
internal interface INameSource
{
    string GetName();
}
