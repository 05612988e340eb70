/// <summary>
/// Resource base whose subclasses must supply a string key.
/// </summary>
internal abstract class NamedResource : ResourceBase
{
    internal abstract string GetKey();
}
