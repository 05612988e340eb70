/// <summary>
/// Builds a ResourceEntry from a group and a spec, and links an entry to a Context.
/// </summary>
internal interface IResourceBuilder
{
    ResourceEntry Build(string group, ResourceSpec spec);

    LinkResult Link(Context element, ResourceEntry entry);
}
