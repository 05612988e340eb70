/// <summary>
/// Looks up a resource by name and returns it as an rim.
/// </summary>
internal interface IResourceLocator
{
    rim Locate(string name);
}
