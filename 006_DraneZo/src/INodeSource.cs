/// <summary>
/// Returns an nky node, its name, and whether it is the root.
/// </summary>
internal interface INodeSource
{
    nky GetNode();

    string GetName();

    bool IsRoot();
}
