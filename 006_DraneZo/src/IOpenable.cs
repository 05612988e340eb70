/// <summary>
/// IPdfObject that exposes a primary and a secondary INamedNode.
/// </summary>
internal interface IOpenable : IPdfObject
{
    INamedNode GetPrimary();
    INamedNode GetSecondary();
}
