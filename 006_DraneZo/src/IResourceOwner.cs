/// <summary>
/// Exposes an operator list and a resource table.
/// </summary>
internal interface IResourceOwner
{
    exo GetOperators();
    ebm GetResourceTable();
}
