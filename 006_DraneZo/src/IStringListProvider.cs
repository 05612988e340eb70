/// <summary>
/// Provides an array of search path strings and a display name.
/// </summary>
internal interface IStringListProvider {
    string[] GetSearchPaths();
    string GetDisplayName();
}
