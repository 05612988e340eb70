/// <summary>
/// Locate maps a string to an IMatcher2.
/// </summary>
internal interface IResourceLocator2
{
    IMatcher2 Locate(string p0);
}
