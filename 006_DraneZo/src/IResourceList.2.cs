/// <summary>
/// Exposes resource names as a string array alongside an ILogWriter of resources.
/// </summary>
internal interface IResourceList
{
    string[] GetNames();
    ILogWriter GetResources();
}
