/// <summary>
/// Creates resource nodes from a string and a tag, and creates sheets from a host and a node.
/// </summary>
internal interface IResourceFactory3
{
ResourceNode CreateNode(string value, ResourceTag type);
SheetNode CreateSheet(Host request, ResourceNode path);
} // END interface
